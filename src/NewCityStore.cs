/*
 * Drives a store panel with two tabs, themes and disasters: the selected tab shows its big button
 * and content panel, the other tab its small button. OnButtonPressed routes named UI actions, and
 * Show applies the tab flags to these objects and refreshes the score, level and money texts
 * before activating the panel. A static Instance set in Awake lets other scripts check visibility
 * and send actions.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewCityStore : MonoBehaviour
{
	/// <summary>
	/// The themes tab is selected by default, and the tab buttons always set the two flags as
	/// opposites.
	/// </summary>
	private bool IsThemeVisible = true;
	private bool IsDisasterVisible;
	public Button buttonThemeBig , buttonThemeSmall;
    public Button buttonDisasterBig, buttonDisasterSmall;
	public GameObject panel;
	public NewCityStorePanelDisasters panelDisasters;
	public NewCityStorePanelThemes panelThemes;

	public Text TextScore , TextLevel , TextMoney;

	public static NewCityStore Instance;

	void Awake()
	{
		Instance = this;

		// A panel that is already active in the scene gets its tab state and texts applied right
		// away.
		if(this.panel.activeSelf)
			Show();
	}

	public void Update()
	{
		// Money is refreshed every frame while the store is open, while score and level change
		// only in Show.
		if(IsVisible())
			TextMoney.text = "" + GameStat.Money;

		// Escape closes the store only when the coin shop is not open on top of it.
		if((IsVisible() && Input.GetKeyDown(KeyCode.Escape)) && CoinShop.Instance.IsVisible() == false)
			OnButtonPressed("Close");
	}

	public void OnButtonPressed(string type)
	{
		if(type.Equals("Open"))
		{
			PopUps.HideWarnings();

			GameStat.LoadMoneyAndLevel();

			Show();

			// On Open the click sound plays only in the GameSimple scene, while Close and the tab
			// switches always play it.
			if(Application.loadedLevelName.Equals("GameSimple"))
				SoundManager.Play(SoundManager.Instance.ClipButtonClick);
		}

		if(type.Equals("Close"))
		{
			this.panel.SetActive(false);
			SoundManager.Play(SoundManager.Instance.ClipButtonClick);
		}

		if(type.Equals("Themes"))
		{
		    IsThemeVisible = true;
            IsDisasterVisible = false;
			Show();
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
		}

		if(type.Equals("Disasters"))
		{
		    IsThemeVisible = false;
            IsDisasterVisible = true;
			Show();
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
		}
	}

	private void Show()
	{
		this.buttonThemeBig.gameObject.SetActive(IsThemeVisible);
		this.buttonThemeSmall.gameObject.SetActive(!IsThemeVisible);

		this.buttonDisasterBig.gameObject.SetActive(IsDisasterVisible);
        this.buttonDisasterSmall.gameObject.SetActive(!IsDisasterVisible);

		this.panelDisasters.gameObject.SetActive(IsDisasterVisible);
		this.panelThemes.gameObject.SetActive(IsThemeVisible);

		this.TextScore.text = "" + GameStat.Scores;
		this.TextLevel.text = "" + GameStat.Levels;
		this.TextMoney.text = "" + GameStat.Money;

		this.panel.SetActive(true);
	}

	public static bool IsVisible()
	{
		// Reads through Instance, so a NewCityStore must have run Awake first.
		return Instance.panel.activeSelf;
	}

}
