using UnityEngine;

/// <summary>
/// Analytics: each tracked event is logged, and the running totals are kept in PlayerPrefs.
/// </summary>
public class MixPanelHelper
{
    public static bool IgnorePauseResumeTracking_EarningPowerup = false;

    static void Track(string eventName)
    {
        Debug.Log("Track " + eventName);
    }

    public static void TrackGameComplete()
    {
        Track("Game Complete " + MainMenu.SelectedMode + " " + GameStat.Scores);
    }

    public static void TrackMenuClicked()
    {
        Track("Menu Clicked");
    }

    public static void TrackStartedSharing()
    {
        Track("Started Sharing");
    }

    public static void TrackSharedCompleted(string platform)
    {
        Track("Shared Completed " + platform);
    }

    public static void TrackTutorialTurnStarted()
    {
        if (MatchCitySettings.IsTutorial)
        {
            Track("Tutorial Turn " + GameStat.Turns);
        }
    }

    public static void TrackTutorialCompleted()
    {
        Track("Tutorial Completed " + MainMenu.SelectedMode);
    }

    public static void TrackLevelUp()
    {
        Track("Level Up " + GameStat.Levels);
    }

    public static void TrackVisitStore()
    {
        Track("Visit Store");
    }

    /// <summary>
    /// Adds the amount to the saved total and returns it; 0 only reads it.
    /// </summary>
    static int AddToTotal(string key, int amount)
    {
        int total = PlayerPrefs.GetInt(key, 0) + amount;
        PlayerPrefs.SetInt(key, total);
        return total;
    }

    public static int GetTotalTurns(int amount)
    {
        return AddToTotal("MixPanel_TotalTurns", amount);
    }

    public static int GetTotalCoinsEarned(int amount)
    {
        return AddToTotal("MixPanel_TotalCoinsEarned", amount);
    }

    // Spending arrives as a negative amount, and the total counts it as spent.
    public static int GetTotalCoinsSpent(int amount)
    {
        return AddToTotal("MixPanel_TotalCoinsSpent", -amount);
    }
}
