/*
 * Keeps the state of one game-mode run (score, health, countdown, pickup combo chain and
 * end-of-run results) and serves as a base that modes extend through its virtual hooks. StartGame
 * wires the manager and HUD references and calls InitGameMode, and LaunchPlayer then starts the
 * clock. During play IncrementScore and OnDamage change the shared chain fields, which Update also
 * checks each frame, and ComboScore turns the chain length into HUD praise. Derived modes end a
 * run through UpdateTimer, Lost and EndRun, and Restart, NextTrial and NextWorld call Reset before
 * loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameModeBase : MonoBehaviour
{
    public enum ETUTORIALSTATE { Begin, Shoot, HoldShoot, Steer, Pickups, Gate, Enemies, Artefact, Finish };
    public ETUTORIALSTATE _eTutorialState = ETUTORIALSTATE.Begin;
    
    // --------------------------------------------------------------------------------------------

    #region serialised variables

    [SerializeField] protected int _skyIndex = 3;

    #region score and health  
    /// <summary>
    /// Set by EndRun and cleared by StartGame; while true, UpdateTimer stops refreshing the time
    /// left.
    /// </summary>
    [SerializeField]
    protected bool _bIsGameOver = false;
    [SerializeField]
    protected int _Health = 0;

    [SerializeField]
    protected float _score = 0f;
    #endregion

    #region time
    [SerializeField]
    protected float _timeLeft = 0f;
    /// <summary>
    /// Absolute Time.time deadline, set by LaunchPlayer and zeroed by Reset.
    /// </summary>
    protected float _endTime = 0f;
    [SerializeField]
    protected float _timeAllowed = 0.0f;
    #endregion

    #region trial 
    public GateScript[] _gates;
    public Transform _LauncherPosition;
    #endregion

    #region wavemode
    [SerializeField]
    protected int _waveIndex = 0;
    
    #endregion

    #endregion

    // --------------------------------------------------------------------------------------------
    #region observers
    protected HUDController _hudmanagerref = null;
    protected GameManager _gamemanagerref = null;
    protected PlayerData _playerProf = null;
    protected Language _language = null;
    protected Transform _playerTransform;
    #endregion
    #region variables
    protected int _currRoom = 0;
    
    protected int _chargeshots = 0, _flickshots = 0;
    protected bool _bHasSteered = false;
    protected int _numpickups = 0;
    protected int _enemieskilled = 0;
    protected int _numBratazos = 0;

    /// <summary>
    /// Pickup chain state shared by IncrementScore, Update, OnDamage and ComboScore.
    /// </summary>
    protected int _pickupchain = 0;
    protected float _prevPickupTime = 0.0f;
    protected float _timeSincePrevPickup = 0.0f;
    /// <summary>
    /// A far-future value, so Update's time check cannot break a chain until a second pickup sets a
    /// real break time.
    /// </summary>
    protected float _pickupchainbreakTime = 99999f;
    protected float _timeThreshold = 1f;
    protected float _distanceFromPrevPickup = 0f;
    protected Vector3 _previousPickupPos = Vector3.zero;

    /// <summary>
    /// Starts at 3, but every chain reset and Reset set it to the minimum of 5.
    /// </summary>
    protected float _currDistanceThreshold = 3f;
    protected float _distanceThresholdMin = 5f;
    protected float _distanceThresholdMax = 13f;

    protected bool _bSlowMo = false;

    /// <summary>
    /// Starts outside 0..numcombostrings-1, so the first praise roll is never shifted.
    /// </summary>
    private int prevcomboindex = 99;
    /// <summary>
    /// Must match the five praise cases in ComboScore's switch.
    /// </summary>
    private int numcombostrings = 5;
    #endregion

    #region public methods
    public bool _bIsSpawned = false;
    
    public  bool           GetGameOverState  { get { return _bIsGameOver; } }
 
    /// <summary>
    /// Always sets health to 8, whatever the mode.
    /// </summary>
    public void ResetHealth() { _Health = 8; _hudmanagerref.ResetHealthHUD(); }

    public float getcurrentscore    { get{ return _score; } }
    /// <summary>
    /// With 60 seconds allowed and 15 left, this gives 45.
    /// </summary>
    public float GetCompletionTime  { get { return _timeAllowed - _timeLeft; } }
    public int   GetWaveIndex       { get { return _waveIndex; } }
    public int   GetCurrentRoom     { get { return _currRoom; } }

    public int   GetSkyIndex        { get { return _skyIndex; } }

    /// <summary>
    /// Each assignment adds one, whatever value is assigned; the same holds for SetFlickShots.
    /// </summary>
    public int SetChargeShots  { get { return _chargeshots; } set { _chargeshots++;  } }
    public int SetFlickShots   { get { return _flickshots; } set { _flickshots++;  } }
    public bool SetSteered     { set { _bHasSteered = value; } }

    public int getnumpickups    { get{ return _numpickups; } }
    public int getenemies       { get{ return _enemieskilled; } }
    /// <summary>
    /// The setter adds the assigned value to the count instead of replacing it.
    /// </summary>
    public int getbratazos      { get { return _numBratazos; } set { _numBratazos += value; } }
    #endregion

    #region public virtual methods
    public virtual void InitGameMode() { }

    public virtual void GameOver(bool IsWin = false)
    {
        // Shows praise for any chain still running before the player dies, and ends it.
        ComboScore();
        _pickupchain = 0;
        _gamemanagerref.getPlayerController.StarDeath();
    }

    public virtual void GateCollected() { }

    public virtual void ArtefactObtained() { }
    #endregion

    #region private virtual methods
    protected virtual bool RoomComplete() { return false; }
    #endregion

    // ---------------------------------------------------------------------------
    #region startup
    public virtual void StartGame(GameManager gamemanager, HUDController hudmanager)
    {
        // These references must be set before EnableHUDElements and InitGameMode, because
        // overrides and the HUD calls use them.
        _language = LanguageManager._currLanguage;
        _gamemanagerref = gamemanager;
        _hudmanagerref = hudmanager;

        _playerProf = GameManager._playerProfile.GetSetPlayerData;

        _hudmanagerref.EnableHUDElements();

        _bIsGameOver = false;

        // Reset disables the component, so this turns Update back on for the new run.
        enabled = true;

        InitGameMode();
    }

    public void LaunchPlayer()
    {
        // Cached for Update's distance check, which reads it once more than one pickup has been
        // counted.
        _playerTransform = _gamemanagerref.getPlayerController.transform;
        _bIsSpawned = true;

        // With 90 seconds allowed and launch at Time.time 10, the run ends after 100.
        _endTime = Time.time + _timeAllowed;
    }

    #region reset
    // ---------------------------------------------------------------------------
    public void Restart()
    {
        // Each scene change calls setAllowedPriority(100), then Reset, then LoadLevel.
        SeldeVik.BratazoEngine.instance.setAllowedPriority(100);
        Reset();
        _gamemanagerref.LoadLevel(SceneManager.GetActiveScene().buildIndex);
       
    }

    public void NextTrial()
    {
        SeldeVik.BratazoEngine.instance.setAllowedPriority(100);
        Reset();
        // Loads the scene that follows the active one in the build order.
        _gamemanagerref.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
        
    }

    public void NextWorld()
    {
        SeldeVik.BratazoEngine.instance.setAllowedPriority(100);
        Reset();
        _gamemanagerref.LoadLevel(SceneManager.GetActiveScene().buildIndex);

    }

    // ---------------------------------------------------------------------------
    public void Reset()
    {
        // The player is killed only if a controller exists and is not already in Death state.
        if (_gamemanagerref.getPlayerController != null && _gamemanagerref.getPlayerController.GetSetState != StarController.EStarState.Death)
        {
            _gamemanagerref.getPlayerController.StarDeath();
        }
        _skyIndex = 3;
        _waveIndex = 0;
        _bIsSpawned = false;
        _endTime = 0f;
        _bSlowMo = false;
        // Undoes the 0.25 scale that Slowtime sets after EndRun.
        Time.timeScale = 1f;

        // Score, health, time left and the current room are not changed here.
        _pickupchain = 0; _enemieskilled = 0; _numpickups = 0; _numBratazos = 0;
        _timeSincePrevPickup = 0f; _prevPickupTime = 0f; _distanceFromPrevPickup = 0f; _previousPickupPos = Vector3.zero; _pickupchainbreakTime = 99999f;
        _chargeshots = 0; _flickshots = 0; _bHasSteered = false;

        _currDistanceThreshold = _distanceThresholdMin;

        // Stops Update until StartGame enables the component again.
        enabled = false;
    }
    #endregion

    #endregion

    // ---------------------------------------------------------------------------
    public virtual void OnDamage(int value)
    {
        // Zero damage leaves both the chain and health untouched.
        if(value == 0) { return; }

        // Any hit ends the pickup chain and narrows its windows back to 1 second and 5 units.
        if (_pickupchain >= 10) { ComboScore(); }
        _pickupchain = 0; _currDistanceThreshold = _distanceThresholdMin; _timeThreshold = 1f;

        // In Trial mode any nonzero hit takes health straight to zero.
        if(_gamemanagerref._eCurrentGameMode == GameManager.EGameMode.Trial ) { _Health -= _Health;}
        else { _Health -= value; }
        _hudmanagerref.UpdateHealthHUD(_Health);
        // Health can go below zero in other modes, and GameOver runs whenever it is zero or less.
        if(_Health <= 0) { GameOver(); }
    }

    protected void ComboScore()
    {

        // Chains shorter than 10 show nothing; from 10 to 19 one of five praise words is picked at
        // random, and longer chains use fixed words by range.
        if (_pickupchain >= 10 && _pickupchain < 20)
        {
            // A roll equal to the last one moves on by one, wrapping 4 to 0, so the same word
            // never shows twice in a row.
            int a = Random.Range(0, numcombostrings);
            if(a == prevcomboindex)
            {
                a++;
                if(a >= numcombostrings) { a = 0; }
            }
            switch(a)
            {
                case 0: _hudmanagerref.PlayCombo(_language.COOL + _pickupchain); break;
                case 1: _hudmanagerref.PlayCombo(_language.NICE + _pickupchain); break;
                case 2: _hudmanagerref.PlayCombo(_language.CLASS + _pickupchain); break;
                case 3: _hudmanagerref.PlayCombo(_language.GOOD + _pickupchain); break;
                case 4: _hudmanagerref.PlayCombo(_language.SWEET + _pickupchain); break;
                default: break;
            }
            prevcomboindex = a;
        } else if (_pickupchain >= 20 && _pickupchain < 25)
        {
            _hudmanagerref.PlayCombo(_language.GREAT + _pickupchain);
        } else if(_pickupchain >= 25 && _pickupchain < 30)
        {
            _hudmanagerref.PlayCombo(_language.AWESOME + _pickupchain);
        } else if (_pickupchain >= 30 && _pickupchain < 35)
        {
            _hudmanagerref.PlayCombo(_language.EXCELLENT + _pickupchain);
        }
        else if (_pickupchain >= 35 && _pickupchain < 40)
        {
            _hudmanagerref.PlayCombo(_language.SUPER + _pickupchain);
        }
        else if (_pickupchain >= 40 && _pickupchain < 50)
        {
            _hudmanagerref.PlayCombo(_language.PERFECT + _pickupchain);
        }
        else if (_pickupchain >= 50 && _pickupchain < 60)
        {
            _hudmanagerref.PlayCombo(_language.MAGNIFICENT + _pickupchain);
        }
        else if (_pickupchain >= 60 && _pickupchain < 70)
        {
            _hudmanagerref.PlayCombo(_language.ELITE + _pickupchain);
        }
        else if (_pickupchain >= 70 && _pickupchain < 80)
        {
            _hudmanagerref.PlayCombo(_language.UNREAL + _pickupchain);
        }
        else if (_pickupchain >= 80)
        {
            _hudmanagerref.PlayCombo(_language.IMPOSSIBLE + _pickupchain);
        }
    }

    // ---------------------------------------------------------------------------
    public virtual void Update() 
    {
        // With one pickup or none there is no previous pickup position to measure from.
        if(_numpickups > 1)
        {
            // A chain breaks when the break time passes or the player moves farther from the last
            // pickup than the current distance window.
            if(Time.time > _pickupchainbreakTime || Vector3.Distance(_playerTransform.position,_previousPickupPos) > _currDistanceThreshold ) { ComboScore(); _pickupchain = 0; _currDistanceThreshold = _distanceThresholdMin; _timeThreshold = 1f; }
        }
    }

    // ---------------------------------------------------------------------------
    public virtual void IncrementScore(float s, Vector3 pickuppos, bool ispickup = false) {

        // Every call adds score, and calls that are not pickups count as enemy kills.
        _score += s;
        _hudmanagerref.UpdateScoreHUD(_score);
        if(ispickup) {

            _numpickups++;
            // The first pickup has no previous one, so time and distance stay 0 and cannot break
            // the chain.
            if (_numpickups > 1) { 
                _timeSincePrevPickup = Time.time - _prevPickupTime; 
                _distanceFromPrevPickup = Vector3.Distance(pickuppos,_previousPickupPos);
            }
            _prevPickupTime = Time.time;
            _previousPickupPos = pickuppos;

            // Example: a pickup 1.5 seconds after the last one under a 1 second window shows
            // praise, and the chain then restarts at 1 with this pickup.
            if (_timeSincePrevPickup > _timeThreshold || _distanceFromPrevPickup > _currDistanceThreshold) { ComboScore(); _pickupchain = 0; _currDistanceThreshold = _distanceThresholdMin; _timeThreshold = 1f; }

            _pickupchain++;
            // On every fifth pickup in a chain (5, 10, 15) the next gap may be up to 2 seconds and
            // 13 units, and otherwise up to 1 second and 5 units.
            if(_pickupchain % 5 == 0)
            {
                _timeThreshold = 2f;
                _currDistanceThreshold = _distanceThresholdMax;
            } else
            {
                _timeThreshold = 1f;
                _currDistanceThreshold = _distanceThresholdMin;
            }
            // The break time follows the window just set, so Update keeps a widened window too.
            if (_numpickups > 1) { _pickupchainbreakTime = Time.time + _timeThreshold; }
        }
        else _enemieskilled++;
    }

    // ---------------------------------------------------------------------------
    /// <summary>
    /// Shows the time left from the launch until the run is over, and ends the run once it is up.
    /// </summary>
    protected void UpdateTimer()
    {
        if (!_bIsGameOver)
        {
            // The second argument is the fraction of time left, for example 30 of 60 seconds gives
            // 0.5.
            _timeLeft = _endTime - Time.time;
            _hudmanagerref.UpdateTimerHUD(_timeLeft, _timeLeft / _timeAllowed);
        }
        // _endTime is 0 before LaunchPlayer, so calling this earlier ends the run at once.
        if (Time.time > _endTime)
        {
            _hudmanagerref.UpdateTimerHUD(0f, 0f);
            GameOver(false);
        }
    }

    /// <summary>
    /// Fills the results of a run lost to damage or else to the timer with the mode's gametype,
    /// plays the lose music and leaves Restart and Menu; returns the outcome for the analytics.
    /// </summary>
    protected string Lost(int gametype, float waves = 0f, float newwaverecord = 0f, float total = 0f, bool higherscore = false)
    {
        // Health at zero or below counts as death, and anything else counts as a timeout.
        bool died = _Health <= 0;
        _hudmanagerref.UpdateGameOverHUD(!died, died, false, gametype, 0, 0, waves, newwaverecord, total, higherscore);
        // The setter counts one death toward the next interstitial.
        ADManager._instance.bDeathsExceeded = true;
        MusicManager._instance.PlayLose();
        // The Next button is disabled after a loss.
        _hudmanagerref._NextButton.interactable = false;
        return died ? "died" : "timeout";
    }

    /// <summary>
    /// Adds the run's pickups and kills to the profile, saves it and shows the results.
    /// </summary>
    protected void EndRun()
    {
        // Run totals are added to the profile and saved locally before the results are shown.
        _playerProf.numpickups += _numpickups;
        _playerProf.enemieskilled += _enemieskilled;
        GameManager._playerProfile.LocalSave();
        _hudmanagerref.DisplayGameOver();
        // Lets Slowtime slow the game to a quarter of normal speed after the run ends.
        _bSlowMo = true;
        _bIsGameOver = true;
    }

    // ---------------------------------------------------------------------------
    public void Slowtime()
    {
        // Has no effect until EndRun has set _bSlowMo.
        if (_bSlowMo) { Time.timeScale = 0.25f; }
    }


}
