/*
 * On Start, sets up the level-select buttons from the player profile. It unlocks world buttons up
 * to one past the count of worlds completed, the challenges button, each of 36 trial buttons and
 * the survival button. It only ever enables buttons, so a button left locked keeps its inspector
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuLoader : MonoBehaviour
{
    /// <summary>
    /// These counts index _buttons and _worldbuttons directly, so those arrays need at least this
    /// many entries.
    /// </summary>
    private int _numTrials = 36;
    private int _numWorlds = 4;
    public Sprite TrialGold;
    public Sprite TrialSilver;
    public Sprite TrialBronze;
    public Sprite TrialAttempted;
    public Sprite TrialLocked;
    public GameObject[] _buttons;
    public GameObject[] _worldbuttons;
    public Button _challengesButton;
    public GameObject _survivalButton;

    private void Start()
    {
        LoadWorlds();
        LoadChallenges();
        LoadSurvival();
    }

    private void LoadChallenges()
    {
        // Challenges open once at least one world is completed.
        if (GameManager._playerProfile.GetSetPlayerData.worldscompleted > 0)
           _challengesButton.interactable = true;

        for (int i = 0; i < _numTrials; i++)
        {
            // A locked trial is disabled and its label blanked. Otherwise the label shows the
            // 1-based number, and 0 to 3 stars pick the attempted, bronze, silver or gold sprite.
            // Any other star count keeps the current sprite.
            if (GameManager._playerProfile.GetTrial(i)._isLocked == 1)
            {

                _buttons[i].GetComponent<Button>().interactable = false;
                _buttons[i].GetComponentInChildren<Text>().text = string.Empty;
            }
            else
            {
                _buttons[i].GetComponentInChildren<Text>().text = (i + 1).ToString();

                Image image = _buttons[i].GetComponent<Image>();
                    if (GameManager._playerProfile.GetTrial(i)._numStars == 0)
                        image.sprite = TrialAttempted;
                    else if (GameManager._playerProfile.GetTrial(i)._numStars == 1)
                        image.sprite = TrialBronze;
                    else if (GameManager._playerProfile.GetTrial(i)._numStars == 2)
                        image.sprite = TrialSilver;
                    else if (GameManager._playerProfile.GetTrial(i)._numStars == 3)
                        image.sprite = TrialGold;
            }
        }
    }

    private void LoadWorlds()
    {
        // The bound is inclusive, so two completed worlds enable buttons 0, 1 and 2, including the
        // next world. The break caps the loop at four buttons.
        for(int i =0; i<= GameManager._playerProfile.GetSetPlayerData.worldscompleted; i++)
        {
            if (i == _numWorlds)
                break;
            _worldbuttons[i].GetComponent<Button>().interactable = true;
            _worldbuttons[i].GetComponent<Animation>().enabled = true;
        }
    }

    private void LoadSurvival()
    {

        // Only the value 1 unlocks survival.
        if (GameManager._playerProfile.GetSetPlayerData.survivalunlocked == 1)
        {
            _survivalButton.GetComponent<Button>().interactable = true;
            _survivalButton.GetComponent<Animation>().enabled = true;
        }

    }
}
