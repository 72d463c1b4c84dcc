using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton that starts the game: Awake loads the player profile, Start opens the menu,
/// and every scene load starts the active game mode or, with none, returns the HUD to the menu.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Adventure (0) has no game of its own: it is what a new GameManager holds and what the return
    /// to the menu sets, so the menu shows its main page.
    /// </summary>
    public enum EGameMode { Adventure, Star, Moon, Survival, Trial, Tutorial };

    public static GameManager _instance;
    public static PlayerProfile _playerProfile;

    public EGameMode _eCurrentGameMode = EGameMode.Adventure;
    public EGameMode _ePreviousGameMode = EGameMode.Adventure;
    public GameModeBase _activeGameMode = null;

    public int trialindex = 0;
    public int worldindex = 0;
    public bool _extraMenu = false;

    /// <summary>
    /// Number of gate icons on the HUD.
    /// </summary>
    public int MaxNumberOfGates = 5;
    public int NumberOfRooms = 5;

    /// <summary>
    /// The loaded scene's object tagged "Player".
    /// </summary>
    public GameObject getPlayer { get { return GameObject.FindWithTag("Player"); } }

    public StarController getPlayerController
    {
        get
        {
            GameObject player = getPlayer;
            return player != null ? player.GetComponent<StarController>() : null;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        _playerProfile = PlayerProfile.Load();
    }

    void Start()
    {
        SceneManager.LoadScene(2);
    }

    void Update()
    {
        _playerProfile.GetSetPlayerData.timeplayed += Time.deltaTime;
    }

    /// <summary>
    /// Makes the mode's component on this object the active one, none for mode 0.
    /// </summary>
    public void SetGameMode(int mode)
    {
        _ePreviousGameMode = _eCurrentGameMode;
        _eCurrentGameMode = (EGameMode)mode;
        switch (_eCurrentGameMode)
        {
            case EGameMode.Adventure: _activeGameMode = null; break;
            case EGameMode.Trial: _activeGameMode = GetComponent<GameModeTrial>(); break;
            case EGameMode.Tutorial: _activeGameMode = GetComponent<GameModeTutorial>(); break;
            case EGameMode.Star: _activeGameMode = GetComponent<GameModeStar>(); break;
            case EGameMode.Moon: _activeGameMode = GetComponent<GameModeMoon>(); break;
            case EGameMode.Survival: _activeGameMode = GetComponent<GameModeSurvival>(); break;
        }
    }

    public void LoadLevel(int index)
    {
        if (ADManager._instance.bDeathsExceeded || ADManager._instance.bPlaysExceeded)
        {
            ADManager._instance.ShowDefaultAd();
        }
        SceneManager.LoadScene(index);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (_activeGameMode != null)
        {
            HUDController._instance.HUDContainer.gameObject.SetActive(true);
            HUDController._instance._currentHUDState = HUDController.HUDState.Game;
            SeldeVik.BratazoHelper.BlockBratazo();
            // Trial scenes are build indices 4 to 39, one per trial, so NextTrial plays the next trial.
            if (_eCurrentGameMode == EGameMode.Trial) { trialindex = scene.buildIndex - 4; }
            _activeGameMode.StartGame(this, HUDController._instance);
        }
        else if (scene.buildIndex != 0)
        {
            // The boot scene is no return to the menu: the menu scene it loads is.
            HUDController._instance.HUDContainer.gameObject.SetActive(false);
            HUDController._instance._currentHUDState = HUDController.HUDState.Menu;
            SeldeVik.BratazoHelper.UnblockBratazo();
            SeldeVik.BratazoHelper.MainMenuEvent();
        }
    }
}
