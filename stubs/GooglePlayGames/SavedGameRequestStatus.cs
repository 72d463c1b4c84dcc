// Stand-in for the Google Play Games plugin's SavedGame namespace, not the vendor's code:
// one small type so that `using GooglePlayGames.BasicApi.SavedGame` compiles.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1
    }
}
