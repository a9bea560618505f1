/*
 * Connects to Google Play Games and sends scores, leaderboard display and achievements through the
 * GooglePlayConnection and GooglePlayManager singletons. Init must run first: it clears
 * RequestScoreAfterConnect, subscribes the connection-result handler and starts a connection.
 * ShowScores sets that flag before connecting, so a successful connection result then opens the
 * leaderboard UI. The handler clears the flag after every result. Score reporting and achievement
 * unlocking do nothing while not connected.
 */
using UnityEngine;

public class CrossLeaderboard : MonoBehaviour 
{
	//------------------------------
	// static initialization
	//------------------------------

	public static bool LoggedOn = false;//Indicates whether a player is logged on Google Play Games

	public static bool RequestScoreAfterConnect;//Needs to update leaderboard after connect

	//------------------------------
	// API methods
	//------------------------------

	public static void Init() 
	{
		RequestScoreAfterConnect = false;

		// The handler is subscribed before Connect so the result of this connection attempt
		// reaches it; calling Init twice would subscribe it twice.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

		SA_Singleton<GooglePlayConnection>.Instance.Connect();
	}

	private static void ActionConnectionResultReceived(GooglePlayConnectionResult result)
	{
		if(result.IsSuccess) 
		{
			if(RequestScoreAfterConnect)
			{
				SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI ();
			}
		}

		// The flag is cleared on failure as well, so a later successful connection does not open
		// the leaderboard unless ShowScores asks again.
		RequestScoreAfterConnect = false;
	}

	private static void ActionPlayerConnected()
	{
		if(RequestScoreAfterConnect)
		{
			SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
		}

		RequestScoreAfterConnect = false;
	}

	//------------------------------
	// Leaderboard and Achievement API methods
	//------------------------------

	public static void ReportScore()
	{
		// The score comes from GameStat.Scores, not from a parameter, so it must be updated before
		// this call.
		long score = GameStat.Scores;

		if (SA_Singleton<GooglePlayConnection>.Instance.IsConnected == true) 
		{
			// Each mode submits to its own leaderboard; a mode not listed here submits nothing.
			if(GameLogic.currentGameMode == GameModes.NORMAL)
			{
				SA_Singleton<GooglePlayManager>.Instance.SubmitScore("YOUR_LEADERBOARD_ID_NORMAL", score);
			}

			if(GameLogic.currentGameMode == GameModes.ARCADE)
			{
				SA_Singleton<GooglePlayManager>.Instance.SubmitScore("YOUR_LEADERBOARD_ID_ARCADE", score);
			}

			if(GameLogic.currentGameMode == GameModes.ZEN)
			{
				SA_Singleton<GooglePlayManager>.Instance.SubmitScore("YOUR_LEADERBOARD_ID_ZEN", score);
			}

			if(GameLogic.currentGameMode == GameModes.BLITZ)
			{
				SA_Singleton<GooglePlayManager>.Instance.SubmitScore("YOUR_LEADERBOARD_ID_BLITZ", score);
			}
		}
	}

	public static void ShowScores()
	{
		RequestScoreAfterConnect = true;

		if (SA_Singleton<GooglePlayConnection>.Instance.IsConnected == false) 
		{
			SA_Singleton<GooglePlayConnection>.Instance.Connect();
		}
		else
		{
			SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
		}
	}

	public static void UnlockAchievement_Score(int score)
	{
		// When offline the unlock is dropped, not queued for later.
		if (SA_Singleton<GooglePlayConnection>.Instance.IsConnected == false) return;
		
		// Thresholds are checked one by one, so a score of 3500 unlocks the 1000, 2000 and 3000
		// achievements but not 5000.
		if(score >= 1000)
		{
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_SCORE_1000");
		}
		
		if(score >= 2000)
		{
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_SCORE_2000");
		}

		if(score >= 3000)
		{
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_SCORE_3000");
		}

		if(score >= 5000)
		{
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_SCORE_5000");
		}
	}

	public static void UnlockAchievemnt_Game()
	{
		if (SA_Singleton<GooglePlayConnection>.Instance.IsConnected == false) return;
		
		SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_GAME");
	}
}
