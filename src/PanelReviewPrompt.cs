/*
 * Shows a one-time review prompt that also grants 100 coins. The answer routes the player: "Yes"
 * passes on to the rate-game panel and "No" opens feedback. Show or RequestShow trigger the
 * prompt, and Escape closes it after two frames.
 */
using UnityEngine;
using System.Collections;

public class PanelReviewPrompt : MonoBehaviour
{
    public GameObject Root;
    private bool isVisible;
    public UnityEngine.UI.Text FreeGiftCoinCountText;
    public GameObject PanelCoins;
    public GameObject PanelCrane;
    public GameObject PanelHammer;
    public GameObject PanelShuffle;

    public static bool RequestShow = false;

    static PanelReviewPrompt Instance = null;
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
        // Returns with no effect if ads were tried, if fewer than 9 games have been played in
        // total, or if the prompt was already shown.
        if (GameLogic.TryedShowingAds) { return; }

        if (GameStat.GetGamePlayedTotal(0) < 9) { return; }

        if (PlayerPrefs.GetInt("_PANEL_REVIEW_PROMPT_SHOW_", 1) == 0) { return; }

        // Cleared before the coins are granted, so the prompt and its reward happen at most once
        // while this saved key stays 0.
        PlayerPrefs.SetInt("_PANEL_REVIEW_PROMPT_SHOW_", 0);

        GameStat.LoadLevel();
        PanelCoins.SetActive(false);
        PanelShuffle.SetActive(false);
        PanelCrane.SetActive(false);
        PanelHammer.SetActive(false);

        int coins = 100;
        GameStat.AddMoney(coins, false);
        // No "x" prefix here, unlike the free-gift panel's coin text.
        FreeGiftCoinCountText.text = "" + coins;
        PanelCoins.SetActive(true);

        OnButtonPressed("Show");
    }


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
            isVisible = false;
            Root.SetActive(false);
        }
        if (str.Equals("No"))
        {
            ShareManager.SendFeedback();
            isVisible = false;
            Root.SetActive(false);
        }
        if (str.Equals("Yes"))
        {
            // Closing happens after the rate panel is asked to show, and the two panels use
            // separate roots, so the handoff leaves only the rate panel open.
            PanelRateGame.Show();
            isVisible = false;
            Root.SetActive(false);
        }
    }

}
