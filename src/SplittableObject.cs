/*
 * A pooled fragment that, after 0.5 s, pushes itself toward the player every physics step and
 * explodes after 2.5 s. The explosion pushes Breakable objects within 5 units. Unless the player
 * is in its launch sequence, it also damages, pushes and stuns the player. It then returns the
 * fragment to the pool. _Timer counts up in Update and is read in FixedUpdate. A trigger contact
 * on layer 14 makes the next physics step explode it early.
 */
using UnityEngine;

public class SplittableObject : MonoBehaviour {
    /// <summary>
    /// LOCALS
    /// </summary>
    private GameManager _gameref;
    private PoolManager _poolref;
    private Transform _transform;
    public GameObject _Target;
    private Rigidbody _rb;
    private float _chaseTime = 0.5f;
    private Vector3 _chaseDirection;
    private Vector2 _steerVals;
    private float _chaseSpeed;
    private float _explosiveForce;
    private float _explosiveRadius;
    private float _explodeTime = 2.5f;
    /// <summary>
    /// Seconds counted since the last reset. It is compared with both _chaseTime and _explodeTime.
    /// </summary>
    public float _Timer;
    private int _damageAmount = 1;
    private string _explodeParticles = "SplitterCloudPS 1";
    private string _hitParticles2 = "HitStarParticles3D";
    private string _hitParticles = "HostileHitPS";
    public void Awake() {
        _transform = GetComponent<Transform>();
        _rb = GetComponent<Rigidbody>();
    }
    private void Start() {
        _gameref = GameManager._instance;
        _poolref = PoolManager._instance;
        _Target = _gameref.getPlayer;
        _explosiveRadius = 5;
        _chaseSpeed = 0.4f;
        _explosiveForce = 15.0f;
    }
    private void OnDisable() {
        _rb.velocity = Vector3.zero;
        _Target = null;
        _chaseTime = 0.5f;
        _chaseSpeed = 0.4f;
        // Timer and explode time reset on return to the pool, so a piece that a layer-14 hit
        // blew up chases again when reused.
        _Timer = 0;
        _explodeTime = 2.5f;
    }
    private void Update() {
        if (_Target != _gameref.getPlayer) {
            _Target = _gameref.getPlayer;
        }
        _Timer += Time.deltaTime;
    }


    private void FixedUpdate() {

        if(_Timer > _chaseTime) {

            if (_Target != _gameref.getPlayer) {
                _Target = _gameref.getPlayer;
            }
            // Steering uses the previous step's _chaseDirection before it is overwritten. On the
            // first chase step after creation that direction is zero, so both dot products are 0
            // and both offsets come out as +0.75.
            DoSteering(out _steerVals);
            _chaseDirection = Vector3.Normalize(_Target.transform.position - _transform.position);
            // z is dropped, keeping the push in the XY plane. With the player straight up (0,1,0)
            // and offsets (+0.75,+0.75), the direction is (0.75,1.75,0), and the impulse is that
            // times 0.4.
            _chaseDirection = new Vector3(_chaseDirection.x + _steerVals.x, _chaseDirection.y + _steerVals.y, 0.0f);
            _rb.AddForce(_chaseDirection * _chaseSpeed, ForceMode.Impulse);
        }
        // The sweep, particles and return to the pool all happen in this same physics step.
        if (_Timer > _explodeTime) {
            if (_Target != _gameref.getPlayer) {
                _Target = _gameref.getPlayer;
            }
            Collider[] colliders = Physics.OverlapSphere(_transform.position, _explosiveRadius);
            foreach (Collider c in colliders) {
                if (c.tag == "Breakable") {
                    // Each Breakable body gets the same 15-unit impulse away from the centre,
                    // whatever its distance.
                    c.GetComponent<Rigidbody>().AddForce(Vector3.Normalize(c.transform.position - _transform.position) * _explosiveForce, ForceMode.Impulse);
                }
                // No damage is dealt while the player controller is in LaunchSequence. The
                // Breakable push above applies regardless.
                if (c.CompareTag("Player") && _gameref.getPlayerController.GetSetState != StarController.EStarState.LaunchSequence)
                {
                    Vector3 particlepos = (c.transform.position - _transform.position) * 0.5f;
                    _poolref.GetObjectFromPool(_hitParticles).transform.position = particlepos + c.transform.position;
                    _poolref.GetObjectFromPool(_hitParticles2).transform.position = particlepos + c.transform.position;
                    if(_gameref._activeGameMode != null) {
                        _gameref._activeGameMode.OnDamage(_damageAmount);
                    }
                    c.GetComponent<Rigidbody>().AddForce(Vector3.Normalize(c.transform.position - _transform.position) * _explosiveForce, ForceMode.Impulse);
                    Camera.main.GetComponent<CameraFollow>().CamShake();
                    // A 1 s stun, twice the 0.5 s used by the projectile hits.
                    _gameref.getPlayerController.OnStun(1.0f);
                }
            }
            _rb.velocity = Vector3.zero;
            _poolref.GetObjectFromPool(_explodeParticles).transform.position = _transform.position;
            _poolref.AddObjectToPool(this.gameObject);
        }
    }
    public void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == 14) {
            // With the explode time at 0, the next FixedUpdate with a positive _Timer explodes the
            // fragment.
            _explodeTime = 0;
        }
    }

    /// <summary>
    /// Returns ±0.75 on each axis, by the sign of the last chase direction measured against the
    /// fragment's own up and right axes. A dot product of exactly zero counts as positive.
    /// </summary>
    private void DoSteering(out Vector2 vector) {
        float FWDdot = Vector3.Dot(_chaseDirection, transform.up);
        float strDot = Vector3.Dot(_chaseDirection, transform.right);
        if (FWDdot < 0) {
            vector.y = -0.75f;
        }else {
            vector.y = 0.75f;
        }
        if (strDot < 0) {
            vector.x = -0.75f;
        }else {
            vector.x = 0.75f;
        }
    }
}
