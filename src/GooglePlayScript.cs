using UnityEngine;

/// <summary>
/// The leaderboard calls of the score screen.
/// </summary>
public static class GooglePlayScript
{
    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, success => { });
    }

    public static void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }
}
