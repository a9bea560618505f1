/*
 * Each slot registers itself in the static Slots list on Awake, and the static CurrentSelection
 * holds the slot the player picked. The remaining count is kept in PlayerPrefs per power-up type,
 * with a default of 2. A press passes through OnButtonPresssed, which checks InputManager and the
 * tutorial request, into the MyOnMouseDown coroutine. That coroutine toggles the selection,
 * applies shuffle at once, or shows a locked, warning or store prompt. Start works out the level
 * requirement and the start-unlock flag that UpdateRenderer and the coroutine depend on.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PowerUpSlot : MonoBehaviour
{
    #region private variables
    /// <summary>
    /// This cap is compared against UsedCounter. With 1, a single consumed use disables the icon,
    /// and further presses show the warning popup.
    /// </summary>
    public static int MAX_POWERUP_USE_PER_GAME = 1;
    /// <summary>
    /// It stays -1 until IsLevelUnlocked runs in Start, so before then any level of 0 or more
    /// passes the &gt;= comparisons.
    /// </summary>
    private int LEVEL_REQUIREMENT = -1;

    /// <summary>
    /// Each slot's Awake fills this registry. The static lookups scan it in order and return the
    /// first slot of a type; Clear empties it and the selection.
    /// </summary>
    public static List<PowerUpSlot> Slots = new List<PowerUpSlot>();
    #endregion

    #region public variables
    public static PowerUpSlot CurrentSelection;

    private bool _Unlocked;
    /// <summary>
    /// The setter re-renders at once, so UnlockPowerUp takes effect on screen without any further
    /// call.
    /// </summary>
    public bool Unlocked
    {
        get
        {
            return _Unlocked;
        }
        set
        {
            _Unlocked = value;

            UpdateRenderer();
        }
    }
    /// <summary>
    /// It also stores the requirement and the start flag as side effects. For example, the star
    /// slot needs 5, so at level 4 both the return value and UNLOCKED_AT_START are false.
    /// </summary>
    public bool IsLevelUnlocked()
    {
        LEVEL_REQUIREMENT = GetLevelRequirement(PowerUpType);
        UNLOCKED_AT_START = GameStat.Levels >= LEVEL_REQUIREMENT;
        return GameStat.Levels >= LEVEL_REQUIREMENT;
    }
    /// <summary>
    /// Returns false when no slot of that type is registered.
    /// </summary>
    public static bool WasUNLOCKED_AT_START(POWER_UP_TYPE ty)
    {
        PowerUpSlot p = GetSlot(ty);
        if (p != null)
        {
            return p.UNLOCKED_AT_START;
        }
        return false;
    }
    /// <summary>
    /// Types not listed here, such as the bulldozer, need level 0, so they pass for any level of 0
    /// or more.
    /// </summary>
    public static int GetLevelRequirement(POWER_UP_TYPE ty)
    {
        switch (ty)
        {
            case POWER_UP_TYPE.POWER_UP_CRANE:
                return 3;
            case POWER_UP_TYPE.POWER_UP_STAR:
                return 5;
            case POWER_UP_TYPE.POWER_UP_SHUFFLE:
                return 7;
        }

        return 0;
    }

    public POWER_UP_TYPE PowerUpType;
    private int _RemainingPowerUps;
    /// <summary>
    /// Every access reads PlayerPrefs under a key built from PowerUpType, so the count persists
    /// between sessions. A type never stored reads as 2.
    /// </summary>
    public int RemainingPowerUps
    {
        get
        {
            return PlayerPrefs.GetInt("_ASDF_SADF_RR_PP_" + PowerUpType + "_ASD", 2);
        }
        set
        {
            PlayerPrefs.SetInt("_ASDF_SADF_RR_PP_" + PowerUpType + "_ASD", value);
            _RemainingPowerUps = value;

            UpdateRenderer();
        }
    }
    /// <summary>
    /// Works without a registered slot and goes straight to PlayerPrefs with the same key and
    /// default. For example, +3 on an unset type stores 5. No slot is re-rendered here.
    /// </summary>
    public static void ChangePowerupUpCount(int changes, POWER_UP_TYPE type)
    {
        int cur = PlayerPrefs.GetInt("_ASDF_SADF_RR_PP_" + type + "_ASD", 2);
        cur += changes;

        PlayerPrefs.SetInt("_ASDF_SADF_RR_PP_" + type + "_ASD", cur);
    }

    public static void Clear()
    {
        Slots.Clear();
        CurrentSelection = null;
    }

    /// <summary>
    /// Uses in this game. Only ConsumePowerUp increments it, and only when its random roll passes.
    /// </summary>
    public int UsedCounter;
    #endregion

    #region unity functions
    void Awake()
    {
        // The slot is registered before the first render. At that point LEVEL_REQUIREMENT is still
        // -1 and UNLOCKED_AT_START is false, so the icon starts disabled.
        Slots.Add(this);
        UpdateRenderer();
    }
    void Start()
    {
        // LEVEL_REQUIREMENT and UNLOCKED_AT_START must be set before re-rendering, because
        // UpdateRenderer reads both.
        IsLevelUnlocked();
        UpdateRenderer();
    }
    #endregion

    #region events
    private bool UNLOCKED_AT_START;
    public void OnButtonPresssed()
    {
        // With power-ups enabled and a tutorial request active, only the requested slot gets
        // through, and CheckPowerUpPressedPass advances the tutorial before the coroutine starts.
        // With power-ups disabled, only a slot below its level shows the locked popup.
        if (InputManager.enablePowerUp)
        {
            if (TutorialWalkthrough.Instance.RequestPowerUpSlot != null)
            {
                if (TutorialWalkthrough.Instance.CheckPowerUpPressedPass(this))
                {
                    StartCoroutine(MyOnMouseDown());
                }
            }
            else
            {
                StartCoroutine(MyOnMouseDown());
            }
        }
        else
        {
            if (GameStat.Levels < LEVEL_REQUIREMENT)
            {
                PopUps.ShowPowerupLockedPopup(LEVEL_REQUIREMENT, gameObject.transform.position + new Vector3(0, 0, -7));
            }
        }
    }
    /// <summary>
    /// The decision chain runs as follows. A locked slot shows the locked popup, and so does an
    /// unlocked one that was not unlocked at start outside the tutorial. Otherwise, a positive
    /// count either hits the per-game cap or toggles the selection, and a zero count opens the
    /// store.
    /// </summary>
    public IEnumerator MyOnMouseDown()
    {
        if (Unlocked)
        {
            if (UNLOCKED_AT_START || MatchCitySettings.IsTutorial)
            {
                if (RemainingPowerUps > 0)
                {
                    if (UsedCounter >= MAX_POWERUP_USE_PER_GAME)
                    {
                        PopUps.ShowPowerupWarningPopup(gameObject.transform.position + new Vector3(0, 0, -7));
                    }
                    else if (!GameLogic.InApplyPowerUp)
                    {
                        // Pressing the selected slot again deselects it. Either way the deck slot
                        // is redrawn to show or drop the power-up texture.
                        if (CurrentSelection == this)
                        {
                            CurrentSelection = null;
                            SoundManager.Play(SoundManager.Instance.ClipClickUp);
                            ForceDeckRendererChange();
                        }
                        else
                        {
                            CurrentSelection = this;
                            SoundManager.Play(SoundManager.Instance.ClipClickUp);
                            ForceDeckRendererChange();
                        }

                        // Shuffle needs no board target, so it is applied right away. The turn
                        // advances and a state is saved only if ApplyPowerUp reports success, and
                        // the selection is cleared either way.
                        if (CurrentSelection != null && CurrentSelection.PowerUpType == POWER_UP_TYPE.POWER_UP_SHUFFLE)
                        {
                            yield return StartCoroutine(GameLogic.ApplyPowerUp());
                            if (GameLogic.ApplyPowerUpSucessful)
                            {
                                GameStat.ProgressTurn();
                                GameStateManager.AddState();
                            }
                            CurrentSelection = null;
                        }
                    }
                }
                else
                {
                    SoundManager.Play(SoundManager.Instance.ClipClickUp);
                    Debug.Log("Prompt Store");
                    // During the tutorial a zero count only plays the click, and no store opens.
                    if (MatchCitySettings.IsTutorial == false)
                    {
                        MorePowerupUI.Instance.Show(PowerUpType);
                    }
                }
            }
            else
            {
                PopUps.ShowPowerupLockedPopup(LEVEL_REQUIREMENT, gameObject.transform.position + new Vector3(0, 0, -7));
            }
        }
        else
        {
            if (UNLOCKED_AT_START == false)
            {
                PopUps.ShowPowerupLockedPopup(LEVEL_REQUIREMENT, gameObject.transform.position + new Vector3(0, 0, -7));
            }
        }
        // Runs at the end of every path through the coroutine, including the paths that only show
        // popups.
        CoinSpawner.Instance.Progress();
    }
    #endregion

    #region other functions
    /// <summary>
    /// Crane, bulldozer and star each force their own texture on the deck slot. No selection or a
    /// shuffle selection restores its normal rendering.
    /// </summary>
    public void ForceDeckRendererChange()
    {
        if (CurrentSelection == null)
        {
            DeckSlot.DeckSlotNormal.UpdateRenderer();
        }
        else if (CurrentSelection.PowerUpType == POWER_UP_TYPE.POWER_UP_SHUFFLE)
        {
            DeckSlot.DeckSlotNormal.UpdateRenderer();
        }
        else
        {
            if (CurrentSelection.PowerUpType == POWER_UP_TYPE.POWER_UP_CRANE)
            {
                DeckSlot.DeckSlotNormal.ForceTexture("Textures/Powerups/crane");
            }
            if (CurrentSelection.PowerUpType == POWER_UP_TYPE.POWER_UP_BULLDOZER)
            {
                DeckSlot.DeckSlotNormal.ForceTexture("Textures/Powerups/dynamite");
            }
            if (CurrentSelection.PowerUpType == POWER_UP_TYPE.POWER_UP_STAR)
            {
                DeckSlot.DeckSlotNormal.ForceTexture("Textures/Powerups/hammer");
            }
        }
    }

    public void UpdateRenderer()
    {
        // The root button stays clickable so that locked or spent slots can still show popups.
        // Only the child icon's Button and CanvasGroup follow btnEnabled.
        GetComponent<Button>().interactable = true;

        // All three conditions must hold. For example, an unlocked slot with UsedCounter 1 and a
        // cap of 1 is disabled.
        bool btnEnabled = Unlocked && UsedCounter < MAX_POWERUP_USE_PER_GAME && UNLOCKED_AT_START;
        CounterImage.SetActive(GameStat.Levels >= LEVEL_REQUIREMENT && !MatchCitySettings.IsTutorial);
        GetComponent<Button>().gameObject.transform.FindChild("PowerupIcon").GetComponent<Button>().interactable = btnEnabled;
        GetComponent<Button>().gameObject.transform.FindChild("PowerupIcon").GetComponent<CanvasGroup>().interactable = btnEnabled;

        // A count of zero shows a plus sign instead, matching the store prompt in MyOnMouseDown.
        text.text = string.Empty + RemainingPowerUps;
        if (RemainingPowerUps == 0)
        {
            text.text = "+";
        }
    }

    public Text text;
    public void ConsumePowerUp()
    {
        // The integer Random.Range excludes 100, so the roll is 0 to 99. With a chance of 30,
        // rolls 0 to 29 consume a use, which is 30 percent; a chance of 100 or more always
        // consumes one.
        if (Random.Range(0, 100) < GameStat.UsePowerUpChance)
        {
            UsedCounter++;
            RemainingPowerUps--;
        }
        UpdateRenderer();
    }
    #endregion

    public static PowerUpSlot GetSlot(POWER_UP_TYPE type)
    {
        foreach (PowerUpSlot p in Slots)
        {
            if (p.PowerUpType == type)
                return p;
        }
        return null;
    }

    /// <summary>
    /// -1 means no slot of that type is registered, while 0 is a real empty count.
    /// </summary>
    public static int GetRemainingPowerUps(POWER_UP_TYPE type)
    {
        foreach (PowerUpSlot p in Slots)
        {
            if (p.PowerUpType == type)
                return p.RemainingPowerUps;
        }
        return -1;
    }
    /// <summary>
    /// Unlocks every registered slot of that type, and each one re-renders through the setter.
    /// </summary>
    public static void UnlockPowerUp(POWER_UP_TYPE type)
    {
        foreach (PowerUpSlot p in Slots)
        {
            if (p.PowerUpType == type)
                p.Unlocked = true;
        }
    }

    public GameObject CounterImage;


    #region powerup ui & selection
    public static bool IsShuffleIndex(int index)
    {
        if (index >= 0 && index < Slots.Count)
        {
            return Slots[index].PowerUpType == POWER_UP_TYPE.POWER_UP_SHUFFLE;
        }
        return false;
    }
    /// <summary>
    /// Returns -1 when nothing is selected or the selection is not in the registry.
    /// SetSelectionIndex treats that value as clearing the selection.
    /// </summary>
    public static int GetSelectionIndex()
    {
        for (int i = 0; i < Slots.Count; i++)
        {
            if (Slots[i] == CurrentSelection)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Any out-of-range index clears the selection, and then every slot re-renders. Unlike
    /// MyOnMouseDown, this plays no sound and does not touch the deck slot.
    /// </summary>
    public static void SetSelectionIndex(int index)
    {
        if (index >= 0 && index < Slots.Count)
        {
            CurrentSelection = Slots[index];
        }
        else
        {
            CurrentSelection = null;
        }

        foreach (PowerUpSlot p in Slots)
            p.UpdateRenderer();
    }
    #endregion
}
