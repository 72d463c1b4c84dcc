/*
 * A pooled projectile that damages, pushes and stuns the player on contact, pushes Breakable
 * objects, and otherwise expires after 2.9 s. Either way it ends the same: the shrinking flag is
 * set and the collider is disabled. Update then shrinks the scale to zero and hands the object
 * back to the pool. OnDisable restores scale, rotation, collider and velocity for reuse.
 */
using System.Collections;
using UnityEngine;
public class ShooterObjectBehaviour : MonoBehaviour {
    /// <summary>
    /// LOCALS
    /// </summary>    
    private Collider _col;
    private Rigidbody _rb;
    private int _Damage = 1;
    private float _force;    
    /// <summary>
    /// The lifetime restarts on every enable, so each pooled reuse gets the full 2.9 s.
    /// </summary>
    private float _DestroyTime = 2.9f;
    private Color _startColor, _endColor;
    private bool _IsShrinking;
    private Vector3 _OriginalScale;
    private Quaternion _OriginalRot;
    private string _hitParticles = "HitStarParticles";

    private void Awake() {
        _col = GetComponent<SphereCollider>();
        _rb = GetComponentInChildren<Rigidbody>();
        _OriginalScale = transform.localScale;
        _OriginalRot = transform.rotation;
        _force = 10.0f;

    }
    private void OnEnable() {
        StartCoroutine(DestroyMe(new WaitForSeconds(_DestroyTime)));
    }
    private void OnDisable() {
        _IsShrinking = false;
        _col.enabled = true;
        transform.localScale = _OriginalScale;
        transform.rotation = _OriginalRot;
        _rb.velocity = Vector3.zero;
    }
    public IEnumerator DestroyMe(WaitForSeconds destroytime) {
        yield return destroytime;
        _rb.velocity = Vector3.zero;
        _IsShrinking = true;
        _col.enabled = false;
        // Called once here. Update keeps shrinking every frame until the scale reaches zero.
        FadeShrink();
    }
    private void Update() {
        FadeShrink();
    }
    /// <summary>
    /// Any trigger contact, not only the player or a Breakable object, stops the lifetime and
    /// starts the shrink.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            if(GameManager._instance._activeGameMode != null) {
                GameManager._instance._activeGameMode.OnDamage(_Damage);
            }
            DoForce((other.transform.position - transform.position) * _force, Vector3.zero, other);
            GameObject go = PoolManager._instance.GetObjectFromPool(_hitParticles);
            // Particles are placed halfway beyond the player along the projectile-to-player line.
            Vector3 particlepos = (other.transform.position - transform.position) * 0.5f;
            go.transform.position = particlepos + other.transform.position;
            Camera.main.GetComponent<CameraFollow>().CamShake();
            GameManager._instance.getPlayerController.OnStun(0.5f);
        }
        if (other.CompareTag("Breakable")) {
            DoForce((other.transform.position - transform.position) * _force, Vector3.zero, other);
        }
        StopCoroutine("DestroyMe");
        _rb.velocity = Vector3.zero;
        _IsShrinking = true;
        _col.enabled = false;
    }
    private void FadeShrink() {
        if (_IsShrinking) {
            // Shrinks at 12 units of scale length per second, so a (1,1,1) scale, about 1.73 long,
            // is gone in about 0.14 s. MoveTowards lands exactly on zero, so the equality check
            // below is met.
            transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.zero, Time.deltaTime * 12.0f);
            if (transform.localScale == Vector3.zero) {
                PoolManager._instance.AddObjectToPool(gameObject);
            }
        }
    }
    private void DoForce(Vector3 f, Vector3 haltAxis, Collider other) {
        Rigidbody rb = other.GetComponent<Rigidbody>();
        // Velocity is replaced by haltAxis, which is zero at both calls, before the impulse, so
        // the push does not add to the earlier motion.
        rb.velocity = haltAxis;
        rb.AddForce(f, ForceMode.Impulse);
    }
}
