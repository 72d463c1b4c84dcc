/*
 * Handles a cloud hazard: touching the player spawns two hit effects, knocks the player away and
 * shakes the camera. A charged shot scores and removes the cloud at once. Otherwise the player
 * takes damage and a stun while a thunder effect runs for one second.
 */
using UnityEngine;
using System.Collections;

public class GrumpyCloudBehaviour : PickupBehaviour {
    
    Camera _mainCam;
    public GameObject _ThunderSystem;
    public string _hitParticles;
    string _hitParticles2 = "HitStarParticles3D";
    
    public override void Awake () {
        base.Awake();
        _col = GetComponent<Collider>();
        _asource = GetComponent<AudioSource>();
        _force = 10;
        _life = 1;

        if(_hitParticles == null)
        {
            Debug.Log("no hit particles");
        }

    }
    public override void OnDisable()
    {
        _life = 1;

    }

	void OnEnable () {

		_ThunderSystem.SetActive(false);

	}
	
    public override void OnTriggerEnter(Collider other)
    {

        if(other.CompareTag("Player"))
        {
            Transform tparticle = _poolref.GetObjectFromPool(_hitParticles2).transform;
            // Both effects are placed 0.75 of the cloud-to-player separation past the player; at 2
            // units apart, that is 1.5 units beyond them.
            Vector3 particlepos = (other.transform.position - _transform.position) * 0.75f;
            tparticle.position = particlepos + other.transform.position;

            tparticle = _poolref.GetObjectFromPool(_hitParticles).transform;
            tparticle.position = particlepos + other.transform.position;

            // Velocity is zeroed before the impulse, so the push of ten times the separation
            // replaces the player's motion.
            DoForce ((other.transform.position - _transform.position) * _force, Vector3.zero, other);
            Camera.main.GetComponent<CameraFollow>().CamShake();
            if(_gameref.getPlayerController._isChargedShot)
            {
                _gameref._activeGameMode.IncrementScore(_scoreAmount,Vector3.zero,false);  
                DoVisuals();
                // Kill returns the cloud to the pool immediately, without the shrink that OnPickup
                // would start.
                Kill(); 
            }
            else
            {
                if(_gameref._activeGameMode != null)
                {
                    _gameref._activeGameMode.OnDamage(_damageAmount);
                }            
                _ThunderSystem.SetActive(true);
                StartCoroutine(ThunderDischarge(new WaitForSeconds(1)));
                _asource.Play();                
                _gameref.getPlayerController.OnStun(1.1f);
            }
        }
    }



    public IEnumerator ThunderDischarge(WaitForSeconds dischargetime)
    {
        yield return dischargetime;
        _ThunderSystem.SetActive(false);
        
    }
}
