/*
 * Grows while the player stays within 10 units, and after more than 1.75 s of accumulated time in
 * range, splits into four pooled pieces fired diagonally before calling Kill. Update tracks the
 * time in range, plays the sound once per entry, and eases the scale toward 3 or back to its base.
 * FixedUpdate checks that time and performs the split. OnDisable clears the range time, flag,
 * target and scale for reuse.
 */
using UnityEngine;

public class SplitterBehaviour : PickupBehaviour {
    /// <summary>
    /// LOCALS
    /// </summary>
    private GameObject _Target;
    public string _projectileName;
    public string _hitParticles, _hitParticles2;
    private int _numSplits = 4;    
    private float _TargetDistance = 100;
    [SerializeField]
    private Vector3[] _splitDirections;
    private float _radius;
    private float _shootForce;
    /// <summary>
    /// Accumulated seconds near the player. In range it grows with no cap; out of range it is
    /// clamped to at most 5.
    /// </summary>
    public float _timeInRadius;
    private float _timeTilSplit = 1.75f;
    private Vector3 _TargetScale, _BaseScale;
    public bool _InRadius;
    public override void Awake() {
        base.Awake();
        _splitDirections = new Vector3[_numSplits];
        _splitDirections[0] = new Vector3(1, 1, 0);
        _splitDirections[1] = new Vector3(1, -1, 0);
        _splitDirections[2] = new Vector3(-1, -1, 0);
        _splitDirections[3] = new Vector3(-1, 1, 0);
        _radius = 10;
        _force = 10.0f;
        _shootForce = 10.0f;
        _life = 2;
        _BaseScale = transform.localScale;
        _TargetScale = new Vector3(3, 3, 3);
        if (_projectileName == null) {
            Debug.Log("no projectile particles");
        }
        if (_hitParticles == null) {
            Debug.Log("no hit particles");
        }
    }

    public override void OnDisable() {
        base.OnDisable();
        _Target = null;
        _InRadius = false;
        if (_life < 0) {
            _life = 2;
        }
        _timeInRadius = 0;
        transform.localScale = _BaseScale;
    }

    public override void Start() {
        base.Start();
        _Target = GameManager._instance.getPlayer;
    }
    public override void Update() {
        base.Update();
        if (_Target != GameManager._instance.getPlayer) {
            _Target = GameManager._instance.getPlayer;
        }
        _TargetDistance = Vector3.Distance(_Target.transform.position, transform.position);
        // _asource plays only on the frame the player enters range, because _InRadius stays true
        // until the player leaves.
        if (_TargetDistance < _radius) {
            if (_InRadius == false) {
                _asource.Play();
                _InRadius = true;
            }
            _timeInRadius += Time.deltaTime;
            // Lerp with t = deltaTime covers a fraction of the remaining gap each frame, so growth
            // eases toward 3. Shrinking back below uses 0.4 times that rate.
            transform.localScale = Vector3.Lerp(transform.localScale, _TargetScale, Time.deltaTime);
        }else {
            _InRadius = false;
            // Out of range the time decays, but once past 1 never below 1, so a second approach
            // reaches the 1.75 s split in 0.75 s; a first one takes the full 1.75 s.
            _timeInRadius = Mathf.Clamp(_timeInRadius - Time.deltaTime, _timeInRadius >= 1 ? 1 : 0, 5);
            transform.localScale = Vector3.Lerp(transform.localScale, _BaseScale, 0.4f * Time.deltaTime);

        }
    }
    private void FixedUpdate() {
        // Compares the time Update accumulated against the 1.75 s threshold on every physics step.
        if (_timeInRadius > _timeTilSplit) {
            GameObject go;
            for (int i = 0; i < _numSplits; i++) {
                go = PoolManager._instance.GetObjectFromPool(_projectileName);
                // Each piece starts 0.1 units further back along -forward than the one before (0,
                // 0.1, 0.2, 0.3), so the four never spawn on the same point.
                go.transform.position = transform.position + transform.forward * -i * 0.1f;
                go.GetComponent<Rigidbody>().AddForce(_splitDirections[i] * _shootForce, ForceMode.Impulse);
            }
            DoVisuals();
            Kill();
        }
    }
    public override void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            // A player contact calls OnPickup, knocks the player away, and spawns two particle
            // effects halfway beyond the player.
            OnPickup();
            DoForce((other.transform.position - transform.position) * _force, Vector3.zero, other);
            Camera.main.GetComponent<CameraFollow>().CamShake();
            Vector3 particlepos = (other.transform.position - transform.position) * 0.5f;
            GameObject go = PoolManager._instance.GetObjectFromPool(_hitParticles);
            go.transform.position = particlepos + other.transform.position;
            go = PoolManager._instance.GetObjectFromPool(_hitParticles2);
            go.transform.position = particlepos + other.transform.position;
        }
    }
}
