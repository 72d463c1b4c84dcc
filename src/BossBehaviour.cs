/*
 * Drives a boss through a state machine. It waits in Idle until the player leaves its idle state,
 * then repeats Chase, Hunter and Projectile phases, and every second Projectile phase leads
 * through Cruise into a Beam attack. Once health reaches zero it passes through Dying and Dead.
 * Update handles one-off transitions and the shrink-and-explode death, FixedUpdate applies
 * drifting impulses, fires pooled rocks and ends timed phases, and trigger contacts with the
 * player either hurt the boss or, during Chase, hurt and stun the player. Phase timers are
 * absolute Time.time deadlines set on entry.
 */
using UnityEngine;
using System.Collections;

public class BossBehaviour : MonoBehaviour
{
    /// <summary>
    /// Chase, Projectile, Cruise and Beam are timed phases; Hunter lasts one Update, which spawns a
    /// single pooled hunter and moves on to Projectile.
    /// </summary>
    public enum EBossState
    {
        Idle, Cruise, Hunter, Projectile, Chase, Beam, Dying, Dead
    }

    public EBossState _eCurrentBossState;
    private GameManager _gameref;

    private Transform _transform;
    private AudioSource _audiosource;
    private Rigidbody _rb;
    private Renderer _ren;
    private Collider _col;

    //Units Per Second
    private float _FloatSpeed = 1f;
    /// <summary>
    /// Impulse added toward the player on each fixed step of Chase, so the boss's speed builds up
    /// over the chase.
    /// </summary>
    private float _ChaseSpeed = 0.29f;
    /// <summary>
    /// Set in Start; the drifting states aim at random points around it, so their impulses keep
    /// pulling the boss back toward this spot.
    /// </summary>
    private Vector3 _Origin;
    public GameObject _Target;
    public Transform[] _hunterSpawns;
    /// <summary>
    /// Vector from the boss to the player, recomputed every Update; it aims the chase and the rocks
    /// and decides the beam side.
    /// </summary>
    [SerializeField]
    private Vector3 _TargetDirection;

    /// <summary>
    /// Shown on the HUD at Start and after each hit; at zero or below, Update switches the boss to
    /// Dying.
    /// </summary>
    private int _health = 120;
    private float _force = 3f;
    private int _damageamount = 1;

    /// <summary>
    /// Deadlines in Time.time, each set when its phase starts as the current time plus the matching
    /// cooldown below.
    /// </summary>
    private float _projectileTimer;
    private float _chaseTime;
    private float _cruiseTime;
    private float _beamTime;

    /// <summary>
    /// Phase lengths in seconds: 10 for projectiles, 7 for a chase, a 1 s pause in Cruise before
    /// the beam, and 14 for the beam.
    /// </summary>
    private float _projectileCooldown = 10f;
    private float _chaseCooldown = 7f;
    private float _cruiseCooldown = 1f;
    private float _beamCooldown = 14f;
    /// <summary>
    /// The warning object appears this long before a projectile or beam phase ends, for example at
    /// 9 s into the 10 s projectile phase.
    /// </summary>
    private float _warningExcess = 1f;

    /// <summary>
    /// 1 if the player was on the boss's right when the beam started, -1 otherwise, and 0 outside
    /// the beam phase.
    /// </summary>
    private int _LeftOrRight = 0;
    public int GetPlayerSide { get { return _LeftOrRight; } }

    private float _warningTime;
    private float _firetime;
    /// <summary>
    /// Counts finished projectile phases since the last beam; the second one leads to Cruise, so
    /// each beam follows two Chase, Hunter, Projectile rounds.
    /// </summary>
    private int _beamindex;

    public GameObject _Beamer;
    public GameObject _Beams;

    public Transform _MoonMesh;
    public Material _moonmat;
    public Material _moonhitmat;
    public GameObject _moonwarning;

    public GameObject _Explosions1;
    public GameObject _Explosions2;
    public GameObject _Explosions3;

    private void Awake()
    {
        _gameref = GameManager._instance;
        _transform = GetComponent<Transform>();
        _audiosource = GetComponent<AudioSource>();
        _rb = GetComponent<Rigidbody>();
        _col = GetComponent<Collider>();
        // Expects a child named MoonBoss with a Renderer; hits swap its material to flash.
        _ren = _transform.Find("MoonBoss").GetComponent<Renderer>();
    }

    private void Start ()
    {
        _Origin = _transform.position;
        _Target = GameManager._instance.getPlayer;
        HUDController._instance.UpdateBossHealth(_health);
        if(_Target == null)
        {
            Debug.Log("No Target Found for Boss!");
        }
    }

    private void Update()
    {
        // Refreshed every frame so a replacement player object is followed.
        if (_Target != GameManager._instance.getPlayer)
        {
            _Target = GameManager._instance.getPlayer;
        }

        // Checked every frame, including during Dying; excluding Dead keeps the final state set by
        // MoonDead. Hiding the beam objects stops any beam in progress.
        if (_health <= 0 && _eCurrentBossState != EBossState.Dead)
        {
            _Target.layer = 15;
            _eCurrentBossState = EBossState.Dying;
            _Beamer.SetActive(false);
            _Beams.SetActive(false);
        }

        _TargetDirection = _Target.transform.position - _transform.position;

        switch (_eCurrentBossState)
        {
            case EBossState.Idle:
                {
                    // The first chase, with its audio, starts as soon as the player's state is no
                    // longer Idle.
                    if (GameManager._instance.getPlayerController.GetSetState != StarController.EStarState.Idle)
                    {
                        _audiosource.enabled = true;
                        _eCurrentBossState = EBossState.Chase;
                        _chaseTime = Time.time + _chaseCooldown;
                    }
                }
                break;

            case EBossState.Cruise:
                {
                    Cruise();
                }

                break;

            case EBossState.Hunter:
                {
                    Hunter();
                }
                break;

            case EBossState.Chase:
                {
                }
                break;

            case EBossState.Beam:
                {
                }
                break;

            case EBossState.Dying:
                {
                    // The scale moves 0.12 per second toward zero. From scale 1, a length of 1.73,
                    // that takes about 14 s.
                    _MoonMesh.localScale = Vector3.MoveTowards(_MoonMesh.localScale, Vector3.zero,Time.deltaTime * 0.12f);
                    // The _Explosions1 test makes this run once: after the first explosion is
                    // active, the coroutine isn't started again while the scale stays at zero.
                    if (_MoonMesh.localScale == Vector3.zero && !_Explosions1.activeInHierarchy)
                    {
                        _col.enabled = false;
                        _Explosions1.SetActive(true);
                        StartCoroutine(MoonDead(new WaitForSeconds(1f)));
                    }
                }
                break;

            case EBossState.Dead:
                {
                    // This runs every frame while Dead, so GameOver(true) and KillMe are requested
                    // again each frame until KillMe deactivates the object.
                    GameManager._instance._activeGameMode.GameOver(true);
                    Invoke("KillMe", 0.3f);
                }
                break;
        }
    }
    private void KillMe ()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Counted from the moment the mesh vanishes: Explosions2 at 1 s, Explosions3 at 2 s and the
    /// Dead state at 3 s.
    /// </summary>
    private IEnumerator MoonDead(WaitForSeconds wfs)
    {
        yield return wfs;
        _Explosions2.SetActive(true);
        yield return new WaitForSeconds(1);
        _Explosions3.SetActive(true);
        yield return new WaitForSeconds(1);
        _eCurrentBossState = EBossState.Dead;
    }

    private void Cruise()
    {
        if (Time.time > _cruiseTime)
        {
            // A positive dot product puts the player on the boss's right; zero or negative counts
            // as left.
            float playerside = Vector3.Dot(_TargetDirection, _transform.right);
            _LeftOrRight = (playerside > 0)? 1 : -1;

            _Beamer.SetActive(true);
            _Beams.SetActive(true);
            _eCurrentBossState = EBossState.Beam;
            _beamTime = Time.time + _beamCooldown;
            _warningTime = Time.time + (_beamCooldown - _warningExcess);
            _beamindex = 0;
        }
    }
    private void Hunter()
    {
        // Random.Range with int bounds excludes the maximum, so any spawn index from 0 to Length-1
        // can be chosen. Switching straight to Projectile means each cycle spawns only one hunter.
        Transform tempobj = PoolManager._instance.GetObjectFromPool("HunterCloudLOD").transform;
        tempobj.position = _hunterSpawns[Random.Range(0, _hunterSpawns.Length)].position;

        _eCurrentBossState = EBossState.Projectile;
        _projectileTimer = Time.time + _projectileCooldown;
        _warningTime = Time.time + (_projectileCooldown - _warningExcess);
    }

    private void FixedUpdate()
    {
        // On game over, every state except Dying and Dead drops back to Idle, whose case below
        // stops the body on each step.
        if (_gameref._activeGameMode != null && _gameref._activeGameMode.GetGameOverState)
        {
            if (_eCurrentBossState != EBossState.Dying && _eCurrentBossState != EBossState.Dead)
            {
                _eCurrentBossState = EBossState.Idle;
            }
        }


        switch (_eCurrentBossState)
        {
            case EBossState.Idle:
                {
                    _rb.velocity = Vector3.zero;
                }
                break;

            case EBossState.Cruise:
                {
                    // The Vector2 cast gives a random point within 5 units of the origin in the XY
                    // plane, with the origin's z. A new point is picked on every step, so the boss
                    // jitters around its origin with a fixed impulse of 1.
                    Vector3 dirLoc = _Origin + (Vector3)Random.insideUnitCircle * 5;
                    _rb.AddForce((dirLoc - _transform.position).normalized * _FloatSpeed, ForceMode.Impulse);
                }

                break;

            case EBossState.Projectile:
                {
                    Vector3 dirLoc = _Origin + (Vector3)Random.insideUnitCircle * 30;
                    _rb.AddForce((dirLoc - _transform.position).normalized * _FloatSpeed * 0.4f, ForceMode.Impulse);

                    // Both deadlines come from one start time, so the warning shows in the last
                    // second of the phase.
                    if(_warningTime < Time.time && !_moonwarning.activeInHierarchy)
                    {
                        _moonwarning.SetActive(true);
                    }

                    if (Time.time < _projectileTimer)
                    {
                        // _firetime starts at 0, so the first rock fires at once and then one
                        // follows each second. Rocks scale randomly between 0.6 and 1.1, and
                        // _firetime only advances when the pooled object has a MoonRockBehaviour.
                        if (Time.time > _firetime)
                        {
                            GameObject objloc = PoolManager._instance.GetObjectFromPool("MoonRock");
                            Transform tempobj = objloc.transform;

                            tempobj.position = _transform.position;
                            float scaleloc = Random.Range(0.6f,1.1f);
                            tempobj.localScale = new Vector3(scaleloc,scaleloc,scaleloc);

                            MoonRockBehaviour rock = objloc.GetComponent<MoonRockBehaviour>();
                            if (rock != null)
                            {
                                rock.Shoot(_TargetDirection);
                                _firetime = Time.time + 1f;
                            }
                        }
                    }
                    else
                    {
                        // Both branches leave Projectile, so this runs once per phase. Cruise
                        // resets the count to 0; the first phase end gives 1 and goes to Chase,
                        // and the second gives 2 and goes to Cruise.
                        _beamindex++;
                        if(_beamindex == 2)
                        {
                            _eCurrentBossState = EBossState.Cruise;
                            _cruiseTime = Time.time + _cruiseCooldown;
                            _moonwarning.SetActive(false);
                        }
                        else
                        {
                            _audiosource.enabled = true;
                            _eCurrentBossState = EBossState.Chase;
                            _chaseTime = Time.time + _chaseCooldown;
                            _moonwarning.SetActive(false);
                        }
                    }

                }
                break;

            case EBossState.Chase:
                {
                    if (Time.time < _chaseTime)
                    {
                        _rb.AddForce(_TargetDirection.normalized * _ChaseSpeed, ForceMode.Impulse);
                    }
                    else
                    {
                        _audiosource.enabled = false;
                        // The next Update runs Hunter(), which spawns the hunter and starts the
                        // projectile phase.
                        _eCurrentBossState = EBossState.Hunter;
                    }
                }
                break;

            case EBossState.Hunter:
                {
                    Vector3 dirLoc = _Origin + (Vector3)Random.insideUnitCircle * 30;
                    _rb.AddForce((dirLoc - _transform.position).normalized * _FloatSpeed, ForceMode.Impulse);
                }
                break;

            case EBossState.Beam:
                {
                    Vector3 dirLoc = _Origin + (Vector3)Random.insideUnitCircle * 30;
                    _rb.AddForce((dirLoc - _transform.position).normalized * (_FloatSpeed * 0.3f), ForceMode.Impulse);

                    if (_warningTime < Time.time && !_moonwarning.activeInHierarchy)
                    {
                        _moonwarning.SetActive(true);
                    }
                    // When the beam ends, the side resets to 0, the beam objects hide and a new 7
                    // s chase starts.
                    if (_beamTime < Time.time)
                    {
                        _LeftOrRight = 0;
                        _Beamer.SetActive(false);
                        _Beams.SetActive(false);
                        _audiosource.enabled = true;
                        _eCurrentBossState = EBossState.Chase;
                        _moonwarning.SetActive(false);
                        _chaseTime = Time.time + _chaseCooldown;
                    }

                }
                break;
        }
    }

    private void HitVisuals(Vector3 otherpos)
    {
        Transform tempobj = PoolManager._instance.GetObjectFromPool("MoonHitParticles").transform;
        // This places the particles beyond the player, at 1.25 times the boss-to-player vector;
        // with the boss at the origin and the player at (4,0,0) they appear at (5,0,0).
        Vector3 castColPointLoc = (otherpos - _transform.position) * 0.25f;
        tempobj.position = castColPointLoc + otherpos;

        tempobj = PoolManager._instance.GetObjectFromPool("HitStarParticles").transform;
        tempobj.position = castColPointLoc + otherpos;
    }

    private IEnumerator ChangeHitMat(WaitForSeconds wfs)
    {
        yield return wfs;
        _ren.material = _moonmat;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            HitVisuals(other.transform.position);

            Camera.main.GetComponent<CameraFollow>().CamShake();

            // Outside Chase a touch hurts the boss; during Chase it hurts the player instead.
            if (_eCurrentBossState != EBossState.Chase)
            {
                // Knockback grows with the boss-to-player distance, scaled by 3; the hit material
                // reverts after 0.35 s.
                DoForce((other.transform.position - _transform.position) * _force, Vector3.zero, other);

                _ren.material = _moonhitmat;
                StartCoroutine(ChangeHitMat(new WaitForSeconds(0.35f)));

                // A charged shot costs 3 health, anything else 1. The charged flag is checked
                // first, so it wins when both flags are set, as on a super-charged shot.
                if (GameManager._instance.getPlayerController._isChargedShot)
                {
                    _health -= 3;
                    HUDController._instance.UpdateBossHealth(_health);
                }
                else if (GameManager._instance.getPlayerController._isSuperChargedShot)
                {
                    _health -= 5;
                    HUDController._instance.UpdateBossHealth(_health);
                }
                else
                {
                    _health -= 1;
                    HUDController._instance.UpdateBossHealth(_health);
                }
            }
            else
            {
                // During Chase a touch costs the player one damage, a 2.5 times stronger knockback
                // and a 1 s stun, and ends the chase early by going to Hunter.
                GameManager._instance._activeGameMode.OnDamage(_damageamount);

                DoForce((other.transform.position - _transform.position) * (_force * 2.5f), Vector3.zero, other);
                GameManager._instance.getPlayerController.OnStun(1);
                _audiosource.enabled = false;
                _eCurrentBossState = EBossState.Hunter;

            }
        }
        if (other.CompareTag("Breakable"))
        {
            // Breakables are only pushed while the game isn't over, with a factor of 15 on the
            // boss-to-object vector.
            if (_gameref._activeGameMode.GetGameOverState)
            {
                return;
            }

            GameObject objloc = PoolManager._instance.GetObjectFromPool("MoonROCKSPS");
            objloc.transform.position = other.transform.position;

            DoForce((other.transform.position - _transform.position) * (_force * 5),Vector3.zero,other);
        }
    }

    void DoForce(Vector3 f,Vector3 haltAxis, Collider other)
    {
        // The touching collider must carry a Rigidbody; its velocity is zeroed so the impulse
        // alone decides its motion.
        Rigidbody temprb = other.GetComponent<Rigidbody>();
        temprb.velocity = haltAxis;
        temprb.AddForce(f, ForceMode.Impulse);
    }
}
