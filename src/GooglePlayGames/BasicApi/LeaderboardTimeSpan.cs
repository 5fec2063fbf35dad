/*
 * Leaderboard time span choices, with explicit values starting at one.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}    // namespace GooglePlayGames.BasicApi
