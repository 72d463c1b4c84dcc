/*
 * Drives the in-game heads-up display as one persistent object. Awake finds every HUD element
 * under HUDContainer by child name and hides the container. EnableHUDElements then resets the HUD
 * at the start of each round and shows the elements the current game mode uses. During play, other
 * code pushes values in through the Update methods for score, timer, health segments, gates, boss
 * health, waves and currency, while Update keeps the hold button over the player's star and
 * toggles a pause menu on Escape. Pause, the ad prompt and the tutorial mask freeze the game by
 * setting Time.timeScale to 0, so every timed popup here, which waits on WaitForSeconds in a
 * coroutine, stalls until time runs again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using UnityEngine.SocialPlatforms;
using System.Text;
using Facebook.Unity;
using UnityEngine.Advertisements;

using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GP = GooglePlayGames.PlayGamesPlatform;

using UnityEngine.SceneManagement;


public class HUDController : MonoBehaviour {

	public enum HUDState {Menu, Game};
	/// <summary>
	/// Only Game makes Update follow the player and listen for Escape; OnDisable sets it back to
	/// Menu.
	/// </summary>
	public HUDState _currentHUDState;	
	/// <summary>
	/// Set by the first Awake; any later copy destroys itself, so every static caller reaches the
	/// first HUD.
	/// </summary>
	public static HUDController _instance;

	private GameManager _gamemanager;

	public Transform HUDContainer;

	private GameObject _healthCircle;
	/// <summary>
	/// Indexed by health value; UpdateHealthHUD keeps one entry active at a time.
	/// </summary>
	public GameObject[] _healthSegments;
	/// <summary>
	/// Index of the one health segment currently shown; 8 matches the full-health segment that
	/// ResetHealthHUD turns on.
	/// </summary>
	private int _currentHealthIndex = 8;

	private Text _scoreText;

	private Text _comboText;
	private Animation _comboAnim;

	private Animation _scoreBar;

	private Text _waveMultiplier;

	private GameObject _clock;

	public Text _timeText;

	private Animation _clockAnim;

	private Animation _healthSliderAnim;

	public GameObject _coinImage;

	private GameObject _gates;
	/// <summary>
	/// Gate icons in child order, filled in Awake; UpdateGatesHUD turns on the first entries of
	/// this array.
	/// </summary>
	private GameObject[] _gatesimages;

	private string _gateDecal;

	private GameObject _roomComplete;

	private Text _fpsText;

	private Button _LeftButton;
	private Button _RightButton;

	private GameObject _MiddleButton;

	public Text _objectiveText;
	public GameObject _GameOverMenu;
	public GameObject _BossHealthBar;

	private Transform _TargetScores;
	private Text _Highscore;

	private Text _spawnMessage;
	public GameObject _artefactMessage;
	public GameObject _teleportMessage;

	public GameObject _unlocks;
	public GameObject _unlock2;

	private Text _waveInfo;

	private Text _HighscoreText;
	private Text _GameOverMessage;
	private Text _BreakdownMessage;
	private Text _TotalMessage;
	private Text _HighscoreMessage;
	private Text _WaveMessage;
	private Text _TimeoutMessage;
	private Text _DeathMessage;
	private Text _BronzeScore;
	private Text _SilverScore;
	private Text _GoldScore;
	public Text _currency;
	public Color _bronzeColor;
	public Color _silverColor;
	public Color _goldColor;

	private Slider _BossHealthSlider;

	private Text _ArcadeEndText;

	private Button _RestartButton;
	public Text _RestartButtonText;

	public Button _NextButton;
	public Text _NextButtonText;

	private Button _MenuButton;
	public Text _MenuButtonText;

	public Button _LBButton;
	public Text _LBButtonText;

	public GameObject bmedal;
	public GameObject smedal;
	public GameObject gmedal;

	public GameObject _timepointer;
	public GameObject _downPointer;
	public GameObject _shootpointer;
	public GameObject _Steerpointers;
	public GameObject _chargepointer;

	public GameObject _tutorialMask;
	public Text _continue;
	public Text _MaskHelp;

	public bool _bIsCharging;
	public bool _bIsCharged;

	//ad stuff
	private GameObject _WatchAdButton;
	private GameObject _WatchAdPrompt;

	public Text _WatchAdText;
	public Text _WatchAdTextY;
	public Text _WatchAdTextN;

	//pause stuff
	private GameObject _pauseMenu;

	private Button _pauseRestart;
	private Button _pauseQuit;

	private Text _pauseRestartText;
	private Text _pauseQuitText;

	/// <summary>
	/// True while the Escape pause menu has frozen time and paused the music.
	/// </summary>
	private bool _isPaused = false;

	//debug
	public Text DebugLogger;

	/// <summary>
	/// Set once a rewarded ad is started, so EnableWatchADButton shows the button at most once per
	/// round; EnableHUDElements clears it.
	/// </summary>
	private bool _ADWatched;

	/// <summary>
	/// Setting this does not change which segment is visible; it only changes which segment the
	/// next UpdateHealthHUD or ResetHealthHUD turns off.
	/// </summary>
	public int GetSetHealthIndex{get { return _currentHealthIndex; } set { _currentHealthIndex = value; }}

	/// <summary>
	/// Readies the HUD for a new round: it clears per-round flags and popups, and turns back on the
	/// buttons and the coin image that the last game-over screen may have switched off. Then it
	/// shows the elements the current game mode uses.
	/// </summary>
	public void EnableHUDElements()
	{
		_spawnMessage.text = LanguageManager._currLanguage.TapToStart;
		_objectiveText.gameObject.SetActive(false);
		_BossHealthBar.SetActive(false);
		_BossHealthSlider.gameObject.SetActive(false);
		_waveMultiplier.gameObject.SetActive(false);

		_ADWatched = false;
		_WatchAdButton.SetActive(false);
		_WatchAdPrompt.SetActive(false);

		_pauseMenu.SetActive(false);
		// A round left from the pause menu is paused no more, and its music goes on.
		if(_isPaused) { _isPaused = false; MusicManager._instance._audio.Play(); }

		_GameOverMenu.SetActive(false);
		_coinImage.SetActive(true);
		_unlocks.SetActive(false);
		_unlock2.SetActive(false);
		bmedal.SetActive(false);
		smedal.SetActive(false);
		gmedal.SetActive(false);
		_RestartButton.interactable = true;
		_MenuButton.interactable = true;
		_LBButton.interactable = true;
		_NextButton.interactable = true;
		// The leaderboard button stays usable only when the Play Games helper reports a connection
		// and the social platform's user is signed in.
		if(!GPGHelper._instance._isConnected || !Social.localUser.authenticated)
		{
			_LBButton.interactable = false;
		}

		_pauseRestart.interactable = true;
		_pauseQuit.interactable = true;
		// The mode blocks are separate ifs on one value, so at most one runs; Next is disabled at
		// trial index 35, at world index 2, and in Moon and Survival.
		if(GameManager._instance._eCurrentGameMode==GameManager.EGameMode.Trial)
        {
			_scoreBar.gameObject.SetActive(true);
			_healthCircle.gameObject.SetActive(true);
			_Highscore.text = LanguageManager._currLanguage.Highscore;
            _clock.gameObject.SetActive(true);
			_scoreText.gameObject.SetActive(true);
			_comboText.gameObject.SetActive(true);
			if(GameManager._instance.trialindex==35)
            {
				_NextButton.interactable = false;
            }
        }
		if(GameManager._instance._eCurrentGameMode==GameManager.EGameMode.Star)
        {
			_scoreBar.gameObject.SetActive(true);
			_scoreText.gameObject.SetActive(true);
			_Highscore.text = LanguageManager._currLanguage.Highscore;
			_healthCircle.gameObject.SetActive(true);
            _clock.gameObject.SetActive(true);
			_comboText.gameObject.SetActive(true);
			if(GameManager._instance.worldindex==2)
            {
				_NextButton.interactable = false;
            }
        }
		if(GameManager._instance._eCurrentGameMode==GameManager.EGameMode.Moon)
        {
			_healthCircle.gameObject.SetActive(true);
			_clock.gameObject.SetActive(true);
			_BossHealthBar.SetActive(true);
			_BossHealthSlider.enabled = true;

			_comboText.gameObject.SetActive(false);   //disable for boss/finale
			_scoreBar.gameObject.SetActive(false);   //disable for boss/finale
			_scoreText.gameObject.SetActive(false);	   //disable for boss/finale
			_NextButton.interactable = false;
        }
		if(GameManager._instance._eCurrentGameMode==GameManager.EGameMode.Survival)
        {
			_scoreBar.gameObject.SetActive(true);
			_scoreText.gameObject.SetActive(true);
			_Highscore.text = LanguageManager._currLanguage.Highscore;
			_healthCircle.gameObject.SetActive(true);
            _clock.gameObject.SetActive(true);
			_waveMultiplier.gameObject.SetActive(true);
			_comboText.gameObject.SetActive(true);
			_NextButton.interactable = false;
		}
		// The tutorial blanks the highscore label and leaves Next interactable, as set above.
		if(GameManager._instance._eCurrentGameMode==GameManager.EGameMode.Tutorial)
        {
			_scoreBar.gameObject.SetActive(true);
			_scoreText.gameObject.SetActive(true);
			_Highscore.text = string.Empty;
			_healthCircle.gameObject.SetActive(true);
            _clock.gameObject.SetActive(true);
			_waveMultiplier.gameObject.SetActive(false);
			_comboText.gameObject.SetActive(true);
			_objectiveText.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Only the first instance subscribes to language changes; a duplicate returns before any
	/// lookup, so its fields stay unset. Every Find below goes by child name: a renamed child makes
	/// the lookup return null, and the chained call then throws.
	/// </summary>
	void Awake () {

		if(_instance == null)
		{
			_instance = this;
			LanguageManager.OnLanguageChanged += OnLanguageChanged_hud;
		}
		else if(_instance != this)
		{
			Destroy(gameObject);
			return;
		}


		// Keeps the HUD alive across scene loads, which is why EnableHUDElements must reset it for
		// each round.
		DontDestroyOnLoad(gameObject);

		_gamemanager = GameManager._instance;

		// Falls back to a scene search by object name when GameManager._instance is still null at
		// this point.
		if(_gamemanager == null)
		{
			_gamemanager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}

		//pause stuff
		_pauseMenu = HUDContainer.Find("PauseMenu").gameObject;
		_pauseRestart = _pauseMenu.transform.Find("Restart").GetComponent<Button>();
		_pauseQuit = _pauseMenu.transform.Find("Menu").GetComponent<Button>();
		_pauseRestartText = _pauseRestart.transform.Find("Text").GetComponent<Text>();
		_pauseQuitText = _pauseQuit.transform.Find("Text").GetComponent<Text>();

		//ad stuff
		_WatchAdButton = HUDContainer.Find("WatchAD").gameObject;
		_WatchAdPrompt = HUDContainer.Find("WatchAdPrompt").gameObject;

		_LeftButton = HUDContainer.Find("LeftButton").GetComponent<Button>();
		_RightButton = HUDContainer.Find("RightButton").GetComponent<Button>();
		_MiddleButton = HUDContainer.Find("HoldButton").gameObject;

		_BossHealthSlider = _BossHealthBar.GetComponent<Slider>();

		_healthCircle = HUDContainer.Find("Health").gameObject;

		_scoreText = HUDContainer.Find("ScoreBar").Find("Score").GetComponent<Text>();
		_waveMultiplier = HUDContainer.Find("Waves").GetComponent<Text>();
		_scoreBar = HUDContainer.Find("ScoreBar").GetComponent<Animation>();
		_clock = HUDContainer.Find("Time").gameObject;
		_ArcadeEndText = HUDContainer.Find("ArcadeEndText").GetComponent<Text>();

		_clockAnim = _clock.GetComponent<Animation>();
		_healthSliderAnim = _healthCircle.GetComponent<Animation>();

		_comboText = HUDContainer.Find("ComboText").GetComponent<Text>();
		_comboAnim = HUDContainer.Find("ComboText").GetComponent<Animation>();

		//Highscore
		_Highscore = HUDContainer.Find("Highscore").GetComponent<Text>();
		_HighscoreText = _Highscore.transform.Find("HighscoreText").GetComponent<Text>();

		//trial targets
		_TargetScores = HUDContainer.Find("TrialTargetScores");
		_BronzeScore = _TargetScores.Find("Bronze").GetComponent<Text>();
		_SilverScore = _TargetScores.Find("Silver").GetComponent<Text>();
		_GoldScore = _TargetScores.Find("Gold").GetComponent<Text>();

		_roomComplete = HUDContainer.Find("RoomComplete").gameObject;
		_roomComplete.SetActive(false);

		_spawnMessage = HUDContainer.Find("SpawnMessage").GetComponent<Text>();
		_waveInfo = HUDContainer.Find("WaveNum").GetComponent<Text>();

		_gates = HUDContainer.Find("Gates").gameObject;
		// The array size comes from the game manager, not from the number of children under Gates.
		_gatesimages = new GameObject[_gamemanager.MaxNumberOfGates];

		int i =0;

		foreach (Transform child in _gates.transform)
		{
			_gatesimages[i] = child.gameObject;

			child.gameObject.SetActive(false);
			i++;
		}

		_GameOverMenu = HUDContainer.Find("GameOverMenu").gameObject;
		_GameOverMessage = _GameOverMenu.transform.Find("GameOverMessage").GetComponent<Text>();
		_BreakdownMessage = _GameOverMenu.transform.Find("Breakdown").GetComponent<Text>();
		_TotalMessage = _GameOverMenu.transform.Find("Total").GetComponent<Text>();
		_HighscoreMessage = _GameOverMenu.transform.Find("Newhighscore").GetComponent<Text>();
		_WaveMessage = _GameOverMenu.transform.Find("Newhighwave").GetComponent<Text>();
		_TimeoutMessage = _GameOverMenu.transform.Find("TimeOut").GetComponent<Text>();
		_DeathMessage = _GameOverMenu.transform.Find("Death").GetComponent<Text>();
		_currency = _GameOverMenu.transform.Find("Currency").GetComponent<Text>();
		_RestartButton = _GameOverMenu.transform.Find("Restart").GetComponent<Button>();
		_NextButton = _GameOverMenu.transform.Find("Next").GetComponent<Button>();
		_MenuButton = _GameOverMenu.transform.Find("Menu").GetComponent<Button>();


		_fpsText = HUDContainer.Find("FPS").GetComponent<Text>();

		HUDContainer.gameObject.SetActive(false);

		//turn off these texts because enabling the object turns all the children on too
		_comboText.gameObject.SetActive(false);
		_ArcadeEndText.gameObject.SetActive(false);
		_teleportMessage.SetActive(false);
		_artefactMessage.SetActive(false);
		_GameOverMenu.SetActive(false);
		_unlocks.SetActive(false);
		_unlock2.SetActive(false);
		bmedal.SetActive(false);
		smedal.SetActive(false);
		gmedal.SetActive(false);
	}
	/// <summary>
	/// Rewrites every static label from LanguageManager._currLanguage. It runs only when
	/// LanguageManager raises OnLanguageChanged, so each label keeps the text of the language
	/// active at the last change.
	/// </summary>
	private void OnLanguageChanged_hud()
	{
		_RestartButtonText.text = LanguageManager._currLanguage.restart;
		_NextButtonText.text = LanguageManager._currLanguage.next;
		_MenuButtonText.text = LanguageManager._currLanguage.menu;
		_pauseRestartText.text = LanguageManager._currLanguage.restart;
		_pauseQuitText.text = LanguageManager._currLanguage.menu;
		_LBButtonText.text = LanguageManager._currLanguage.Leaderboard;
		_WatchAdText.text = LanguageManager._currLanguage.AdPromptHealth;
		_WatchAdTextY.text = LanguageManager._currLanguage.Yes;
		_WatchAdTextN.text = LanguageManager._currLanguage.No;
		_spawnMessage.GetComponent<Text>().text = LanguageManager._currLanguage.TapToStart;
		_Highscore.GetComponent<Text>().text = LanguageManager._currLanguage.Highscore;

		//trialsection
		_unlocks.GetComponent<Text>().text = LanguageManager._currLanguage.unlocks;
		_unlock2.GetComponent<Text>().text = LanguageManager._currLanguage.unlocks2;

		//challenge text tutorial
		_artefactMessage.GetComponent<Text>().text = LanguageManager._currLanguage.ArtefactGet;
		_teleportMessage.GetComponent<Text>().text = LanguageManager._currLanguage.TeleporterGet;

		_continue.text = LanguageManager._currLanguage.Continue;
		// Builds a four-line numbered legend, one line each for the health, time, score and gate
		// labels.
		_MaskHelp.text = "1. " + LanguageManager._currLanguage.HP
			+ "\n2. " + LanguageManager._currLanguage.Time
			+ "\n3. " + LanguageManager._currLanguage.Score
			+ "\n4. " + LanguageManager._currLanguage.GatesLeft;

	}

	/// <summary>
	/// Dropping to Menu stops Update from reading the player and the camera while the HUD is off.
	/// </summary>
	void OnDisable()
	{
		_currentHUDState = HUDState.Menu;
	}
	/// <summary>
	/// In a round, keeps the hold button on the star and toggles pause; outside one, it only clears
	/// a leftover pause.
	/// </summary>
	void Update()
	{
		if(_currentHUDState==HUDState.Game)
		{
			// Projects the star's world position into screen space every frame, so the hold button
			// follows it; this needs Camera.main and a player controller whenever the state is
			// Game.
			_MiddleButton.transform.position = Camera.main.WorldToScreenPoint(_gamemanager.getPlayerController.transform.position);

            // Escape toggles pause only once the tutorial is complete and during a live round,
            // meaning an active game mode that is not in its game-over state. GetKeyUp fires once
            // per release, so one press gives one toggle.
            if (GameManager._playerProfile.GetSetPlayerData.tutorialcomplete == 1 && _gamemanager._activeGameMode != null && !_gamemanager._activeGameMode.GetGameOverState && Input.GetKeyUp(KeyCode.Escape))
            {

				if (!_isPaused)
				{
					_pauseMenu.SetActive(true);
					// With timeScale at 0, every WaitForSeconds coroutine in this class stalls
					// until play resumes.
					Time.timeScale = 0;
					MusicManager._instance._audio.Pause();

					_isPaused = true;
				}
				else
				{
					Time.timeScale = 1;
					_pauseMenu.SetActive(false);
					MusicManager._instance._audio.Play();

					_isPaused = false;
				}
			}

		}
		// Back in the menu, a game left from the pause menu is paused no more, and its music goes on.
		else if(_isPaused) { _isPaused = false; MusicManager._instance._audio.Play(); }
	}

	/// <summary>
	/// Shows the ad button unless a rewarded ad was already started this round; the
	/// activeInHierarchy check leaves a button that is already visible alone.
	/// </summary>
	public void EnableWatchADButton()
	{
		if(!_ADWatched)
		{
			if(!_WatchAdButton.activeInHierarchy)
			{
				_WatchAdButton.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Freezes the game while the prompt is up; DisableWatchADPrompt, or WatchRewardedADHealth
	/// through it, restores timeScale 1.
	/// </summary>
	public void EnableWatchADPrompt()
	{
		_WatchAdPrompt.SetActive(true);
		Time.timeScale = 0;
	}

	public void DisableWatchADPrompt()
	{
		_WatchAdPrompt.SetActive(false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Marks the ad as used, so the button cannot come back this round, and unfreezes time before
	/// asking ADManager to show the ad.
	/// </summary>
	public void WatchRewardedADHealth()
	{
		_ADWatched = true;
		DisableWatchADPrompt();
		_WatchAdButton.SetActive(false);
		ADManager._instance.ShowRewardedAdHealth();
	}

	/// <summary>
	/// Sets the text before replaying the animation, so each call shows the new combo text from the
	/// start.
	/// </summary>
	public void PlayCombo(string text)
	{

		_comboText.text = text;
		_comboAnim.Play();
	}

	/// <summary>
	/// Writes four lines in the order ccurr, hcurr, tcurr, fcurr, the first three with a plus sign.
	/// For example, tcurr 10, hcurr 20, ccurr 30 and fcurr 40 give "+30", "+20", "+10" and "40".
	/// Numbers use N0 grouping in the current culture, and a total of zero or less hides the coin
	/// image.
	/// </summary>
	public void UpdateCurrencyHUD(int tcurr, int hcurr, int ccurr, int fcurr)
	{
		_currency.text = "+"+ccurr.ToString("N0") + "\n+"+hcurr.ToString("N0") +"\n+"+ tcurr.ToString("N0")+"\n" + fcurr.ToString("N0");
        if (fcurr <= 0)
        {
			_coinImage.SetActive(false);
        }

	}

	/// <summary>
	/// Clears every game-over text first, because the menu object is reused each round. The flags
	/// are checked in turn (timeout, then died, then win), so if more than one is true, the later
	/// branch overwrites shared texts. For gametype 3, timebonus carries the number of waves and a
	/// healthbonus of 1 flags a new wave record; other gametypes show only a try-again line on a
	/// loss and blank the currency.
	/// </summary>
	public void UpdateGameOverHUD(bool timeout, bool died, bool win, int gametype, 
		int stars, int basescore, float timebonus, float healthbonus, float finalscore,bool higherscore)
	{
		_TimeoutMessage.text = string.Empty;
		_DeathMessage.text = string.Empty;
		_GameOverMessage.text = string.Empty;
		_BreakdownMessage.text = string.Empty;
		_BreakdownMessage.color = Color.red;
		_BreakdownMessage.alignment = TextAnchor.MiddleCenter;
		_TotalMessage.text = string.Empty;
		_HighscoreMessage.text = string.Empty;
		_WaveMessage.text = string.Empty;

		if(timeout)
        {
			if(gametype!=3)
            {
				_TimeoutMessage.text = LanguageManager._currLanguage.OutOfTime+"\n"+LanguageManager._currLanguage.TryAgain;
				_currency.text = string.Empty;
			}
			else
            {
				_GameOverMessage.text = LanguageManager._currLanguage.OutOfTime;
				_GameOverMessage.color = Color.red;
				// A timebonus of 1 shows the first-wave failure line in red instead of a count; 4
				// would show WavesSurvived, 4 and Waves in green.
				if(timebonus==1)
                {
					_BreakdownMessage.text = LanguageManager._currLanguage.WaveFirstFailed;
					_BreakdownMessage.color = Color.red;
					_TotalMessage.text = LanguageManager._currLanguage.TotalPoints + finalscore.ToString("N0");
				}
				else
                {
					_BreakdownMessage.text = LanguageManager._currLanguage.WavesSurvived + timebonus + LanguageManager._currLanguage.Waves;
					_BreakdownMessage.color = Color.green;
					_TotalMessage.text = LanguageManager._currLanguage.TotalPoints + finalscore.ToString("N0");
				}
				if(higherscore)
                {
					_HighscoreMessage.text = LanguageManager._currLanguage.NewHighscore;
				}
				if(healthbonus == 1)
                {
					_WaveMessage.text = LanguageManager._currLanguage.NewWaveRecord;
				}
				// Three leading newlines put the star count on the fourth line of the currency
				// text, the row where UpdateCurrencyHUD writes its unsigned total.
				_currency.text = "\n\n\n" + stars;
			}
			// Hides the coin image when nothing was earned; EnableHUDElements turns it back on for
			// the next round.
			if(stars<=0)
			{
				_coinImage.SetActive(false);
			}
		}

		if( died )
		{
			if(gametype!=3)
			{
				_DeathMessage.text = LanguageManager._currLanguage.Destroyed +"\n"+LanguageManager._currLanguage.TryAgain;
				_currency.text = string.Empty;
			}
			else
            {
				_GameOverMessage.text = LanguageManager._currLanguage.Destroyed;
				_GameOverMessage.color = Color.red;
				if (timebonus==1)
				{
					_BreakdownMessage.text = LanguageManager._currLanguage.WaveFirstFailed;
					_BreakdownMessage.color = Color.red;
					_TotalMessage.text = LanguageManager._currLanguage.TotalPoints + finalscore.ToString("N0");
				}
				else
				{
					_BreakdownMessage.text = LanguageManager._currLanguage.WavesSurvived + timebonus + LanguageManager._currLanguage.Waves;
					_BreakdownMessage.color = Color.green;
					_TotalMessage.text = LanguageManager._currLanguage.TotalPoints + finalscore.ToString("N0");
				}
				if (higherscore)
				{
					_HighscoreMessage.text = LanguageManager._currLanguage.NewHighscore;
				}
				if (healthbonus==1)
				{
					_WaveMessage.text = LanguageManager._currLanguage.NewWaveRecord;
				}
				_currency.text = "\n\n\n" + stars;
			}
			if (stars <= 0)
			{
				_coinImage.SetActive(false);
			}
		}

		if(win)
		{
			if(gametype==0)
			{
				// The world breakdown is a left-aligned list of points, health bonus and time
				// bonus, each formatted with N0.
				_BreakdownMessage.alignment = TextAnchor.MiddleLeft;
				_GameOverMessage.text = LanguageManager._currLanguage.WorldComplete;
				_BreakdownMessage.text = LanguageManager._currLanguage.points + basescore.ToString("N0")
					+ "\n" + LanguageManager._currLanguage.HealthBonus + healthbonus.ToString("N0")
					+ "\n" + LanguageManager._currLanguage.TimeBonus + timebonus.ToString("N0");
				_BreakdownMessage.color = Color.green;
				_TotalMessage.text = LanguageManager._currLanguage.TotalPoints + finalscore.ToString("N0");
				if (higherscore)
				{
					_HighscoreMessage.text = LanguageManager._currLanguage.NewHighscore;
				}
			}
			else if(gametype==1)
            {

				_GameOverMessage.text = LanguageManager._currLanguage.ChallengeComplete;
				_GameOverMessage.color = Color.green;
				// The medal reward is 25, 50 or 100 for bronze, silver or gold, plus 5 per whole
				// health bonus point. Silver with a healthbonus of 3.7 gives 50 + 3 * 5 = 65,
				// since the cast truncates.
				int reward = 0;

				if(higherscore)
                {

					_HighscoreMessage.text = LanguageManager._currLanguage.NewHighscore;
					// A new highscore with no medal disables Next: a trial with no medal is not
					// counted as passed (GameModeTrial does the same for any win without one).
					if(stars==0)
                    {
						_BreakdownMessage.text = LanguageManager._currLanguage.MorePointMedal
							+ "\n" + LanguageManager._currLanguage.points + basescore.ToString("N0")
							+ "\n" + LanguageManager._currLanguage.TimeBonus + timebonus.ToString("N0");
						_BreakdownMessage.color = Color.red;

						_NextButton.interactable = false;
                    }
					if(stars==1)
                    {
						_BreakdownMessage.text = LanguageManager._currLanguage.ObtainedBronze
						+ "\n" + LanguageManager._currLanguage.points + basescore.ToString("N0")
							+ "\n" + LanguageManager._currLanguage.TimeBonus + timebonus.ToString("N0");
						_BreakdownMessage.color = Color.red;
						_BreakdownMessage.color = _bronzeColor;

						reward = 25 + ((int)healthbonus * 5);
						bmedal.SetActive(true);
					}
					else if(stars==2)
                    {
						_BreakdownMessage.text = LanguageManager._currLanguage.ObtainedSilver
						+ "\n" + LanguageManager._currLanguage.points + basescore.ToString("N0")
							+ "\n" + LanguageManager._currLanguage.TimeBonus + timebonus.ToString("N0");
						_BreakdownMessage.color = Color.red;
						_BreakdownMessage.color = _silverColor;

						reward = 50 + ((int)healthbonus * 5);
						smedal.SetActive(true);
					}
					else if(stars==3)
                    {
						_BreakdownMessage.text = LanguageManager._currLanguage.ObtainedGold
						+ "\n" + LanguageManager._currLanguage.points + basescore.ToString("N0")
							+ "\n" + LanguageManager._currLanguage.TimeBonus + timebonus.ToString("N0");
						_BreakdownMessage.color = Color.red;
						_BreakdownMessage.color = _goldColor;

						reward = 100 + ((int)healthbonus * 5);
						gmedal.SetActive(true);
					}

                }
                else
                {
					// Without a new highscore, a medal win shows the ObtainedAnother line and the
					// medal's own line instead of the score breakdown.
					if(stars==0)
                    {
						_BreakdownMessage.text = LanguageManager._currLanguage.MorePointMedal
							+ "\n" + LanguageManager._currLanguage.points + basescore.ToString("N0")
							+ "\n" + LanguageManager._currLanguage.TimeBonus + timebonus.ToString("N0");
						_BreakdownMessage.color = Color.red;
					}
					if(stars==1)
                    {
						_BreakdownMessage.text = LanguageManager._currLanguage.ObtainedAnother + "\n" + LanguageManager._currLanguage.ObtainedBronze3;
						_BreakdownMessage.color = _bronzeColor;

						reward = 25 + ((int)healthbonus * 5);
						bmedal.SetActive(true);
					}
					else if(stars==2)
                    {
						_BreakdownMessage.text = LanguageManager._currLanguage.ObtainedAnother + "\n" + LanguageManager._currLanguage.ObtainedSilver3;
						_BreakdownMessage.color = _silverColor;
						reward = 50 + ((int)healthbonus * 5);
						smedal.SetActive(true);
					}
					else if(stars==3)
                    {
						_BreakdownMessage.text = LanguageManager._currLanguage.ObtainedAnother + "\n" + LanguageManager._currLanguage.ObtainedGold3;
						_BreakdownMessage.color = _goldColor;
						reward = 100 + ((int)healthbonus * 5);
						gmedal.SetActive(true);
					}
				}
				// A reward of 0, which only a stars value outside 1 to 3 leaves, blanks the
				// currency text and hides the coin image.
				if(reward!=0)
                {
					_currency.text = "\n\n\n" + reward;
					
                }
                else
                {
					_currency.text = string.Empty;
					_coinImage.SetActive(false);
				}
				_TotalMessage.text = LanguageManager._currLanguage.TotalPoints + finalscore.ToString("N0");
			}			
			else if(gametype==2)
            {
				// The finale always shows 200 in the currency row and writes no total or highscore
				// line.
				_GameOverMessage.text = LanguageManager._currLanguage.congrats+"\n"+LanguageManager._currLanguage.FinaleComplete;
				_BreakdownMessage.text = LanguageManager._currLanguage.congrats + "\n" + LanguageManager._currLanguage.AdventureComplete;
				_currency.text = "\n\n\n" + 200;
			}
			else //survival
            {
				// Every gametype other than 0, 1 and 2 takes this branch, where timebonus is again
				// the number of waves.
				_GameOverMessage.text = LanguageManager._currLanguage.congrats+"\n"+LanguageManager._currLanguage.SurvivalComplete;
				_GameOverMessage.color = Color.green;
				_BreakdownMessage.text = LanguageManager._currLanguage.AllWavesSurvived + timebonus + LanguageManager._currLanguage.Waves;
				_BreakdownMessage.color = Color.green;
				_TotalMessage.text = LanguageManager._currLanguage.TotalPoints + finalscore.ToString("N0");
				_TotalMessage.color = Color.green;
				if (higherscore)
				{
					_HighscoreMessage.text = LanguageManager._currLanguage.NewHighscore;
				}
				if (healthbonus == 1)
				{
					_WaveMessage.text = LanguageManager._currLanguage.NewWaveRecord;
				}
				_currency.text = "\n\n\n" + stars;
				if (stars <= 0)
				{
					_coinImage.SetActive(false);
				}
			}

		}
	}


	/// <summary>
	/// Shows 5, 4, 3, 2, 1 and then the Go text, holding each for the given wait, then hides the
	/// text: six waits in all, all on the same WaitForSeconds instance. The text is reactivated
	/// before each step, so a hide between steps lasts only until the next one.
	/// </summary>
	public IEnumerator EndCountdown(WaitForSeconds Countdown)
	{

		_ArcadeEndText.gameObject.SetActive(true);
		_ArcadeEndText.text = "5";
		yield return Countdown;
		_ArcadeEndText.gameObject.SetActive(true);
		_ArcadeEndText.text = "4";
		yield return Countdown;
		_ArcadeEndText.gameObject.SetActive(true);
		_ArcadeEndText.text = "3";
		yield return Countdown;
		_ArcadeEndText.gameObject.SetActive(true);
		_ArcadeEndText.text = "2";
		yield return Countdown;
		_ArcadeEndText.gameObject.SetActive(true);
		_ArcadeEndText.text = "1";
		yield return Countdown;
		_ArcadeEndText.gameObject.SetActive(true);
		_ArcadeEndText.text = LanguageManager._currLanguage.Go;
		yield return Countdown;
		_ArcadeEndText.gameObject.SetActive(false);

	}


	/// <summary>
	/// For wave 4, the text reads the Wave word, "4! " and a newline, then the Health word. It
	/// hides 3.5 seconds later, and a second call within that time is hidden by the first call's
	/// coroutine.
	/// </summary>
	public void PlayWaveInfo(int wave)
	{

		StringBuilder s = new StringBuilder(LanguageManager._currLanguage.Wave);
		s.Append(wave).Append("! \n").Append(LanguageManager._currLanguage.Health);

		_waveInfo.text =s.ToString();
		_waveInfo.gameObject.SetActive(true);

		StartCoroutine(DisableWaveInfo(new WaitForSeconds(3.5f)));
	}

	private IEnumerator DisableWaveInfo(WaitForSeconds Countdown)
	{
		yield return Countdown;
		_waveInfo.gameObject.SetActive(false);

	}

	/// <summary>
	/// Clears the pre-start texts, the medal targets included; EnableHUDElements restores the
	/// tap-to-start and highscore labels, and UpdateTargetScores refills the targets.
	/// </summary>
	public void HideSpawnMessage()
	{
		_spawnMessage.text = string.Empty;
		_Highscore.text = string.Empty;
		_HighscoreText.text = string.Empty;
		_BronzeScore.text = string.Empty;
		_SilverScore.text = string.Empty;
		_GoldScore.text = string.Empty;
	}

	/// <summary>
	/// Wave 3 shows "x3".
	/// </summary>
	public void UpdateWaveMultipler(int waveindex)
	{
		_waveMultiplier.text = "x" + waveindex;
	}

	/// <summary>
	/// Each line is the localized medal name followed directly by its target score, with no
	/// separator or number formatting.
	/// </summary>
	public void UpdateTargetScores(int b, int s, int g)
	{
		_BronzeScore.text = LanguageManager._currLanguage.Bronze+b;
		_SilverScore.text = LanguageManager._currLanguage.Silver +s;
		_GoldScore.text = LanguageManager._currLanguage.Gold +g;
	}

	public void UpdateHighscore(int value)
	{
		_HighscoreText.text = value.ToString();
	}

	/// <summary>
	/// The Slider clamps the value to its own minimum and maximum.
	/// </summary>
	public void UpdateBossHealth(int value)
	{
		_BossHealthSlider.value = value;
	}

	/// <summary>
	/// Hides the segment last shown and shows the last entry; setting the index to 8 keeps the two
	/// in step only when the array has nine entries.
	/// </summary>
	public void ResetHealthHUD()
	{
		_healthSegments[_currentHealthIndex].gameObject.SetActive(false);
		_healthSegments[_healthSegments.Length - 1].gameObject.SetActive(true);
		_currentHealthIndex = 8;
	}

	/// <summary>
	/// Hides the previous segment and shows the one at index health, so exactly one stays visible.
	/// Negative health is ignored, and any other value must be an index within the array.
	/// </summary>
	public void UpdateHealthHUD(int health)
	{
		if(health >= 0 )
		{
			_healthSegments[_currentHealthIndex].gameObject.SetActive(false);
			_healthSegments[health].gameObject.SetActive(true);
			_currentHealthIndex = health;

			// At health 1 the health circle animation starts, and any other value stops it; the
			// isPlaying checks keep repeated calls from restarting or re-stopping it.
			if(health==1)
			{
				//last chance, slider flashes

				if(!_healthSliderAnim.isPlaying)
				{
					_healthSliderAnim.Play();
				}

			}
			else
			{
				//turn off
				if(_healthSliderAnim.isPlaying)
				{
					_healthSliderAnim.Stop();
				}

			}
		}

	}

	/// <summary>
	/// The value is shown ten times larger and rounded by N0, so 12.34 shows as "123"; the score
	/// bar animation replays on every update.
	/// </summary>
	public void UpdateScoreHUD(float value)
	{
		_scoreBar.Play();

		_scoreText.text = (value*10).ToString("N0");
	}

	/// <summary>
	/// Rounds the remaining time with N0, so 9.6 shows as "10". With less than a quarter of the
	/// time left (timenorm 0.2, for instance) the clock animation plays; at 0.3 it stops.
	/// </summary>
	public void UpdateTimerHUD(float timeleft, float timenorm)
	{
		_timeText.text = timeleft.ToString("N0");

		if(timenorm<0.25f)
		{
			if(!_clockAnim.isPlaying)
			{
				_clockAnim.Play();
			}			
		}
		else
		{
			if (_clockAnim.isPlaying)
			{
				_clockAnim.Stop();
			}

		}

	}

	/// <summary>
	/// Clamps the count to 0..5 and sizes the bar at 55 units per gate, so 7 becomes 5 and 275
	/// wide. It then hides all children and shows the first numGates images from the array filled
	/// in Awake.
	/// </summary>
	public void UpdateGatesHUD(int numGates)
	{
		numGates = Mathf.Clamp(numGates, 0, 5);

		RectTransform gateTransform = _gates.GetComponent<RectTransform>();
		gateTransform.sizeDelta = new Vector2(55 * numGates, gateTransform.sizeDelta.y);
		foreach (Transform child in _gates.transform)
		{
			child.gameObject.SetActive(false);
		}

		for (int i = 0; i < numGates; i++)
		{
			_gatesimages[i].SetActive(true);
		}

	}

	/// <summary>
	/// RoomComplete, TrialComplete and BattleComplete all show the same banner for one second.
	/// </summary>
	public void RoomComplete()
	{

		_roomComplete.SetActive(true);
		StartCoroutine(TurnOff(new WaitForSeconds(1), _roomComplete));
	}

	/// <summary>
	/// Shows the down pointer for two seconds; a repeat call within that time is hidden by the
	/// earlier coroutine.
	/// </summary>
	public void DownPointer()
    {		
		_downPointer.SetActive(true);
		StartCoroutine(TurnOff(new WaitForSeconds(2), _downPointer));		
	}
	public void TrialComplete()
	{

		_roomComplete.SetActive(true);
		StartCoroutine(TurnOff(new WaitForSeconds(1), _roomComplete));		
	}
	public void BattleComplete()
	{

		_roomComplete.SetActive(true);
		StartCoroutine(TurnOff(new WaitForSeconds(1), _roomComplete));

	}

	/// <summary>
	/// Freezes the game under the tutorial mask; ResetTimeScale restores normal time.
	/// </summary>
	public void DisplayTutorialMask()
    {
		_tutorialMask.SetActive(true);
		Time.timeScale = 0;		
	}

	public void ResetTimeScale()
    {
		Time.timeScale = 1;
    }

	/// <summary>
	/// Shared delayed hide; its wait uses scaled time, so it stalls while timeScale is 0.
	/// </summary>
	private IEnumerator TurnOff(WaitForSeconds offtime, GameObject hudobj)
	{
		yield return offtime;
		hudobj.SetActive(false);
	}

	/// <summary>
	/// Hides only the hold button; the steering buttons keep their state.
	/// </summary>
	public void DisableSwiper()
	{
		_MiddleButton.SetActive(false);
	}

	public void EnableSwiper()
	{
		_MiddleButton.SetActive(true);
	}

	public void EnableSteering()
	{
		_LeftButton.enabled = true;
		_RightButton.enabled = true;
	}

	/// <summary>
	/// Turns the hold button off by deactivating its object, and the steering buttons by disabling
	/// their Button components. With the default stuntime of 0 they stay off until EnableControls
	/// is called; a positive value schedules a conditional re-enable after that many scaled
	/// seconds.
	/// </summary>
	public void DisableControls(float stuntime=0)
	{
		_MiddleButton.SetActive(false);
		_LeftButton.enabled = false;
		_RightButton.enabled = false;

		if(stuntime>0)
		{
			StartCoroutine(EnableControls(new WaitForSeconds(stuntime)));
		}

	}

	private IEnumerator EnableControls(WaitForSeconds stuntime)
	{
		yield return stuntime;
		// Controls come back only to a star in flight: not to one on its launcher (a new level's),
		// in its launch sequence or dead, nor to none (the menu's).
		StarController star = GameManager._instance.getPlayerController;
		if(star != null && (star.GetSetState == StarController.EStarState.Launched || star.GetSetState == StarController.EStarState.Charging))
		{
			EnableControls();
		}	
	}
	public void EnableControls()
	{
		_MiddleButton.SetActive(true);
		_LeftButton.enabled = true;
		_RightButton.enabled = true;
	}

	/// <summary>
	/// Only opens the menu, 0.75 scaled seconds later; its texts come from UpdateGameOverHUD.
	/// </summary>
	public void DisplayGameOver()
	{
		StartCoroutine(GameOverPopup(new WaitForSeconds(0.75f)));

	}

	private IEnumerator GameOverPopup(WaitForSeconds wfs)
	{
		yield return wfs;
		_GameOverMenu.SetActive(true);
	}


	#region leaderboard

	/// <summary>
	/// Opens the Play Games leaderboard for the current level: world mode indexes worldLBs by
	/// worldindex, trials index trialLBs by trialindex, Survival has its own id, and every other
	/// mode, Moon and Tutorial included, uses the finale id. Nothing happens when the helper is
	/// missing or the user is not signed in.
	/// </summary>
	public void ShowLeaderboard()
	{
		if(GPGHelper._instance != null && GP.Instance.localUser.authenticated)
		{
			string lb_code = string.Empty;
			if(GameManager._instance._eCurrentGameMode==GameManager.EGameMode.Star)
			{
				 lb_code = SSSResources.worldLBs[GameManager._instance.worldindex];
			}
			else if(GameManager._instance._eCurrentGameMode == GameManager.EGameMode.Trial)
			{
				lb_code = SSSResources.trialLBs[GameManager._instance.trialindex];
			}
			else if(GameManager._instance._eCurrentGameMode == GameManager.EGameMode.Survival)
			{
				lb_code = "YOUR_SURVIVAL_LEADERBOARD_ID";
			}
			else
			{
				lb_code = "YOUR_FINALE_LEADERBOARD_ID";
			}

			GP.Instance.ShowLeaderboardUI(lb_code, (UIStatus uis) =>
			{
				if (uis != UIStatus.Valid)
				{

				}
			});

		}
        else
        {
        }

	}
	#endregion
}
