/*
 * Grants a free power-up each time the power-up score reaches a threshold, then raises the
 * threshold. Check runs from GameStat.ProgressTurn; when the score reaches ScoreRequired, it adds
 * one to a randomly chosen slot, advances the threshold and redraws the progress bar. Save and
 * Load copy the five counters in a fixed order for restoring a game.
 */
using System;
using UnityEngine;

public class PowerUpRewardManagerState {
    public int[] nums = new int[5];
}

public class PowerUpRewardManager : MonoBehaviour
{
    public static PowerUpRewardManager Instance;
    
	int[] ScoreRequireds = { 50, 100, 200, 400, 700, 1100, 1800, 2800, 4100, 6200, 9000 };
	int ScoreRequired = 50;
	int start_multipler = 2800;
	int RewardedPowerupIndex;
	int PreviousScoreRequired;

    public GameObject ProgressBarArrow;
    public GameObject ProgressBarArrowFill;
    public GameObject ProgressBarBarFill;

    int ScoreIndex;

    /// <summary>
    /// Slot order must match Load: 0 reward index, 1 previous threshold, 2 current threshold, 3
    /// table index, 4 multiplier.
    /// </summary>
    public PowerUpRewardManagerState Save() {
        PowerUpRewardManagerState state = new PowerUpRewardManagerState();
        state.nums[0] = RewardedPowerupIndex;
        state.nums[1] = PreviousScoreRequired;
        state.nums[2] = ScoreRequired;
        state.nums[3] = ScoreIndex;
        state.nums[4] = start_multipler;
        return state;
    }

    public void Load(PowerUpRewardManagerState state) {
        RewardedPowerupIndex = state.nums[0];
        PreviousScoreRequired = state.nums[1];
        ScoreRequired = state.nums[2];
        ScoreIndex = state.nums[3];
        start_multipler = state.nums[4];
    }


	public void Start(){
        // The integer Range excludes the upper bound, so this picks slot 0 to 3. PowerUpSlot.Slots
        // must hold at least 4 entries.
        RewardedPowerupIndex = UnityEngine.Random.Range(0,4);
        UpdateProgressBar();
    }

    public static void Check () {
        if (Instance == null) {
            Debug.Log("BAD ORDER");
            return;
        }
        Instance._Check();
    }

    void _Check () {
        int score = GameStat.PowerupScores;

        // Moves up by at most one threshold per call, even if the score has passed several.
        if (score >= ScoreRequired) {
            
            ScoreIndex++;
            PreviousScoreRequired =  ScoreRequired;
            if (ScoreIndex < ScoreRequireds.Length) {
                ScoreRequired = ScoreRequireds[ScoreIndex];
            }
            else {
                // After the table runs out, each step grows by 1.5×: 2800 becomes 4200, so 9000
                // rises to 13200, then 6300 more gives 19500.
                start_multipler = (int)(start_multipler * 1.5f);
                ScoreRequired += start_multipler;
            }

            PowerUpSlot slot = PowerUpSlot.Slots[RewardedPowerupIndex];
            slot.RemainingPowerUps += 1;
            TextPopupManager.Instance.SpawnPowerup(slot.gameObject, "+1");

            RewardedPowerupIndex = UnityEngine.Random.Range(0,4);
        }

        UpdateProgressBar();

    }

	void UpdateProgressBar () {

	    // Progress within the current band. For example, previous 100, required 200 and score 150
	    // gives a ratio of 0.5.
	    int fromScore = GameStat.PowerupScores - PreviousScoreRequired;
	    int toScore = ScoreRequired - PreviousScoreRequired;

		float ratio = Mathf.Clamp01((float)fromScore / (float)toScore);

		// A full bar is shown as empty, since the next threshold is already in place.
		if (ratio >= 1) {
			ratio = 0;
		}

        PowerUpSlot slot = PowerUpSlot.Slots[RewardedPowerupIndex];
		//Arrow position
		Vector3 pos = ProgressBarArrow.transform.localPosition;
		if (slot.PowerUpType == POWER_UP_TYPE.POWER_UP_STAR) {
			pos.x = -1.5f;
		}
        if (slot.PowerUpType == POWER_UP_TYPE.POWER_UP_CRANE) {
			pos.x = -0.5f;
		}
		if (slot.PowerUpType == POWER_UP_TYPE.POWER_UP_BULLDOZER) {
			pos.x = 0.5f;
		}
		if (slot.PowerUpType == POWER_UP_TYPE.POWER_UP_SHUFFLE) {
			pos.x = 1.5f;
		}
		ProgressBarArrow.transform.localPosition = pos;

		//Arrow showing fill
		ProgressBarArrowFill.transform.position = ProgressBarBarFill.transform.position;
		Vector3 fillScale = new Vector3(ratio, 1, 1);
		ProgressBarBarFill.transform.localScale = fillScale;
		ProgressBarArrowFill.transform.localScale = fillScale;
	}

    public void Awake()
    {
        Instance = this;
    }
}
