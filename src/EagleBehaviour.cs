/*
 * A pickup that takes two player hits. Each hit knocks the player back and spawns two pooled
 * particle effects; after the first hit the collider turns off and the parent shrinks to zero,
 * then moves to a random open cell of its spawn room and grows back. The second hit adds score,
 * plays the base visuals and kills it. SetSpawnRoom must be set before any teleport.
 */
using UnityEngine;

public class EagleBehaviour : PickupBehaviour
{
    private Rigidbody _rb;
    private FloatingBehaviour _fb;
    private RoomGenerator _spawnRoom;
    public RoomGenerator SetSpawnRoom { set { _spawnRoom = value; } }
    public string _hitParticles;

    private bool _IsTeleporting;
    private Vector3 _TargetScale;
    private Vector3 _BaseScale;

    private string _hitParticles2 = "HitStarParticles3D";

    /// <summary>
    /// Starting true makes the parent scale grow toward _BaseScale once after spawning, as it does
    /// after each teleport.
    /// </summary>
    private bool _IsTeleported = true;

    public override void Awake ()
    {
        base.Awake();
        _col = GetComponent<Collider>();
        _rb = GetComponent<Rigidbody>();
        _fb = GetComponent<FloatingBehaviour>();

        _force = 10;
        _life = 2;
        _BaseScale = transform.localScale;
        _TargetScale = Vector3.zero;

        if(_hitParticles == null)
        {
            Debug.Log("no hit particles");
        }
    }

    public override void OnDisable ()
    {
        // Only a killed eagle (life 0) goes back to 2; one disabled after a single hit keeps a
        // life of 1.
        if(_life == 0)
        {
            _life = 2;
        }
        _IsTeleporting = false;
        _transform.parent.localScale = _BaseScale;
        if(_col != null)
        {
            _col.enabled = true;
        }
    }

    public override void Update ()
    {
        if (_IsTeleporting)
        {
            // The scale moves 6 per second toward zero; from unit scale, a length of 1.73, that
            // takes about 0.3 s before Teleport runs.
            _transform.parent.localScale = Vector3.MoveTowards(_transform.parent.localScale,_TargetScale,6 * Time.deltaTime);
            if (_transform.parent.localScale == _TargetScale)
            {
                Teleport();
            }
        }

        if (_IsTeleported)
        {
            _transform.parent.localScale = Vector3.MoveTowards(_transform.parent.localScale, _BaseScale, 6 * Time.deltaTime);
            if (_transform.parent.localScale == _BaseScale)
            {
                _IsTeleported = false;
            }
        }

    }

    public override void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Camera.main.GetComponent<CameraFollow>().CamShake();

            DoForce((other.transform.position - _transform.position) * _force, Vector3.zero, other);

            // Particles land beyond the player at 1.75 times the eagle-to-player vector: with the
            // eagle at the origin and the player at (2,0,0), they appear at (3.5,0,0).
            Vector3 castColPointLoc = (other.transform.position - transform.position) * 0.75f;

            Transform tempVFX = _poolref.GetObjectFromPool(_hitParticles).transform;
            tempVFX.position = castColPointLoc + other.transform.position;

            tempVFX = _poolref.GetObjectFromPool(_hitParticles2).transform;
            tempVFX.position = castColPointLoc + other.transform.position;

            _life--;
            if (_life == 0)
            {
                _gameref._activeGameMode.IncrementScore(_scoreAmount, Vector3.zero, false);
                DoVisuals();
                Kill();
            }
            else
            {
                _col.enabled = false;
                _IsTeleporting = true;
            }
        }
    }

    private void Teleport()
    {
        // With no open cells nothing moves, _IsTeleporting stays true and Teleport is retried
        // every frame while the collider stays off.
        if(_spawnRoom.GetOpenList.Count > 0)
        {
            _transform.parent.position = _spawnRoom.GetOpenList[Random.Range(0, _spawnRoom.GetOpenList.Count)]._GridPos;
            _fb.SetStartPos = _transform.parent.position;
            _rb.velocity = Vector3.zero;
            _transform.localPosition = Vector3.zero;
            _col.enabled = true;

            _IsTeleporting = false;
            _IsTeleported = true;
        }
    }
}
