/// <summary>
/// The player's totals and unlock flags, saved with the profile. The int flags are 1 when set.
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
}
