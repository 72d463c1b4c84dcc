/*
 * Singleton that starts Unity Ads and shows interstitial and rewarded videos. Each show sends a
 * videoStarted event and each result a videoFinished event through BratazoHelper.SendBratazoEvent.
 * Death and play counters decide when the game should show an ad. Their limits are drawn at
 * random, and reading the properties both tests and updates the counters. A rewarded currency ad
 * is gated by _AdTime, which CanWatchAD pushes 300 seconds ahead after each attempt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using SeldeVik;

public class ADManager : MonoBehaviour
{


    /// <summary>
    /// Set by the first Awake. Any later instance destroys its own GameObject and returns before
    /// touching the timers.
    /// </summary>
    public static ADManager _instance;

    /// <summary>
    /// Time.time value after which IsADWatchable turns true. It is first set 300 seconds after
    /// Awake.
    /// </summary>
    float _AdTime;
    float _AdCooldown;
    int _WatchAdReward;
    bool _IsWatchable;

    /// <summary>
    /// Raised only by the bDeathsExceeded setter. It is zeroed when either limit is reached, when
    /// an interstitial starts, and when a rewarded ad finishes.
    /// </summary>
    [SerializeField]
    private int _deaths;
    [SerializeField]
    private int _deathsMax;
    [SerializeField]
    private int _plays;
    [SerializeField]
    private int _playsMax;

    [SerializeField]
    private string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    private string iosGameId = "YOUR_IOS_GAME_ID";
    [SerializeField]
    private bool testMode = true;



    /// <summary>
    /// Each read changes state. Below the limit, a read counts one play and returns false. At the
    /// limit, it zeroes plays and deaths, draws a new limit of 2 or 3, and returns true. Starting
    /// at plays 0 with a limit of 2, reads return false, false, then true.
    /// </summary>
    public bool bPlaysExceeded
    {
        get {
            if (_plays >= _playsMax)
            {
                _plays = 0;
                _playsMax = Random.Range(2, 4);
                _deaths = 0;
                return true;
            }
            else
            {
                _plays++;
                return false;
            }
        }
    }
    /// <summary>
    /// The getter resets both counters and draws a new limit of 4 or 5 once deaths reach the limit.
    /// The setter ignores the assigned value, so any assignment counts one death.
    /// </summary>
    public bool bDeathsExceeded
    {
        get {
            if (_deaths >= _deathsMax)
            {
                _deaths = 0;
                _deathsMax = Random.Range(4, 6);
                _plays = 0;
                return true;
            }
            else
            {
                return false;
            }
        }
        set { _deaths++; }
    }

    private void Awake()
    {
        if (_instance == null)
            _instance = this;
        else if (_instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        _AdCooldown = 300.0f;
        _AdTime = Time.time + _AdCooldown;
        _WatchAdReward = 1;

        // The limits are drawn here, so values set in the inspector are replaced at startup.
        _deathsMax = Random.Range(4, 6);
        _playsMax = Random.Range(2, 4);
    }

    public bool bCanWatch
    {
        // Both times are truncated to int before subtracting, so this can turn true up to a second
        // after IsADWatchable. For example, with _AdTime 300.5 it is still false at 300.7 and
        // becomes true at 301.0.
        get { return ((int)_AdTime - (int)Time.time) < 0; }
    }

    // Start is called before the first frame update
    void Start()
    {
        string gameId = null;

        gameId = androidGameId;


        // Initialization happens once, only where Unity Ads reports support, and always with the
        // Android id and the testMode flag.
        if (Advertisement.isSupported)
        {
            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize(gameId, testMode);
            }
        }
    }

    public bool IsADWatchable()
    {
        if (Time.time > _AdTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Nothing happens before the cooldown is over. The cooldown restarts even when no ad was
    /// ready and nothing was shown.
    /// </summary>
    public void CanWatchAD()
    {
        if (!IsADWatchable()) { return; }
        ShowRewardedAdCurrency();
        // The cooldown counts from the moment of the call, not from when the ad ends.
        _AdTime = Time.time + _AdCooldown;
    }

    public int GetTimeTillAD()
    {
        // Whole seconds left, using the same truncation as bCanWatch. It goes to zero or below
        // once the cooldown is over.
        return (int)_AdTime - (int)Time.time;
    }

    public void ShowDefaultAd()
    {
        if (!Advertisement.IsReady())
        {
            Debug.Log("Ads Failed");
            return;
        }
        // Deaths are cleared only when an ad is ready, before it plays. When no ad is ready,
        // nothing is reset and no event is sent.
        _deaths = 0;

        var eventData = new Dictionary<string, object>
        {
            {"kind", "videoStarted"},
            {"reason", "Interstitial"}
        };
        BratazoHelper.SendBratazoEvent(eventData);

        var options = new ShowOptions { resultCallback = HandleShowResultDefault };
        Advertisement.Show("video", options);
    }

    private void HandleShowResultDefault(ShowResult result)
    {
        // Stays empty in the event if the result matches none of the three cases.
        string endmessage = string.Empty;
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                endmessage = "Finished";
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                endmessage = "Skipped";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                endmessage = "Failed";
                break;
        }

        var eventData = new Dictionary<string, object>
        {
            {"kind", "videoFinished"},
            {"status", endmessage},
            {"reason", "Interstitial"}
        };
        BratazoHelper.SendBratazoEvent(eventData);
    }

    public void ShowRewardedAdCurrency()
    { 
        // Readiness is checked for the "rewardedVideo" placement, the same one that is shown
        // below.
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log(string.Format("Ads not ready for zone '{0}'", "rewardedVideo"));
            return;
        }

        var eventData = new Dictionary<string, object>
        {
            {"kind", "videoStarted"},
            {"reason", "Rewarded_Currency_MainMenu"}
        };
        BratazoHelper.SendBratazoEvent(eventData);

        var options = new ShowOptions { resultCallback = HandleShowResultCurrency };
        Advertisement.Show("rewardedVideo", options);
    }
    public void ShowRewardedAdHealth()
    {
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log(string.Format("Ads not ready for zone '{0}'", "rewardedVideo"));
            return;
        }

        var eventData = new Dictionary<string, object>
        {
            {"kind", "videoStarted"},
            {"reason", "Rewarded_MaxHealth_SurvivalMode"}
        };
        BratazoHelper.SendBratazoEvent(eventData);

        var options = new ShowOptions { resultCallback = HandleShowResultHealth };
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResultCurrency(ShowResult result)
    {


        string endmessage = string.Empty;
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Only a Finished result rewards. It adds one to element 19 of _starData, saves
                // the profile, triggers an ADSpin, and clears both counters. Skipped or failed ads
                // only report their status.
                GameManager._playerProfile.GetSetPlayerData._starData[19]++;GameManager._playerProfile.LocalSave();
                SpinManager._instance.ADSpin();
                _deaths = 0;
                _plays = 0;
                endmessage = "Finished";
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                endmessage = "Skipped";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                endmessage = "Failed";
                break;
        }

        var eventData = new Dictionary<string, object>
        {
            {"kind", "videoFinished"},
            {"status", endmessage},
            {"reason", "Rewarded_Currency_MainMenu"}
        };
        BratazoHelper.SendBratazoEvent(eventData);
    }
    private void HandleShowResultHealth(ShowResult result)
    {


        string endmessage = string.Empty;
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Only deaths are cleared here, and the play count is left unchanged.
                GameManager._instance._activeGameMode.ResetHealth();
                _deaths = 0;
                
                endmessage = "Finished";
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                endmessage = "Skipped";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                endmessage = "Failed";
                break;
        }

        var eventData = new Dictionary<string, object>
        {
            {"kind", "videoFinished"},
            {"status", endmessage},
            {"reason", "Rewarded_MaxHealth_SurvivalMode"}
        };
        BratazoHelper.SendBratazoEvent(eventData);
    }
}
