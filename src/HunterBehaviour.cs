/*
 * Runs an enemy that floats until the player comes within range, chases for a set time, pauses
 * briefly, then explodes. The blast knocks back breakable bodies and damages, stuns and pushes the
 * player if they are caught in it. Update drives the state changes on timers, FixedUpdate applies
 * the chase forces and the one-off blast, and OnTriggerEnter can force the explosion early. Range,
 * chase time and speed are reset on enable and disable and widened in the Moon game mode. Once the
 * blast has fired, Update passes the object to the shared pickup handling.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class HunterBehaviour : PickupBehaviour {

	public enum EState {
		Idle, Chase, Exit, Explode, Dying
	}
	private Renderer _ren;
	private Rigidbody _rb;
	private FloatingBehaviour _floatBehaviour;
	private LodGrouper _lodg;
	public EState _currentState = EState.Idle;
	public GameObject _Target;
	private Vector3 _chaseDirection;
	private Vector2 _steerVals;
	private float _radius;
	private float _chaseSpeed;
	private float _chaseTime = 3.0f;
	private float _explodeTime = 0.5f;
	private float _explosiveForce;
	private float _explosiveRadius;
	/// <summary>
	/// Holds the Time.time at which the current timed state may end.
	/// </summary>
	private float _Timer;
	public ParticleSystem _IdleParticles;
    public AudioClip _alertSound;
	public Material _IdleMat;
	public Material _ChaseMat;
	public Material _ExitMat;
    public bool _IsDead = false;
    public bool _IsMoon = false;
    public float _distance = 0;
    string _hitParticles2 = "HitStarParticles";

	public override void Awake () {
		base.Awake();
		_rb = GetComponent<Rigidbody>();
		_ren = GetComponentInChildren<Renderer>();
		_floatBehaviour = GetComponent<FloatingBehaviour>();
		// The LOD grouper is read from the parent, so the hunter must sit under one; its first
		// distance is raised along with the detection radius.
		_lodg = transform.parent.GetComponent<LodGrouper>();
	}

	public override void Start() {
		base.Start();
		_Target = _gameref.getPlayer;
        _radius = 9;
		_explosiveRadius = 7;
		_chaseSpeed = 0.4f;
		_explosiveForce = 45;        
	}

	public void OnEnable()
	{
        _currentState = EState.Idle;
        // No timer is left over from a chase the hunter's last use cut short.
        _Timer = 0;
        _Target = null;
        _distance = 999;
        _lodg.LodDistances[0] = 100;
        _chaseTime = 3;
        _radius = 9;
        _chaseSpeed = 0.4f;
	}

	public override void OnDisable () {
		base.OnDisable();
        _rb.velocity = Vector3.zero;
        _Target = null;
        _lodg.LodDistances[0] = 100;
        _chaseTime = 3;
        _radius = 9;
        _chaseSpeed = 0.4f;
        _IdleParticles.gameObject.SetActive(true);
		_floatBehaviour.enabled = true;
		_ren.material = _IdleMat;
		_IsDead = false;
	}

	public override void Update () {
        base.Update();


        // In Moon mode these values are forced every frame, so the enable and disable resets only
        // take effect outside it.
        if(_gameref._eCurrentGameMode == GameManager.EGameMode.Moon)
        {
            _radius = 200;
			_lodg.LodDistances[0] = 200;
            _chaseTime = 6;
            _chaseSpeed = 0.2f;
        }

		if(_Target != _gameref.getPlayer)
		{
			_Target = _gameref.getPlayer;
		}

        _distance = Vector3.Distance(_Target.transform.position, _transform.position);

		// For example, if the player comes within range at time 10 and the old timer has passed,
		// Chase starts with the timer at 13. After 13 the state becomes Exit with the timer at
		// 13.5, and after 13.5 it becomes Explode.
		switch (_currentState) {
		case EState.Idle:
		if(Vector3.Distance(_Target.transform.position, _transform.position) < _radius)
			{
				ExitAState(EState.Chase, _chaseTime);
				_floatBehaviour.enabled = false;
				_IdleParticles.gameObject.SetActive(false);
				_ren.material = _ChaseMat;
                _asource.PlayOneShot(_alertSound);
			}
			break;
		case EState.Chase:
			ExitAState(EState.Exit, _explodeTime);
			break;
		case EState.Exit:
			if (Time.time > _Timer)
			{
				_currentState = EState.Explode;		
				_ren.material = _IdleMat;	
			}
			break;
		case EState.Explode:
            if(_IsDead)
            {
                OnPickup();
                _currentState = EState.Dying;
            }
			break;
        case EState.Dying:
            break;
		}
	}

	/// <summary>
	/// Moves to nextState only once the current timer has passed, then arms the timer for the new
	/// state's duration. Calls made before then leave the state unchanged.
	/// </summary>
	void ExitAState(EState nextState, float timeinnextstate)
	{
		if (Time.time > _Timer)
		{
			_currentState = nextState;
			_Timer = Time.time + timeinnextstate;
		}
	}

    void FixedUpdate () {
        
		if (_currentState==EState.Chase && !_IsDead){
			if(_Target != _gameref.getPlayer)
			{
				_Target = _gameref.getPlayer;
			}
			// Steering reads the direction from the previous physics step, before it is recomputed
			// below.
			DoSteering (out _steerVals);
			_chaseDirection = Vector3.Normalize(_Target.transform.position - _transform.position);
			// Z is dropped so the chase stays in the XY plane. For example, a direction of (0.6,
			// 0.8, 0) with both dots positive becomes (0.95, 1.15, 0) before scaling by the chase
			// speed.
			_chaseDirection = new Vector3(_chaseDirection.x + _steerVals.x, _chaseDirection.y + _steerVals.y, 0.0f);
			_rb.AddForce (_chaseDirection * _chaseSpeed, ForceMode.Impulse);
		}

		if(_currentState == EState.Explode && !_IsDead)
		{
			if(_Target != _gameref.getPlayer)
			{
				_Target = _gameref.getPlayer;
			}

			// The blast happens in a single physics step, because _IsDead is set afterwards and
			// both branches check it.
			Collider[] cols = Physics.OverlapSphere(_transform.position, _explosiveRadius);
			foreach(Collider other in cols)
			{

				if(other.tag == "Breakable")
				{
					other.GetComponent<Rigidbody>().AddForce(Vector3.Normalize(other.transform.position - _transform.position) * _explosiveForce,ForceMode.Impulse);
				}
			 
				// A player in the launch sequence is not hit by the blast.
				if(other.CompareTag("Player") && _gameref.getPlayerController.GetSetState != StarController.EStarState.LaunchSequence)
				{
                    Vector3 particlepos = (other.transform.position - _transform.position) * 0.5f;
                    _poolref.GetObjectFromPool(_hitParticles2).transform.position = particlepos + other.transform.position;
                    Camera.main.GetComponent<CameraFollow>().CamShake();
                    if(_gameref._activeGameMode != null)
                    {
                        _gameref._activeGameMode.OnDamage(_damageAmount);
                    }        
                    _gameref.getPlayerController.OnStun(1.5f);
					other.GetComponent<Rigidbody>().AddForce(Vector3.Normalize(other.transform.position - _transform.position) * _explosiveForce * 1,ForceMode.Impulse);
				}
			}
            _IsDead = true;
		}
	}

	/// <summary>
	/// Each axis gets a fixed ±0.35 nudge whose sign follows the chase direction's projection on
	/// the hunter's local up and right; a zero projection counts as positive.
	/// </summary>
	void DoSteering (out Vector2 vector)
	{
		float dotY = Vector3.Dot(_chaseDirection, _transform.up);
		float dotX = Vector3.Dot(_chaseDirection, _transform.right);

		if(dotY < 0)
		{
			vector.y = -0.35f;
		}
		else
		{
			vector.y = 0.35f;
		}

		if(dotX < 0)
		{
			vector.x = -0.35f;
		}
		else
		{
			vector.x = 0.35f;
		}

	}

    /// <summary>
    /// Touching the player, or any object on layer 14 or 16, sets Explode directly and bypasses the
    /// timers.
    /// </summary>
    public override void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            _currentState = EState.Explode;
            

        }

        if(other.gameObject.layer == 14)
        {
            _currentState = EState.Explode;
        }

        if(other.gameObject.layer == 16)
        {
            _currentState = EState.Explode;
        }
    }
    
}
