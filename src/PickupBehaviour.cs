/*
 * Base for collectable and hazard objects. A player touch applies damage, then OnPickup either
 * takes a life or, at zero lives or during a charged shot, scores, spawns effects and starts a
 * shrink that returns the object to the pool. Gate and bratazo objects also notify the active game
 * mode. Scale and animation are reset on disable, so pooled objects come back as they started.
 */
using UnityEngine;

public class PickupBehaviour : MonoBehaviour {

    protected GameManager _gameref;
    protected PoolManager _poolref;
    public Transform _transform;
    public AudioClip _hitSound;
    public AudioSource _asource;
    public Animation _anim;
    [SerializeField] protected Collider _col;
    [SerializeField] protected int _life;
    [SerializeField] private bool _IsGate;
    private bool _IsBratazo;
    [SerializeField] protected bool _IsDying = false;
    private Vector3 _startScale = Vector3.one;
    private float _scaleSpeed = 11.0f;
    public int _scoreAmount;
    public int _damageAmount;
    protected float _force;
    public string _pickupParticles;

    public virtual void Awake () {
        _transform = GetComponent<Transform>();
        _col = GetComponent<Collider>();
        _asource = GetComponent<AudioSource>();
        _anim = GetComponent<Animation>();
        // The wake scale is the size restored after shrinking and on disable.
        _startScale = _transform.localScale;

        // Behaviour depends on the object's exact name: KEntity shrinks at 5 and sets bratazos,
        // and the three named gate objects count as gates.
        if(name == "KEntity")
        {
            _scaleSpeed = 5;
            _IsBratazo = true;
        }

        if(name == "Gate" || name == "ArtefactPF" || name == "TeleporterPF")
        {
            _IsGate = true;
        }

        if(_pickupParticles == null)
        {
            Debug.LogError("No Pickup Particle Found for " + gameObject.name);
        }
    }

    public virtual void Start()
    {
        _gameref = GameManager._instance;
        _poolref = PoolManager._instance;
    }

	public virtual void OnTriggerEnter(Collider other) {

        if(other.CompareTag("Player"))
        {
            // With no active game mode, the touch is ignored entirely.
            if(_gameref._activeGameMode == null){
                return;
            }
            if(_damageAmount > 0)
            {
                _gameref._activeGameMode.OnDamage(_damageAmount);
            }
            
            OnPickup();
            
            if(_IsGate)
            {
                _gameref._activeGameMode.GateCollected();
            }
            
            if(_IsBratazo)
            {
                _gameref._activeGameMode.getbratazos = 1;
                SeldeVik.BratazoHelper.BratazoPickupEvent();
            }
        }
	}

    public virtual void OnDisable () {
        _transform.localScale = _startScale;
        if(_anim!=null)
        {
            _anim.Stop();
        }
	}

    public virtual void Update () {

        if(_IsDying)
        {
            // A unit scale is about 1.73 long, so at speed 11 it shrinks away in roughly 0.16
            // seconds, or in 0.35 seconds at speed 5.
            _transform.localScale = Vector3.MoveTowards(_transform.localScale, Vector3.zero, Time.deltaTime * _scaleSpeed);
            if(_transform.localScale == Vector3.zero)
            {
                Kill();
                _IsDying = false;
                _transform.localScale = _startScale;
                _col.enabled = true;
            }    
        }
    }    

    public void OnPickup()
    {  
		// Each hit that does not finish the object plays the hit sound and removes a life. With
		// _life at 2, the third hit finishes it, and a charged shot finishes it at once.
		if(_life==0 || _gameref.getPlayerController._isChargedShot)
		{
            // Objects on layer 11 that are not gates score at their own position with the flag
            // set; other objects score only when their amount is non-zero.
            if(gameObject.layer == 11)
			{
				if(!_IsGate)
				{
					_gameref._activeGameMode.IncrementScore(_scoreAmount,_transform.position,true);
				}					
			}
			else
			{
                if(_scoreAmount != 0)
                {
					_gameref._activeGameMode.IncrementScore(_scoreAmount,Vector3.zero,false);
                }
			}
            
            DoVisuals();
			_IsDying = true;
			_col.enabled = false;
		}
		else{
            _asource.PlayOneShot(_hitSound);
			_life-=1;
		}
	}

    protected void DoVisuals()
    {
        // An empty particle name skips the effect.
        if(!_pickupParticles.Equals(string.Empty))
        {
            _poolref.GetObjectFromPool(_pickupParticles).transform.position = _transform.position;
        }
    }

    protected void Kill()
    {
        // When the object has a parent, the whole parent goes back to the pool and takes this
        // object with it.
        if(_transform.parent != null)
        {
            _poolref.AddObjectToPool(_transform.parent.gameObject);
        }
        else
        {
            _poolref.AddObjectToPool(this.gameObject);
        }
    }

    protected void DoForce(Vector3 f, Vector3 haltAxis, Collider other)
    {
        // The touching collider must carry a Rigidbody; its velocity is set to haltAxis before the
        // impulse.
        Rigidbody otherrb = other.GetComponent<Rigidbody>();
        otherrb.velocity = haltAxis;
        otherrb.AddForce(f, ForceMode.Impulse);
    }      
}
