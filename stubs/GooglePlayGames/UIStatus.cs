// Stand-in for the Google Play Games plugin's UIStatus, not the vendor's code:
// Valid is positive, failures are negative.
namespace GooglePlayGames.BasicApi
{
    public enum UIStatus
    {
        Valid = 1,
        NotAuthorized = -1
    }
}
