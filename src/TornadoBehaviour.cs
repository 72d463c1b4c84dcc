/*
 * A pooled projectile that lasts 1.9 s before shrinking away. It shrinks at once after hitting the
 * player, whom it damages, pushes and stuns for 0.5 s. Breakable objects it hits are pushed, but
 * they do not end its life. Update runs the shrink until the scale reaches zero. The object then
 * goes back to the pool, and OnDisable restores scale, collider and velocity.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;

public class TornadoBehaviour : MonoBehaviour {
    /// <summary>
    /// LOCALS
    /// </summary>
    private GameManager _gameref;
    private PoolManager _poolref;
    private Transform _transform;
    private Collider _col;
    private Rigidbody _rb;
    /// <summary>
    /// Public, so the damage sent to the active game mode can be set per object.
    /// </summary>
    public int _Damage = 1;
    private float _force;
    private float _DestroyTime = 1.9f;
    private Color _startColor, _endColor;
    private bool _IsShrinking;
    private Vector3 _OriginalScale;
    private string _hitParticles = "HitStarParticles";
    private void Awake() {
        _transform = GetComponent<Transform>();
        _col = GetComponent<SphereCollider>();
        _rb = GetComponentInChildren<Rigidbody>();
        _OriginalScale = transform.localScale;        
        _force = 10.0f;

    }
    private void Start() {
        _gameref = GameManager._instance;
        _poolref = PoolManager._instance;
    }
    private void OnEnable() {
        // Each enable starts a fresh lifetime, so pooled reuse gets the full 1.9 s.
        StartCoroutine(DestroyMe(new WaitForSeconds(_DestroyTime)));
    }
    private void OnDisable() {
        _IsShrinking = false;
        _col.enabled = true;
        _transform.localScale = _OriginalScale;
        _rb.velocity = Vector3.zero;
    }

    public IEnumerator DestroyMe(WaitForSeconds destroytime) {
        yield return destroytime;
        _rb.velocity = Vector3.zero;
        _IsShrinking = true;
        _col.enabled = false;
        FadeShrink();

    }
    private void Update() {
        FadeShrink();
    }
    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            if (_gameref._activeGameMode != null) {
                _gameref._activeGameMode.OnDamage(_Damage);
            }
            DoForce((other.transform.position - _transform.position) * _force, Vector3.zero, other);
            Vector3 particlepos = (other.transform.position - _transform.position) * 0.5f;
            _poolref.GetObjectFromPool(_hitParticles).transform.position = particlepos + other.transform.position;
            Camera.main.GetComponent<CameraFollow>().CamShake();
            _gameref.getPlayerController.OnStun(0.5f);
            // Ends the lifetime early and starts the shrink, with the collider off so no further
            // hits register.
            StopCoroutine("DestroyMe");
            _IsShrinking = true;
            _col.enabled = false;
        }
        // Breakable contact pushes the object but leaves the tornado moving and its lifetime
        // running.
        if (other.CompareTag("Breakable")) {
            DoForce((other.transform.position - _transform.position) * _force, Vector3.zero, other);
        }
    }
    private void FadeShrink() {
        if (_IsShrinking) {
            // Shrinks at 12 units of scale length per second. MoveTowards ends exactly at zero, so
            // the equality below is met.
            _transform.localScale = Vector3.MoveTowards(_transform.localScale, Vector3.zero, Time.deltaTime * 12);
            if (_transform.localScale == Vector3.zero)
            {
                _poolref.AddObjectToPool(this.gameObject);
            }
        }
    }
    private void DoForce(Vector3 f, Vector3 haltAxis, Collider other) {
        Rigidbody rb = other.GetComponent<Rigidbody>();
        // Velocity is replaced by haltAxis, zero at both calls, before the impulse.
        rb.velocity = haltAxis;
        rb.AddForce(f, ForceMode.Impulse);
    }
}
