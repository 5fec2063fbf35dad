/// <summary>
/// Static string constants for achievements named by win counts and for two leaderboards, each with
/// a trailing id suffix.
/// </summary>
public static class ZeroGameIds {
    public const string achievement_1000_wins = "YOUR_ACHIEVEMENT_1000_WINS_ID";
    public const string achievement_100_wins = "YOUR_ACHIEVEMENT_100_WINS_ID";
    public const string achievement_10_wins = "YOUR_ACHIEVEMENT_10_WINS_ID";
    public const string achievement_50_wins = "YOUR_ACHIEVEMENT_50_WINS_ID";
    public const string leaderboard_maximum_scores = "YOUR_LEADERBOARD_MAXIMUM_SCORES_ID";
    public const string leaderboard_maximum_wins = "YOUR_LEADERBOARD_MAXIMUM_WINS_ID";
    public const string achievement_500_wins = "YOUR_ACHIEVEMENT_500_WINS_ID";
}
