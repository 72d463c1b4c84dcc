using UnityEngine;

/// <summary>
/// The player's star. It waits on the launcher until the first tap, flies a fixed launch out of
/// it, and is then flicked by the swipe button and steered by the left and right buttons.
/// </summary>
public class StarController : MonoBehaviour
{
    public enum EStarState { Idle, LaunchSequence, Charging, Launched, Death }
    public EStarState _currentState = EStarState.Idle;
    public EStarState GetSetState { get { return _currentState; } set { _currentState = value; } }

    // -1 steers left, 1 right, 0 not at all; written by ButtonHold.
    public int _SteerDirection = 0;
    // Time after which a held press counts as a charged shot; written by ButtonSwipe.
    public float _ChargeTimer = 0f;
    public Vector2 _SwipeStart;
    public Vector2 _SwipeEnd;

    public bool _isChargedShot = false;
    public bool _isSuperChargedShot = false;

    private Rigidbody _rb;
    private Transform _transform;

    private float _launchTime = 1f;
    private float _launchSpeed = 10f;
    private float _launchEndTime = 0f;

    // A super-charged shot needs this much longer hold than a charged one.
    private float _superChargeTime = 0.75f;
    private float _flickForce = 12f;
    private float _chargeMultiplier = 1.5f;
    private float _superChargeMultiplier = 2f;
    private bool _isShotPending = false;

    // Degrees per second the velocity turns while a steer button is held.
    private float _steerSpeed = 90f;
    // Fraction of the velocity lost per second.
    private float _drag = 0.5f;
    // Below this speed a charged flight is over.
    private float _slowSpeed = 2f;

    /// <summary>
    /// The controls stay off while the star waits on its launcher; its launch turns them on.
    /// </summary>
    void Awake()
    {
        _rb = GetComponent<Rigidbody>();
        _transform = GetComponent<Transform>();
        HUDController._instance.DisableControls();
    }

    void Update()
    {
        if (_currentState == EStarState.Idle && Input.GetMouseButtonDown(0))
        {
            HUDController._instance.HideSpawnMessage();
            _launchEndTime = Time.time + _launchTime;
            _currentState = EStarState.LaunchSequence;
        }
    }

    void FixedUpdate()
    {
        // A dead star stays where it died, whatever pushed it as it died.
        if (_currentState == EStarState.Death) { _rb.velocity = Vector3.zero; return; }

        if (_currentState == EStarState.LaunchSequence)
        {
            _rb.velocity = _transform.up * _launchSpeed;
            if (Time.time >= _launchEndTime)
            {
                GameManager._instance._activeGameMode.LaunchPlayer();
                _currentState = EStarState.Launched;
                HUDController._instance.EnableControls();
            }
            return;
        }

        if (_currentState != EStarState.Launched && _currentState != EStarState.Charging) { return; }

        if (_isShotPending)
        {
            Vector3 direction = new Vector3(_SwipeEnd.x - _SwipeStart.x, _SwipeEnd.y - _SwipeStart.y, 0f).normalized;
            float force = _flickForce;
            if (_isSuperChargedShot) { force *= _superChargeMultiplier; }
            else if (_isChargedShot) { force *= _chargeMultiplier; }
            _rb.AddForce(direction * force, ForceMode.Impulse);
            _isShotPending = false;
        }

        if (_currentState == EStarState.Launched && _SteerDirection != 0)
        {
            // Left (-1) turns the flight anticlockwise, right (1) clockwise.
            _rb.velocity = Quaternion.Euler(0f, 0f, -_SteerDirection * _steerSpeed * Time.fixedDeltaTime) * _rb.velocity;
            GameManager._instance._activeGameMode.SetSteered = true;
        }

        _rb.velocity = _rb.velocity * (1f - _drag * Time.fixedDeltaTime);

        if (_rb.velocity.magnitude < _slowSpeed)
        {
            _isChargedShot = false;
            _isSuperChargedShot = false;
        }
    }

    /// <summary>
    /// The charge is timed from _ChargeTimer, which ButtonSwipe sets with the press, so nothing
    /// needs starting here.
    /// </summary>
    public void OnChargeEnter()
    {
    }

    /// <summary>
    /// Decides the shot on release; a super-charged shot is a charged shot too, so whatever a charged
    /// shot bursts or breaks, it does as well. The impulse is applied on the next FixedUpdate, once
    /// ButtonSwipe has set _SwipeEnd.
    /// </summary>
    public void OnChargeExit()
    {
        _isSuperChargedShot = Time.time > _ChargeTimer + _superChargeTime;
        _isChargedShot = Time.time > _ChargeTimer;
        if (_isChargedShot || _isSuperChargedShot)
        {
            GameManager._instance._activeGameMode.SetChargeShots = 1;
        }
        else
        {
            GameManager._instance._activeGameMode.SetFlickShots = 1;
        }
        _isShotPending = true;
    }

    /// <summary>
    /// A dead star is not stunned: the stun's end would turn its controls back on.
    /// </summary>
    public void OnStun(float t)
    {
        if (_currentState == EStarState.Death) { return; }
        HUDController._instance.DisableControls(t);
    }

    /// <summary>
    /// A dead star touches nothing more.
    /// </summary>
    public void StarDeath()
    {
        _currentState = EStarState.Death;
        _rb.velocity = Vector3.zero;
        GetComponent<Collider>().enabled = false;
        HUDController._instance.DisableControls();
    }
}
