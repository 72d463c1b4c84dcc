/*
 * Runs a pooled rock that schedules its return to the pool ten seconds after each enable, or
 * returns earlier once it has shrunk away after a hit. Touching the player damages, stuns and
 * pushes them unless they are in a charged shot. Any player contact, or contact with layer 14 or
 * 16, starts the shrink with the collider off. Shoot launches the rock with a small impulse.
 */
using UnityEngine;
using System.Collections;

public class MoonRockBehaviour : MonoBehaviour {
	PoolManager _poolref;
	GameManager _gameref;
	StarController _playerController;
    Transform _transform;
    Rigidbody _rb;
    Collider _col;
    float _hitforce;
    float _shootforce;
    Vector3 _startScale = Vector3.one;
    Color _startColor;
    Color _endColor;
    bool _IsDying = false;
    float _DestroyTime = 10;
    string _hitParticles = "HitStarParticles3D";
    string _breakParticles = "MoonRockPS";
    int _damageamount = 1; 

    void Awake () {
        _transform = GetComponent<Transform>();
        _rb = GetComponent<Rigidbody>();
        _col = GetComponent<Collider>();
        _hitforce = 22;
        _shootforce  = 0.6f;
        
        // The scale is captured at wake so the rock can be restored after shrinking.
        _startScale = this.transform.localScale;
    }
	
	// Use this for initialization
	void Start () {
        _gameref = GameManager._instance;
		_poolref = PoolManager._instance;
		_playerController = _gameref.getPlayerController;
	}

    void OnEnable()
    {
        // The timer starts anew on every enable, so a rock taken from the pool again gets a fresh
        // ten seconds.
        StartCoroutine(DestroyMe(new WaitForSeconds(_DestroyTime)));
    }

    public IEnumerator DestroyMe(WaitForSeconds destroytime)
    {
        yield return destroytime;
        _rb.velocity = Vector3.zero;

        _poolref.AddObjectToPool(this.gameObject);
    }
	
	// Update is called once per frame
	public void Update () {

        if(_IsDying)
        {
            // MoveTowards moves the scale vector 12 units of length per second. A unit scale is
            // about 1.73 long, so it reaches zero in roughly 0.14 seconds.
            _transform.localScale = Vector3.MoveTowards(_transform.localScale, Vector3.zero, Time.deltaTime * 12);
            if(_transform.localScale == Vector3.zero)
            {
                _poolref.AddObjectToPool(this.gameObject);
                _IsDying = false;
                _col.enabled = true;
                // Collider, scale and velocity are restored here so the next use from the pool
                // starts as new.
                _transform.localScale = _startScale;      
                _rb.velocity = Vector3.zero;
            }    
        }
	}

    public void Shoot(Vector3 dir)
    {
        _rb.AddForce(dir * _shootforce,ForceMode.Impulse);
    }

	void OnTriggerEnter(Collider other)
	{
		// Break effects are only spawned within 25 units of the main camera.
		if(Vector3.Distance(_transform.position,Camera.main.transform.position) < 25)
		{
			_poolref.GetObjectFromPool(_breakParticles).transform.position = this.transform.position;
		}

        if(other.CompareTag("Player"))
        {
            if(_playerController == null)
            {
                // The controller is fetched again if it was not available when Start ran.
                _playerController = _gameref.getPlayerController;
            }
            Camera.main.GetComponent<CameraFollow>().CamShake();
            if(!_playerController._isChargedShot)
            {
                _gameref._activeGameMode.OnDamage(_damageamount);
                _poolref.GetObjectFromPool(_hitParticles).transform.position = _transform.position;
                _playerController.OnStun(0.5f);
                DoForce((other.transform.position - _transform.position) * _hitforce, Vector3.zero, other);
            }

            _IsDying = true;
            _col.enabled = false;
        }

        if(other.gameObject.layer == 14 || other.gameObject.layer == 16)
        {
            _IsDying = true;
            _col.enabled = false;
        }
    }

    private void DoForce(Vector3 f, Vector3 haltAxis, Collider other)
    {
        Rigidbody otherrb = other.GetComponent<Rigidbody>();
        otherrb.velocity = haltAxis;
        otherrb.AddForce(f, ForceMode.Impulse);
    } 
}
