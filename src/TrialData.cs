/// <summary>
/// One trial's record in the player profile: its limits and targets from Resources/Trials.json,
/// and the player's best result. _score1, _score2 and _score3 are the bronze, silver and gold
/// targets; _isLocked is 1 while the trial cannot be played.
/// </summary>
[System.Serializable]
public class TrialData
{
    public int _id;
    public float _maxtime;
    public int _highestscore;
    public int _score1;
    public int _score2;
    public int _score3;
    public int _numStars;
    public int _isLocked = 1;
}
