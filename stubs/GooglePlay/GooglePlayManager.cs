// Stand-in for the Android Native plugin's GooglePlayManager (Google Play Games not available here).
using System;
using System.Collections.Generic;

/// <summary>Keeps scores and achievements in memory.</summary>
public class GooglePlayManager
{
    public readonly List<KeyValuePair<string, long>> Submissions = new List<KeyValuePair<string, long>>();
    public readonly List<string> Achievements = new List<string>();

    public void ShowLeaderBoardsUI()
    {
        Console.WriteLine("Google Play: leaderboards shown");
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        Submissions.Add(new KeyValuePair<string, long>(leaderboardId, score));
    }

    public void UnlockAchievementById(string id)
    {
        if (!Achievements.Contains(id)) Achievements.Add(id);
    }
}
