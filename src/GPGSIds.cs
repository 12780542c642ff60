/// <summary>
/// Ids of the Play Games resources used by the game.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// The id for the leaderboard_top_scores leaderboard.
    /// </summary>
    public const string leaderboard_top_scores = "LEADERBOARD_ID_PLACEHOLDER";
}
