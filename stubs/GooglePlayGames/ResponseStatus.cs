// Stand-in for the Google Play Games plugin's ResponseStatus, not the vendor's code:
// successes are positive, failures zero or negative.
namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
        Success = 1,
        InternalError = -1,
        NotAuthorized = -2
    }
}
