/*
 * Spins the gate model at 35 degrees per second. When RemoveGate is called, it swaps the gate and
 * hitbox for the border and an explosion, and hides the explosion again three seconds later.
 */
using UnityEngine;
using System.Collections;

public class GateScript : MonoBehaviour {

	public GameObject _gate;
    public GameObject _hitbox;
    public GameObject _explosion;
    public GameObject _GateBorder;

    void Start () 
    {
        _explosion.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
    {
		_gate.transform.Rotate(Vector3.up * (Time.deltaTime*35));
	}

    public void RemoveGate()
    {
        _explosion.SetActive(true);
        _gate.SetActive(false);
        _hitbox.SetActive(false);
        _GateBorder.SetActive(true);
        StartCoroutine(DestroyGate(new WaitForSeconds(3)));

    }

    IEnumerator DestroyGate(WaitForSeconds destroytime)
    {
        yield return destroytime;
        _explosion.SetActive(false);
    }
}
