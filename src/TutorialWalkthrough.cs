/*
 * Drives a step-by-step tutorial. TutorialProgress indexes the TutorialSteps array of GameObjects
 * supplied by tutorialCurrent. StartTutorial and Progress both switch input off and call
 * ShowNextStep. ShowNextStep hides the previous step and activates the current one with its
 * fade-in; past the last step it marks the tutorial done and switches all input back on. Progress
 * also resets the step requirements and covers, then notifies tutorialCurrent.
 * CheckPowerUpPressedPass and CheckProgression advance when a requirement is met.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialWalkthrough : MonoBehaviour
{
    #region variables
    public int TutorialProgress;
    [HideInInspector]
    public GameObject currentTutorialStep;
    [HideInInspector]
    public FadeScript currentFadeScript;

    [HideInInspector]
    public Point RequiredSpot;
    [HideInInspector]
    public bool RequiredParking;
    [HideInInspector]
    public bool RequiredUndo;
    [HideInInspector]
    public PowerUpSlot RequestPowerUpSlot;

    /// <summary>
    /// The turn target used by CheckProgression; Progress resets it to -1.
    /// </summary>
    [HideInInspector]
    public int ProgressAtTurn = -1;

    [HideInInspector]
    public bool enableNormalDeck = true;
    [HideInInspector]
    public bool enableParkingDeck = true;
    [HideInInspector]
    public bool enablePowerUp = true;
    [HideInInspector]
    public bool enableUndo = true;
    [HideInInspector]
    public bool enableHome = true;
    [HideInInspector]
    public static TutorialWalkthrough Instance = null;

    public static bool OpenQuestMenu;
    public static bool CloseQuestMenu;

    public static bool OpenCityOptionMenu;
    public static bool CloseCityOptionMenu;

    public static bool BoughtLandmark;

    #endregion

    public TutorialBase tutorialCurrent;

    public TutorialLegacy tutorialLegacy;
    public TutorialNew tutorialNew;
    public Tutorial4a1 tutorial4a1;
    public Tutorial4a2 tutorial4a2;
    public Tutorial4a3 tutorial4a3;
    public Tutorial4a4 tutorial4a4;
    public Tutorial4b1 tutorial4b1;
    public Tutorial4b2 tutorial4b2;
    public Tutorial4b3 tutorial4b3;
    public Tutorial4b4 tutorial4b4;

    void Awake()
    {
        Instance = this;
    }
    #region other functions
    /// <summary>
    /// Input is turned off before the first step; each step enables only what it needs.
    /// </summary>
    public void StartTutorial()
    {
        InputManager.SetEnabledAllInput(false, true);
        ShowNextStep();
    }
    public void Progress()
    {
        TutorialProgress++;
        // Input is turned off before ShowNextStep, which turns it all on again past the last step.
        InputManager.SetEnabledAllInput(false, true);
        // The reset comes after ShowNextStep and before tutorialCurrent.Progress. Requirements set
        // during ShowNextStep would be cleared, while ones set by tutorialCurrent.Progress stay in
        // place.
        ShowNextStep();
        RequiredSpot = null;
        RequiredParking = false;
        RequiredUndo = false;
        ProgressAtTurn = -1;
        RequestPowerUpSlot = null;
        TutorialMisc.HideAll();

        tutorialCurrent.Progress();
    }
    /// <summary>
    /// The tutorial advances here, so by the time PowerUpSlot starts its coroutine for the
    /// requested slot, the next step is already showing.
    /// </summary>
    public bool CheckPowerUpPressedPass(PowerUpSlot slot)
    {
        if (RequestPowerUpSlot == slot)
        {
            Progress();
            return true;
        }
        return false;
    }
    public void CheckProgression()
    {
        // Fires one turn before the target. With ProgressAtTurn 5, it progresses once Turns
        // reaches 4.
        if (GameStat.Turns >= ProgressAtTurn - 1)
        {
            Progress();
        }
    }
    public void ShowNextStep()
    {
        // Completion does not return, so the index checks below still run. With 3 steps and
        // progress 3, step 2 is hidden and no new step is shown.
        if (TutorialProgress >= tutorialCurrent.TutorialSteps.Length)
        {
            Debug.Log("Tutorial Completed! :D");
            GameStat.SimpleTutorialCompleted = true;
            MatchCitySettings.IsTutorial = false;
            InputManager.SetEnabledAllInput(true, true);

            MixPanelHelper.TrackTutorialCompleted();
            LevelUnlocksManager.OnTutorialCompleted();
        }

        int oldProgress = TutorialProgress - 1;
        if (oldProgress >= 0 && oldProgress < tutorialCurrent.TutorialSteps.Length)
        {
            GameObject oldStep = tutorialCurrent.TutorialSteps[oldProgress];
            oldStep.SetActive(false);
        }

        if (TutorialProgress >= 0 && TutorialProgress < tutorialCurrent.TutorialSteps.Length)
        {
            GameObject nextStep = tutorialCurrent.TutorialSteps[TutorialProgress];
            FadeScript script = nextStep.GetComponent<FadeScript>();
            nextStep.SetActive(true);
            // A step may lack a FadeScript, in which case it is simply activated without a fade.
            if (script != null)
            {
                script.StartFadeIn();
            }
            currentTutorialStep = nextStep;
        }
    }
    #endregion
}
