/// <summary>
/// The player's totals, unlock flags and bests, saved with the profile. The int flags are 1 when
/// set. The bests are each world's highest total, and survival's highest total and furthest wave.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public int worldscompleted;
    public int survivalunlocked;
    public int tutorialcomplete;
    public float timeplayed;
    public int currency;
    public int numpickups;
    public int enemieskilled;
    public int[] _starData = new int[20];
    public int[] worldhighscores = new int[3];
    public int survivalhighscore;
    public int survivalwaves;
}
