/*
 * A splash screen that starts the ad, random and leaderboard services, then chooses the first
 * scene once two seconds have passed.
 */
using UnityEngine;
using System;

public class SplashScene : MonoBehaviour
{
    public static bool IsPushedChallenge = false;
    
	private float splashTime = 2;

	void Start()
	{
		HeyZapHelper.Init();
        // Clock ticks are non-negative, so the modulo keeps the seed within the int range.
        UnityEngine.Random.seed = (int)(DateTime.Now.Ticks % int.MaxValue);

        CrossLeaderboard.Init();
	}

	void Update()
	{
		this.splashTime -= Time.deltaTime;

		if(this.splashTime < 0)
		{
            if(IsPushedChallenge)
            {
                // A push-launched challenge starts only from the unlock level onward and at local
                // hour 17 or later; otherwise GameSimple opens in the current mode.
                if(GameStat.LoadLevel() >= MainMenu.CHALLENGE_UNLOCK_LEVEL)
                {
                    DateTime now = DateTime.Now;

                    if(now.Hour >= 17 )
                    {
                        MainMenu.IsChallenge = true;
                        ChallengeMenu.StartChallenge();

                        var index = ChallengeMenu.ChallengeModeIndex;

                        // Challenge index 0, 1 and 2 select Arcade, QuickTap and Zen.
                        if(index == 0)
                            MainMenu.SelectedMode = "Arcade";

                        if(index == 1)
                            MainMenu.SelectedMode = "QuickTap";

                        if(index == 2)
                            MainMenu.SelectedMode = "Zen";
                    }
                }

                Application.LoadLevel("GameSimple");
            }
            else
            if(LevelUnlocksManager.FinishedTutorialA1())
            {
                Application.LoadLevel("Menu");
            }
            else
            {
                Application.LoadLevel("GameSimple");
            }
		}
	}
}
