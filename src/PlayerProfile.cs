using System.IO;
using UnityEngine;

/// <summary>
/// The saved progress: the player's totals and the 36 trial records. It is written as JSON to
/// profile.json in Application.persistentDataPath; a new profile takes its trials from
/// Resources/Trials.json.
/// </summary>
[System.Serializable]
public class PlayerProfile
{
    public PlayerData _playerData;
    public TrialData[] _trials;

    // The best score of the trial last submitted, as it was before that submit.
    private int _previousHighscore;

    private static string SavePath { get { return Path.Combine(Application.persistentDataPath, "profile.json"); } }

    public PlayerData GetSetPlayerData { get { return _playerData; } }

    public static PlayerProfile Load()
    {
        if (File.Exists(SavePath))
        {
            return JsonUtility.FromJson<PlayerProfile>(File.ReadAllText(SavePath));
        }

        // A new profile: every trial locked but the first.
        PlayerProfile profile = JsonUtility.FromJson<PlayerProfile>(Resources.Load<TextAsset>("Trials").text);
        profile._playerData = new PlayerData();
        for (int i = 0; i < profile._trials.Length; i++)
        {
            profile._trials[i]._id = i;
        }
        profile._trials[0]._isLocked = 0;
        return profile;
    }

    public void LocalSave()
    {
        File.WriteAllText(SavePath, JsonUtility.ToJson(this));
    }

    public TrialData GetTrial(int i) { return _trials[i]; }

    /// <summary>
    /// Stars a score earns on a trial: 3 at or past gold, 2 silver, 1 bronze, else 0.
    /// </summary>
    public int GetStarsThisTry(int id, int score)
    {
        TrialData trial = _trials[id];
        if (score >= trial._score3) return 3;
        if (score >= trial._score2) return 2;
        if (score >= trial._score1) return 1;
        return 0;
    }

    /// <summary>
    /// Keeps the best score and the most stars; a medal unlocks the next trial.
    /// </summary>
    public void SubmitTrialData(int score, int id)
    {
        TrialData trial = _trials[id];
        _previousHighscore = trial._highestscore;
        if (score > trial._highestscore) trial._highestscore = score;

        int stars = GetStarsThisTry(id, score);
        if (stars > trial._numStars) trial._numStars = stars;
        if (stars >= 1 && id + 1 < _trials.Length) _trials[id + 1]._isLocked = 0;
    }

    /// <summary>
    /// True when the score beats the trial's best as it was before the last SubmitTrialData.
    /// </summary>
    public bool IsHigherScore(int id, int score)
    {
        return score > _previousHighscore;
    }

    public bool AreTrialsGold()
    {
        foreach (TrialData trial in _trials)
        {
            if (trial._numStars < 3) return false;
        }
        return true;
    }
}
