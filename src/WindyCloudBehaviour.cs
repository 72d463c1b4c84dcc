/*
 * Faces the player while within 12 units and fires one pooled projectile straight at the player
 * every 1.65 s. Update measures the distance and picks the idle, left or right look. FixedUpdate
 * reuses that distance to decide whether to fire, and fires nothing while the player is in the
 * Death state. On contact with the player, it knocks the player away, spawns two particle effects
 * and may stop tracking. OnDisable restores the idle look and the out-of-range distance for reuse.
 */
using UnityEngine;

public class WindyCloudBehaviour : PickupBehaviour {
    /// <summary>
    /// LOCALS
    /// </summary>
    private float _firerate = 1.65f;
    private GameObject _Target;
    public string _projectilename;
    public string _hitParticles, _hitParticles2;
    private Renderer _ren;
    private AnimatedTexture _texAnim;
    private Animator _animsub;

    private float _radius;
    [SerializeField]
    private Vector3 _shootDirection;
    private float _shootForce;
    private float _firetime;
    public Material _idleMat, _leftMat, _rightMat;

    [SerializeField]
    private float _TargetDistance = 100;
    private string _idleMatname, _leftMatname, _rightMatname;
    private bool _alive;

    public override void Awake() {
        base.Awake();
        _ren = GetComponentInChildren<Renderer>();
        _texAnim = GetComponentInChildren<AnimatedTexture>();
        _animsub = GetComponentInChildren<Animator>();
        if (_animsub.isInitialized) {
            _animsub.SetInteger("State", 0);
        }
        _radius = 12;
        _force = 10.0f;
        _shootForce = 9.5f;
        _life = 2;
        // " (Instance)" is appended to match the name Unity gives the per-renderer copy returned
        // by Renderer.material. This lets Update's string checks spot the look that is already
        // applied.
        _idleMatname = _idleMat.name + " (Instance)";
        _leftMatname = _leftMat.name + " (Instance)";
        _rightMatname = _rightMat.name + " (Instance)";
        if (_projectilename == null) {
            Debug.Log("no projectile particles");
        }
        if(_hitParticles == null) {
            Debug.Log("no hit particles");
        }
    }
    public void OnEnable() {
        _alive = true;
        // Cleared here and set again from the game manager on the next Update or FixedUpdate.
        _Target = null;
    }

    public override void OnDisable() {
        base.OnDisable();
        if (_animsub.isInitialized) {
            _animsub.SetInteger("State", 0);
        }
        _ren.material = _idleMat;
        _texAnim.enabled = false;
        _Target = null;
        _TargetDistance = 100;
        _alive = false;
        // A _life below zero goes back to the starting 2. Values of 0 or more are kept.
        if (_life < 0) {
            _life = 2;
        }
    }

    public override void Start() {
        base.Start();
        _Target = _gameref.getPlayer;
    }

    public override void Update() {
        base.Update();
        if (_Target != _gameref.getPlayer) {
            _Target = _gameref.getPlayer;
        }
        if (_alive) {
            _TargetDistance = Vector3.Distance(_Target.transform.position, transform.position);
            // There are three cases. Beyond the radius the cloud is idle (state 0, animated
            // texture off). Within it, the player's x position picks left (-1) or right (1). The
            // material is swapped only when the current one differs.
            if (_TargetDistance > _radius) {
                _animsub.SetInteger("State", 0);
                if (_ren.material.name != _idleMatname) {
                    _ren.material = _idleMat;
                    _texAnim.enabled = false;
                }
            }else if (_Target.transform.position.x < transform.position.x) {
                _animsub.SetInteger("State", -1);
                if (_ren.material.name != _leftMatname) {
                    _texAnim.enabled = true;
                    _ren.material = _leftMat;
                }
            }else{
                _animsub.SetInteger("State", 1);
                if (_ren.material.name != _rightMatname) {
                    _texAnim.enabled = true;
                    _ren.material = _rightMat;
                }
            }
        }
    }

    private void FixedUpdate() {
        // _firetime starts at 0, so the first in-range step fires at once. After each shot the
        // next is allowed 1.65 s later.
        if (Time.time > _firetime) {
            if (_Target != _gameref.getPlayer) {
                _Target = _gameref.getPlayer;
            }
            if (_TargetDistance < _radius && _gameref.getPlayerController._currentState != StarController.EStarState.Death) {
                _shootDirection = Vector3.Normalize(_Target.transform.position - transform.position);
                // z is zeroed after normalising, so a player at another depth gets a shorter
                // in-plane push. For example, (0.6,0,0.8) becomes (0.6,0,0), for an impulse of 0.6
                // × 9.5 = 5.7.
                _shootDirection = new Vector3(_shootDirection.x, _shootDirection.y, 0);
                GameObject go = _poolref.GetObjectFromPool(_projectilename);
                // Spawns 0.33 units behind the cloud's forward axis.
                go.transform.position = transform.position + transform.forward * -0.33f;
                go.GetComponent<Rigidbody>().AddForce(_shootDirection * _shootForce, ForceMode.Impulse);
                _firetime = Time.time + _firerate;
            }
        }
    }
    public override void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            // When _life is 0 or the player's shot is charged, _alive goes false and Update stops
            // refreshing the distance and look. This uses _life as it stands before OnPickup.
            if (_life == 0 || _gameref.getPlayerController._isChargedShot) {
                _alive = false;
            }
            OnPickup();
            DoForce((other.transform.position - transform.position) * _force, Vector3.zero, other);
            Camera.main.GetComponent<CameraFollow>().CamShake();
            // Hit particles appear a third of the way beyond the player along the cloud-to-player
            // line.
            Vector3 particlepos = (other.transform.position - transform.position) * 0.33f;
            GameObject go = _poolref.GetObjectFromPool(_hitParticles);
            go.transform.position = particlepos + other.transform.position;
            go = _poolref.GetObjectFromPool(_hitParticles2);
            go.transform.position = particlepos + other.transform.position;
        }
    }
}
