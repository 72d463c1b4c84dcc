using System.Linq;

/// <summary>
/// Leaderboard ids: one per world and one per trial. Placeholders until the real ids are set.
/// </summary>
public static class SSSResources
{
    public static string[] worldLBs = { "YOUR_WORLD1_LEADERBOARD_ID", "YOUR_WORLD2_LEADERBOARD_ID", "YOUR_WORLD3_LEADERBOARD_ID" };
    public static string[] trialLBs = Enumerable.Range(1, 36).Select(i => "YOUR_TRIAL" + i + "_LEADERBOARD_ID").ToArray();
}
