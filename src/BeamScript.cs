/*
 * Handles collisions: a player hit costs one damage through the active game mode, shakes the
 * camera, puts pooled particles at the contact, stuns the player and knocks them back, while a
 * Breakable object gets particles and twice the knockback.
 */
using UnityEngine;

public class BeamScript : MonoBehaviour
{
    private GameManager _gameref;

    private string _hitParticles = "HitStarParticles3D";
    private float _force = 32f;

    private void Awake ()
    {
        _gameref = GameManager._instance;
    }

    public void OnCollisionEnter (Collision collision)
    {
        if(collision.collider.CompareTag("Player"))
        {
            // With no active game mode the whole player branch is skipped, so there is no stun or
            // knockback either, but the Breakable check below still runs.
            if(GameManager._instance._activeGameMode == null)
            {
                return;
            }
            _gameref._activeGameMode.OnDamage(1);

            Camera.main.GetComponent<CameraFollow>().CamShake();
            Transform tempVFX = PoolManager._instance.GetObjectFromPool(_hitParticles).transform;
            if (tempVFX != null)
            {
                tempVFX.position = collision.contacts[0].point;
                tempVFX.rotation = Quaternion.LookRotation(collision.contacts[0].normal);
            }
            else
            {
                Debug.LogError("No Hit Particle Founds in HitScript for " + gameObject.name);
            }

            _gameref.getPlayerController.OnStun(0.7f);

            // Knockback points from the first contact point to the struck object's position and is
            // scaled by 32, so it grows with that distance rather than being a fixed size.
            DoForce((collision.transform.position - collision.contacts[0].point) * _force, Vector3.zero, collision.collider);
        }

        if(collision.collider.CompareTag("Breakable"))
        {

            Transform tempVFX = PoolManager._instance.GetObjectFromPool("ChargeCloudDrop").transform;
            if (tempVFX != null)
            {
                tempVFX.position = collision.contacts[0].point;
            }
            else
            {
                Debug.LogError("No Hit Particle Founds in HitScript for " + gameObject.name);
            }

            DoForce((collision.transform.position - collision.contacts[0].point) * (_force * 2), Vector3.zero, collision.collider);
        }
    }

    void DoForce(Vector3 f, Vector3 haltAxis, Collider other)
    {
        // The struck collider must carry a Rigidbody; its velocity is set to haltAxis (zero from
        // both callers) so that the impulse alone decides the new motion.
        Rigidbody temprb = other.GetComponent<Rigidbody>();
        temprb.velocity = haltAxis;
        temprb.AddForce(f, ForceMode.Impulse);
    }
}
