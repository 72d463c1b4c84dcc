using UnityEngine;

/// <summary>
/// Persistent singleton counting the free spins the player has earned.
/// </summary>
public class SpinManager : MonoBehaviour
{
    public static SpinManager _instance;

    private int _numberOfFreeSpins = 0;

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
    /// A watched ad earns one free spin (prize "1").
    /// </summary>
    public void ADSpin()
    {
        _numberOfFreeSpins++;
        SeldeVik.BratazoHelper.Spin("1", _numberOfFreeSpins.ToString());
    }
}
