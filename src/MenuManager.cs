/*
 * Keeps one Menu open at a time. On Start, it picks which menu to open from the GameManager state
 * left by the last session. The extra-menu flag is checked first, then the previous game mode,
 * then the trial index range.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
    /// <summary>
    /// Also the menu reopened after Adventure or Tutorial, so whatever it holds from the inspector
    /// or SetExtraMenu is shown then.
    /// </summary>
    public Menu CurrentMenu;

    public Menu StarMenu;

    public Menu TrialMenu1;
    public Menu TrialMenu2;
    public Menu TrialMenu3;
    public Menu TrialMenu4;
    public Menu SurvivalMenu;

    public Menu ExtraMenu;

    public void SetExtraMenu()
    {
        CurrentMenu = ExtraMenu;
    }

    public void Start()
    {
        if (GameManager._instance._extraMenu)
        {
            ShowMenu(ExtraMenu);
            // The flag is cleared so the extra menu opens only on this one return.
            GameManager._instance._extraMenu = false;
        }
        else if (GameManager._instance._ePreviousGameMode == GameManager.EGameMode.Adventure)
        {
            ShowMenu(CurrentMenu);
        }
        else if (GameManager._instance._ePreviousGameMode == GameManager.EGameMode.Star)
        {
            ShowMenu(StarMenu);
        }
        else if (GameManager._instance._ePreviousGameMode == GameManager.EGameMode.Moon)
        {
            ShowMenu(StarMenu);
        }
        else if (GameManager._instance._ePreviousGameMode == GameManager.EGameMode.Survival)
        {
            ShowMenu(SurvivalMenu);
        }
       else if (GameManager._instance._ePreviousGameMode == GameManager.EGameMode.Tutorial)
        {
            ShowMenu(CurrentMenu);
        }
        else if (GameManager._instance.trialindex <= 8)
        {
            ShowMenu(TrialMenu1);
        }
        else if (GameManager._instance.trialindex <= 17)
        {
            ShowMenu(TrialMenu2);
        }
        else if (GameManager._instance.trialindex <= 26)
        {
            ShowMenu(TrialMenu3);
        }
        else
        {
            ShowMenu(TrialMenu4);
        }
    }

    public void ShowMenu(Menu menu)
    {
        // When menu is already current, IsOpen is set false and then true, so it ends open.
        if (CurrentMenu != null)
            CurrentMenu.IsOpen = false;

        CurrentMenu = menu;
        CurrentMenu.IsOpen = true;
    }
}
