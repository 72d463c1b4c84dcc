using UnityEngine;

/// <summary>
/// Holds the tutorial scene's gates and starts the tutorial's first step once the player has
/// launched.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager _instance;
    public GateScript[] _gates;

    // The tutorial's mode component on the GameManager. It is read directly rather than through
    // _activeGameMode, which becomes null when the tutorial exits to the menu.
    private GameModeTutorial _tutorialMode;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        _tutorialMode = GameManager._instance.GetComponent<GameModeTutorial>();
    }

    void Update()
    {
        if (_tutorialMode._eTutorialState == GameModeBase.ETUTORIALSTATE.Begin && _tutorialMode._bIsSpawned)
        {
            _tutorialMode._eTutorialState = GameModeBase.ETUTORIALSTATE.Shoot;
        }
    }

    public void RemoveGate(int i)
    {
        _gates[i].RemoveGate();
    }
}
