// Stand-in for the Google Play Games plugin's PlayGamesUserProfile, not the vendor's code.
namespace GooglePlayGames
{
    public class PlayGamesUserProfile
    {
        protected PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
        }
    }
}
