/*
 * When a collider tagged Player or Beams hits this object, takes the pooled object named by
 * _hitParticles and places it at the first contact point, facing along that contact's normal.
 */
using UnityEngine;

public class HitScript : MonoBehaviour {

    public string _hitParticles;

	void OnCollisionEnter (Collision collision) {
        if (collision.collider.CompareTag("Player") || collision.collider.CompareTag("Beams"))
        {
            Transform trans = PoolManager._instance.GetObjectFromPool(_hitParticles).transform;
            trans.position = collision.contacts[0].point;
            trans.rotation = Quaternion.LookRotation(collision.contacts[0].normal);
        }
	}
}
