using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A utility class with handy helper functions that pertain to common types.
    /// </summary>
    public class CommonTypesUtil
    {
        /// <summary>
        /// Returns whether or not the status is successful.
        /// </summary>
        /// <param name="status">Status.</param>
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            // Only positive status values count as success; zero and negatives are failures.
            return (int) status > 0;
        }
    }
}
