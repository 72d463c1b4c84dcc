/*
 * Spins a rigidbody about its forward axis with a random direction and a random strength between
 * the min and max range. It adds a torque impulse every physics step, so the spin builds up rather
 * than being set.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class RotatingBehaviour : MonoBehaviour {

	Transform _tr;
	Rigidbody _rb;
    [SerializeField] float _speed;
	int _direction;
	public float _minspeedrange = 0.05f;
	public float _maxspeedrange = 0.3f;

	void Awake () {
		_tr = GetComponent<Transform>();
		_rb = GetComponent<Rigidbody>();
		if(UnityEngine.Random.Range(1, 3) == 1)
		{
			_direction = -1;
		}
		else
		{
			_direction = 1;
		}
		_speed = UnityEngine.Random.Range(_minspeedrange, _maxspeedrange);
	}
	 
	void FixedUpdate () {
		_rb.AddTorque(_tr.forward * (_speed * Time.fixedDeltaTime * _direction), ForceMode.Impulse);
	}
}
