/*
 * Reacts to the player touching the artefact: reports it to the active game mode, places pooled
 * particles on it, starts its obtained animation and turns off its collider, then deactivates it
 * half a second later.
 */
using UnityEngine;
using System.Collections;

public class ArtefactScript : MonoBehaviour
{
    private Animator _anim;
    private Collider _col;

    private void Awake()
    {
        _anim =  GetComponent<Animator>();
        _col = GetComponent<Collider>();
    }

    public void OnTriggerEnter (Collider other)
    {
        if(other.CompareTag("Player"))
        {
            GameManager._instance._activeGameMode.ArtefactObtained(); // Informs the active gamemode that we have collected this artefact

            Transform tempVFX = PoolManager._instance.GetObjectFromPool("ArtefactParticles").transform;
            tempVFX.position = transform.position;

            _anim.SetBool("IsObtained", true);
            // With the collider off, a second touch during the half-second delay can't report the
            // artefact again.
            _col.enabled = false;

            StartCoroutine(DestroyMe(new WaitForSeconds(0.5f)));
        }
    }

    public IEnumerator DestroyMe (WaitForSeconds wfs)
    {
        yield return wfs;
        gameObject.SetActive(false);
    }
}
