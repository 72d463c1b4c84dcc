namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>Meta-data about a player; used with multiplayer.</summary>
    /// <remarks>
    /// Unlike <c>GooglePlayGames.BasicApi.PlayGamesLocalUser</c>,
    /// this class is meant to identify a player in the context of a given
    /// multiplayer match.
    /// </remarks>
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Internal, so only the plugin's own assembly creates players; name, id and avatar URL go
        /// to the base profile.
        /// </summary>
        internal Player(string displayName, string playerId, string avatarUrl)
            : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
