/*
 * Holds one game's state in static fields and stores long-lived progress in PlayerPrefs: money,
 * level, experience, best scores and play counts per mode, and unlock flags. Reset clears the
 * per-game counters when a game starts, and Load or LoadMoneyAndLevel read stored values back into
 * the statics. AddExp turns experience into levels using the cumulative curve in
 * CalculateTotalRequireExp, and it saves after each level gained. ProgressTurn ties the turn
 * counter to PowerUpRewardManager, which reads PowerupScores on each turn.
 */
using UnityEngine;

public class GameStat
{
    public static int Turns = 1;
    public static int Scores = 0;
    public static int PowerupScores = 0;
    public static int Levels = 1;
    public static int Exp = 0;
    public static int LastExp;
    public static int Money;
    public static int Combo = 0;
    /// <summary>
    /// A value of -1 means parking has not been used this game. IncrementParkingUsed replaces it
    /// once with the turn of first use, and Reset sets it back.
    /// </summary>
    public static int ParkingFirstUsed = -1;
    public static int ParkingUsed = 0;
    public static int UndoUsed = 0;
    public static bool MadeLevel2Match = false;
    public static bool MadeLevel3Match = false;
    public static bool MadeLevel4Match = false;
    public static bool MadeLevel5Match = false;
    public static int NumberOfMatches = 0;
    public static int NumberOfGamesStarted = 0;
    public static int BuyPowerupUsingCoinCounter = 0;
    public static int CoinsEarnedDuringSingleGame = 0;
    public static bool GameCompleted = false;
    public static bool ActiveGame = false;
    public static bool GameOver = false;
    public static int UsePowerUpChance = 100;
    public static float BlitzTimeRemainingStart = 5.99f;
    /// <summary>
    /// Copies the start value when the type initialises. Reset copies it again at the start of each
    /// game.
    /// </summary>
    public static float BlitzTimeRemaining = BlitzTimeRemainingStart;
    public static bool SimpleTutorialCompleted = false;

    /// <summary>
    /// PlayerPrefs keys for the stored money, level and experience. AddMoney, AddExp, SaveLevel and
    /// the load methods all read or write through them.
    /// </summary>
    private static string UID_Money = "__aaaa__";
    private static string UID_Level = "__llleeevveeelll__";
    private static string UID_Exp = "__eeexxxppp__";


	public static int BonusScores{
		get{

			// Worked out again on every read from the current Scores and the LevelUnlocksManager
			// bonus, rounded down. Nothing is stored.
			return Mathf.FloorToInt(LevelUnlocksManager.GetResBonus() * Scores);
		}
	}


    /// <summary>
    /// Increments Turns before the reward check. The check logs and does nothing if
    /// PowerUpRewardManager has not yet run Awake.
    /// </summary>
    public static void ProgressTurn() {
        Turns++;
        PowerUpRewardManager.Check();
        MixPanelHelper.TrackTutorialTurnStarted();
        MixPanelHelper.GetTotalTurns(1);
    }

    /// <summary>
    /// Builds a key for each mode. BLITZ and NORMAL add the same suffix, so they share one stored
    /// best. The stored best is raised to Scores if Scores is higher, and the result is returned.
    /// </summary>
    public static int GetHigestScoreMode(GameModes mode){
        string s = "_QWERQWER";
        s += "_QWER";
        s += "_H";
        s += "_";
        if(mode == GameModes.BLITZ) s+= "Normal";
        if(mode == GameModes.NORMAL) s+= "Normal";
        if(mode == GameModes.ARCADE) s+= "Arcade";
        if(mode == GameModes.ZEN) s+= "Zen";

        return GetNumberMax(s, Scores);
    }

    /// <summary>
    /// Adds changes to the stored play count for the mode and returns the new total. With changes =
    /// 0 it only reads the count.
    /// </summary>
    public static int GetGamePlayedMode(GameModes mode, int changes){
        string s = "_ASDFASDF";
        s += "_QWER";
        s += "_H";
        s += "_";
        if(mode == GameModes.BLITZ) s+= "Normal";
        if(mode == GameModes.NORMAL) s+= "Normal";
        if(mode == GameModes.ARCADE) s+= "Arcade";
        if(mode == GameModes.ZEN) s+= "Zen";

        return GetNumberTotal(s, changes);
    }


    /// <summary>
    /// One counter kept across all modes, updated the same way as the per-mode count.
    /// </summary>
    public static int GetGamePlayedTotal(int changes){
        string s = "_QWERQWED";
        s += "_QWER";
        s += "_H";
        s += "_";
        s+= "TOTAL_ASDF";

        return GetNumberTotal(s, changes);
    }

    static int GetNumberTotal(string str, int change){
        // Read, add, then write back. A key that was never set starts from 0.
        int tot = PlayerPrefs.GetInt(str, 0) + change;
        PlayerPrefs.SetInt(str, tot);
        return tot;
    }

    static int GetNumberMax(string str, int test){
        // Keeps the larger value. For example, stored 300 and test 250 leaves 300 and returns it.
        int max = Mathf.Max(PlayerPrefs.GetInt(str, 0), test);
        PlayerPrefs.SetInt(str, max);
        return max;
    }

    /// <summary>
    /// Clears only per-game values. Levels, Exp, Money, NumberOfGamesStarted and GameOver are kept.
    /// ActiveGame is set to true here.
    /// </summary>
    public static void Reset() {
        SimpleTutorialCompleted = false;
        Turns = 1;
        Scores = 0;
        PowerupScores = 0;
        Combo = 0;
        ParkingFirstUsed = -1;
        ParkingUsed = 0;
        UndoUsed = 0;

        MadeLevel2Match = false;
        MadeLevel3Match = false;
        MadeLevel4Match = false;
        MadeLevel5Match = false;
        NumberOfMatches = 0;

        GameCompleted = false;
        ActiveGame = true;

        BlitzTimeRemaining = BlitzTimeRemainingStart;

        BuyPowerupUsingCoinCounter = 0;
        CoinsEarnedDuringSingleGame = 0;
    }

    public static int GetExtraExp() {
        // Rounded up, so any Turns above 0 with a positive bonus gives at least 1.
        return Mathf.CeilToInt(Turns * LevelUnlocksManager.GetResBonus());
    }

    public static void IncrementParkingUsed() {
        if (ParkingFirstUsed == -1) {
            ParkingFirstUsed = Turns;
        }
        ParkingUsed++;
    }

    public static void LoadMoneyAndLevel() {
        Money = PlayerPrefs.GetInt(UID_Money, 200);
        Levels = LoadLevel();
    }

    public static void Load() {
        Scores = 0;
        // Unlike LoadMoneyAndLevel, this also sets Scores to 0 and restores Exp. A new player
        // starts with 200 money and level 1.
        Money = PlayerPrefs.GetInt(UID_Money, 200);
        Levels = LoadLevel();
        Exp = PlayerPrefs.GetInt(UID_Exp, 0);
    }

    /// <summary>
    /// Carries extra experience over across as many levels as it covers. Example: Levels 1, Exp 40,
    /// amount 100 gives 140. Take 50 for level 2, leaving 90. Take 75 for level 3, leaving 15. The
    /// next step needs 75, so the loop stops.
    /// </summary>
    public static void AddExp(int amount) {
        LastExp = Exp;
        Exp += amount;
        while (Exp >= CalculateRequireExpForLevel(Levels)) {
            Exp -= CalculateRequireExpForLevel(Levels);
            Levels++;
            // Level is saved on each pass, but Exp only after the loop.
            PlayerPrefs.SetInt(UID_Level, Levels);
            MixPanelHelper.TrackLevelUp();
        }
        PlayerPrefs.SetInt(UID_Exp, Exp);
    }

    public static int GetExpTillNextLevel() {
        return CalculateRequireExpForLevel(Levels) - Exp;
    }

    public static void SaveLevel() {
        PlayerPrefs.SetInt(UID_Level, Levels);
    }

    public static int LoadLevel() {
        // Also assigns Levels as a side effect, so callers receive the value and the static
        // updates too.
        return Levels = PlayerPrefs.GetInt(UID_Level, 1);
    }

    /// <summary>
    /// ignoreData only skips the analytics calls. A positive delta still counts toward
    /// CoinsEarnedDuringSingleGame. A negative delta is passed to the spent tracker with its sign,
    /// and Money is not clamped.
    /// </summary>
    public static void AddMoney(int delta, bool ignoreData = false) {
        if (!ignoreData && delta > 0) {
            MixPanelHelper.GetTotalCoinsEarned(delta);
        }
        if (!ignoreData && delta < 0) {
            MixPanelHelper.GetTotalCoinsSpent(delta);
        }
        if (delta > 0) {
            CoinsEarnedDuringSingleGame += delta;
        }
        Money += delta;
        PlayerPrefs.SetInt(UID_Money, Money);
    }

    public static bool IsUnlocked(string key) {
        // Only a stored value of exactly 1 counts. Unlock with any other value leaves the key
        // reported as locked.
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public static void Unlock(string key, int value = 1) {
        PlayerPrefs.SetInt(key, value);
    }


    //If/When you add additional levels modify the number of frames 
    //and the last few IF statements based on how long you wish the
    //levels to take
    public static int CalculateRequireExpForLevel(int level) {
        // Experience for one level is the difference of two cumulative totals. Level 1 gives 50 -
        // 0 = 50, level 2 gives 125 - 50 = 75, and level 5 gives 375 - 275 = 100.
        int r1 = CalculateTotalRequireExp(level - 1);
        int r2 = CalculateTotalRequireExp(level);
        int answer = r2 - r1;
        return answer;
    }
    public static int CalculateTotalRequireExp(int level) {

        //Easier to compute small levels by hand

        if (level <= 0) {
            // Level 0 and negative levels need no experience, which makes level 1 cost 50.
            return 0;
        }
        if (level == 1) {
            return 50;
        }
        if (level == 2) {
            return 125;
        }
        if (level == 3) {
            return 200;
        }
        if (level  == 4) {
            return 275;
        }

        //For levels greater than the ones computed by hand
        //We take blocks of 5 levels and scale them by a progression

        int[] frames = { 100, 150, 300,500,700,900,1200, 1500,1800, 2000};

        // Starts from the level-4 total and adds one frame value per level above 4, moving to the
        // next frame every 5 levels. Level 9 gives 275 + 5×100 = 775, and level 10 gives 775 + 150
        // = 925.
        int x = 275;
        int frame = 0;
        int frameCount = 0;
        for (int lvl = 4; lvl < level; ++lvl) {
            x += frames[frame];
            frameCount++;
            if (frameCount >= 5) {
                frameCount = 0;
                frame++;
                // Past the last frame, every further level keeps adding 2000.
                if (frame > frames.Length - 1) {
                    frame = frames.Length - 1;
                }
            }
        }


        return x;
    }
}
