/*
 * Handles one mine orbiting a miner. When the player touches it outside the launch sequence, it
 * damages and stuns them and replaces their motion with a push away from the mine. It also spawns
 * two effects and reports itself to its miner, which deactivates it. Breakable objects are only
 * pushed. The miner must be assigned through SetMiner before a player hit.
 */
using UnityEngine;

public class MineObjectBehaviour : MonoBehaviour {

    GameManager _gameref;
    PoolManager _poolref;
    Transform _transform;
    private float _force;
    int _damageamount = 1;
    string _hitParticles = "HitStarParticles3D";
    string _ExplodeParticle = "MinerCloudPS 1";
    MinerBehaviour _parentEntity;

    public MinerBehaviour SetMiner {
        set {
            _parentEntity = value;
        }
    }

    void Awake()
    {
        _transform = GetComponent<Transform>();
        _gameref = GameManager._instance;
        _poolref = PoolManager._instance;
        _force = 12.5f;
    }
	
	void OnTriggerEnter (Collider other) {
        if(other.CompareTag("Player") && _gameref.getPlayerController.GetSetState != StarController.EStarState.LaunchSequence)
        {
            if(_gameref._activeGameMode != null)
            {
                _gameref._activeGameMode.OnDamage(_damageamount);
            }        
            
            // The push scales with distance: at 2 units apart the impulse is 12.5 × 2 = 25.
            DoForce((other.transform.position - _transform.position) * _force, Vector3.zero, other);
            
            Transform tparticle = _poolref.GetObjectFromPool(_hitParticles).transform;
            Vector3 particlepos = (other.transform.position - _transform.position) * 0.5f;
            // Both effects go half the mine-to-player separation past the player, on the side away
            // from the mine.
            tparticle.position = particlepos + other.transform.position;
            tparticle = _poolref.GetObjectFromPool(_ExplodeParticle).transform;
            particlepos = (other.transform.position - _transform.position) * 0.5f;
            tparticle.position = particlepos + other.transform.position;
            Camera.main.GetComponent<CameraFollow>().CamShake();
            _parentEntity.MineDestroyed(this.gameObject);
            _gameref.getPlayerController.OnStun(0.75f);
        }

        if(other.CompareTag("Breakable"))
        {
            DoForce((other.transform.position - _transform.position) * _force, Vector3.zero, other);
        }

    }



    private void DoForce(Vector3 f, Vector3 haltAxis, Collider other)
    {
        // Setting velocity to haltAxis first makes the impulse the body's whole motion; the
        // touching collider must carry a Rigidbody.
        Rigidbody otherrb = other.GetComponent<Rigidbody>();
        otherrb.velocity = haltAxis;
        otherrb.AddForce(f, ForceMode.Impulse);
    } 
}
