/*
 * Leaderboard starting-position choices, with explicit values starting at one.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,
    }
}   // namespace GooglePlayGames.BasicApi
