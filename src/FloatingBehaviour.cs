/*
 * Makes a rigidbody drift around its parent's position by pushing it, every physics step, toward a
 * fresh random point near that anchor. The anchor is taken on enable, and speed and velocity are
 * reset on disable.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class FloatingBehaviour : MonoBehaviour {

	Transform _transform;
	Rigidbody _rb;

	[SerializeField] Vector3 _startPosition;
	[SerializeField] Vector3 floatposition;
	public float _floatingSpeed = 2;
	float _startSpeed;
	Vector2 _offset;

	public Vector3 SetStartPos {
		set {
			_startPosition = value;
		}
	}

	public float SetStartSpeed {
		set {
			_startSpeed = value;
		}
	}

	void Awake () {
		_transform = GetComponent<Transform>();
		_rb = GetComponent<Rigidbody>();
		_startSpeed = _floatingSpeed;
		_offset = new Vector2(0.1f,0.1f);
	}

	void OnEnable () {
        _startPosition = _transform.parent.position;
	}

	void OnDisable () {
		_startSpeed = _floatingSpeed;
		_rb.velocity = Vector3.zero;
	}

	void FixedUpdate () {
		MoveToTargetPosition();
	}

	void MoveToTargetPosition () {
		// insideUnitCircle plus (0.1, 0.1), times 3, gives a point within 3 units of the anchor
		// shifted by (0.3, 0.3) in XY, with z left at the anchor's.
		floatposition = _startPosition + (Vector3)(Random.insideUnitCircle + _offset) * 3.0f;
		// The impulse size is speed times the step, for example 2 × 0.02 = 0.04 per step, so the
		// new random target each step gives a jittery drift.
		_rb.AddForce ((floatposition - _transform.position).normalized * _startSpeed * Time.fixedDeltaTime, ForceMode.Impulse);
	}
}
