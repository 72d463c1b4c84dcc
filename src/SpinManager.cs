using UnityEngine;

/// <summary>
/// Persistent singleton counting the free spins the player has earned.
/// </summary>
public class SpinManager : MonoBehaviour
{
    public static SpinManager _instance;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A watched ad earns one free spin (prize "1"); the ad has already counted it in the saved
    /// _starData[19], the number of spins reported.
    /// </summary>
    public void ADSpin()
    {
        SeldeVik.BratazoHelper.Spin("1", GameManager._playerProfile.GetSetPlayerData._starData[19].ToString());
    }
}
