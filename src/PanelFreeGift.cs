/*
 * Hands out a timed free gift. show compares a stored next-gift timestamp from UnbiasedTime with
 * the current time; once that time has passed, it grants coins or a power-up, stores a new
 * timestamp and opens the panel. The wait grows with each gift claimed, tracked by a counter in
 * PlayerPrefs. Other code may call the static Show directly or set RequestShow, which Update
 * consumes on a later frame. OnButtonPressed("Exit") closes the panel and, in the GameSimple
 * scene, also shows the reminder panel once.
 */
using UnityEngine;
using System;
using System.Collections;

public class PanelFreeGift : MonoBehaviour
{
    public GameObject Root;
    /// <summary>
    /// True from Show until Escape or Exit, so that Escape starts only one delayed close.
    /// </summary>
    private bool isVisible;
    public UnityEngine.UI.Text FreeGiftCoinCountText;
    public GameObject PanelCoins;
    public GameObject PanelCrane;
    public GameObject PanelHammer;
    public GameObject PanelShuffle;

    /// <summary>
    /// Polled and cleared in Update, so a request made while no instance exists waits until one
    /// does.
    /// </summary>
    public static bool RequestShow = false;

    static PanelFreeGift Instance = null;
    void Awake()
    {
        Instance = this;
    }

    public static bool IsVisible()
    {
        if (Instance != null)
        {
            return Instance.Root.activeSelf;
        }
        return false;
    }

    public static void Show()
    {
        if (Instance != null)
        {
            Instance.show();
        }
    }

    public void show()
    {
        DateTime now = UnbiasedTime.Instance.Now();
        // With no stored timestamp the default lies 5 seconds in the past, so the first call
        // grants a gift.
        DateTime then = UnbiasedTime.ReadTimestamp("_free_gift_time_new_", UnbiasedTime.Instance.Now().AddSeconds(-5));
        // Positive while the next gift is still in the future; in that case nothing happens, and
        // the panel does not open.
        TimeSpan elapsedSpan = then.Subtract(now);

        if (elapsedSpan.TotalSeconds <= 0)
        {
            // Levels must be current before the unlock checks below.
            GameStat.LoadLevel();
            PanelCoins.SetActive(false);
            PanelShuffle.SetActive(false);
            PanelCrane.SetActive(false);
            PanelHammer.SetActive(false);
            // The base pool 0–2 holds the three coin rewards, and each unlocked power-up widens
            // the upper bound. The last check that passes sets the range, so with shuffle unlocked
            // the roll is 0–5.
            int rand = UnityEngine.Random.Range(0, 3);
            if (GameStat.Levels >= PowerUpSlot.GetLevelRequirement(POWER_UP_TYPE.POWER_UP_CRANE) && PowerUpSlot.WasUNLOCKED_AT_START(POWER_UP_TYPE.POWER_UP_CRANE))
            {
                rand = UnityEngine.Random.Range(0, 4);
            }
            if (GameStat.Levels >= PowerUpSlot.GetLevelRequirement(POWER_UP_TYPE.POWER_UP_STAR) && PowerUpSlot.WasUNLOCKED_AT_START(POWER_UP_TYPE.POWER_UP_STAR))
            {
                rand = UnityEngine.Random.Range(0, 5);
            }
            if (GameStat.Levels >= PowerUpSlot.GetLevelRequirement(POWER_UP_TYPE.POWER_UP_SHUFFLE) && PowerUpSlot.WasUNLOCKED_AT_START(POWER_UP_TYPE.POWER_UP_SHUFFLE))
            {
                rand = UnityEngine.Random.Range(0, 6);
            }

            if (rand == 0)
            {
                int coins = 10;
                GameStat.AddMoney(coins, false);
                FreeGiftCoinCountText.text = "x" + coins;
                PanelCoins.SetActive(true);
            }
            if (rand == 1)
            {
                int coins = 25;
                GameStat.AddMoney(coins, false);
                FreeGiftCoinCountText.text = "x" + coins;
                PanelCoins.SetActive(true);
            }
            if (rand == 2)
            {
                int coins = 50;
                GameStat.AddMoney(coins, false);
                FreeGiftCoinCountText.text = "x" + coins;
                PanelCoins.SetActive(true);
            }
            if (rand == 3)
            {
                // Each power-up reward adds 2 of that type.
                PowerUpSlot.ChangePowerupUpCount(2, POWER_UP_TYPE.POWER_UP_CRANE);
                PanelCrane.SetActive(true);
            }
            if (rand == 4)
            {
                PowerUpSlot.ChangePowerupUpCount(2, POWER_UP_TYPE.POWER_UP_STAR);
                // The star reward is shown on the hammer panel.
                PanelHammer.SetActive(true);
            }
            if (rand == 5)
            {
                PowerUpSlot.ChangePowerupUpCount(2, POWER_UP_TYPE.POWER_UP_SHUFFLE);
                PanelShuffle.SetActive(true);
            }

            // Counts every gift granted; its new value chooses the wait below.
            int count = PlayerPrefs.GetInt("GIFT_COUNTER", 0);
            count++;
            PlayerPrefs.SetInt("GIFT_COUNTER", count);

            DateTime nextDate = UnbiasedTime.Instance.Now();
            if (nextDate.Month == 9 && nextDate.Day == 25 && nextDate.Year == 2015)
            {
                nextDate = nextDate.AddSeconds(10);
            }
            else
            {
                // The waits are 1, 2, 10, 30, 60 and 120 minutes for the first six gifts, then 360
                // minutes for each one after.
                if (count == 1)
                {
                    nextDate = nextDate.AddMinutes(1);
                }
                else if (count == 2)
                {
                    nextDate = nextDate.AddMinutes(2);
                }
                else if (count == 3)
                {
                    nextDate = nextDate.AddMinutes(10);
                }
                else if (count == 4)
                {
                    nextDate = nextDate.AddMinutes(30);
                }
                else if (count == 5)
                {
                    nextDate = nextDate.AddMinutes(60);
                }
                else if (count == 6)
                {
                    nextDate = nextDate.AddMinutes(120);
                }
                else
                {
                    nextDate = nextDate.AddMinutes(360);
                }
            }

            // Written before the panel opens, so the gift cannot be claimed again until the wait
            // ends.
            UnbiasedTime.WriteTimestamp("_free_gift_time_new_", nextDate);
            OnButtonPressed("Show");
        }
    }

    /// <summary>
    /// Closes the panel two frames after the Escape press rather than in the same frame.
    /// </summary>
    private IEnumerator DelayReturn()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        OnButtonPressed("Exit");
    }

    void Update()
    {
        if (IsVisible() && isVisible && Input.GetKeyDown(KeyCode.Escape))
        {
            // Cleared before the coroutine starts, so further Escape presses during the wait do
            // nothing.
            isVisible = false;
            StartCoroutine(DelayReturn());
        }
        if (RequestShow)
        {
            Show();
            RequestShow = false;
        }
    }

    public void OnButtonPressed(string str)
    {
        if (str.Equals("Show"))
        {
            isVisible = true;
            Root.SetActive(true);
        }
        if (str.Equals("Exit"))
        {
            // The reminder appears at most once: the first time the gift panel closes in the
            // GameSimple scene.
            if (Application.loadedLevelName.Equals("GameSimple") && PlayerPrefs.GetInt("_PanelFreeGiftReminder_show_", 0) == 0)
            {
                PlayerPrefs.SetInt("_PanelFreeGiftReminder_show_", 1);
                PanelFreeGiftReminder.Show();
            }

            isVisible = false;
            Root.SetActive(false);
        }

    }

}
