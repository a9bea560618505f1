/*
 * Shows the coin shop panel, fills its product slots from inspector arrays, sends buy buttons to
 * IAPHelper and credits coins through the static OnPurchaseCoin callback. Exit hides the panel two
 * frames later and, when the power-up popup sent the player here, reopens that popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoinShop : MonoBehaviour {

	/// <summary>
	/// Target for slide down animation to appear
	/// </summary>
	public RectTransform OpenPanel;

    /// <summary>
    /// Button to open this panel
    /// </summary>
	public RectTransform OpenButton;

	public GameObject Root;
    public Text MoneyText;

	/// <summary>
	/// How many slot-based products. This is only necessary cuz we are limited with uGUI
	/// </summary>
	public int SlotCount;

	/// <summary>
	/// Parallel arrays read by index in Show; each must hold at least SlotCount entries.
	/// </summary>
	public Text[] textCoins;
	public Text[] textDiscounts;
	public int[] coins;
	public int[] discounts;
	public int[] price; //using real money

	[HideInInspector]
	public static CoinShop Instance;

	/// <summary>
	/// Set by MorePowerupUI when the player lacks coins; DelayedExit reopens that popup and clears
	/// the flag.
	/// </summary>
	public static bool CameFromMorePowerUpUI = false;
	
	public bool IsVisible()
	{
		return Root.activeSelf;
	}
	
	public void OnOpenButtonPressed()
	{
		PopUps.HideWarnings();
		SoundManager.Play(SoundManager.Instance.ClipButtonClick);
		Show();
	}

	public void OnCloseButtonPressed()
	{
		SoundManager.Play(SoundManager.Instance.ClipButtonClick);
		Hide();
	}
	
	public void OnButtonPressed_Buy(int index)
	{
		// Indices 0 to 4 map to the five coin SKUs; any other index buys nothing.
		if (index == 0)
		{
			IAPHelper.Purchase(IAPHelper.SKU_Coin_XS);
		}
		if (index == 1)
		{
			IAPHelper.Purchase(IAPHelper.SKU_Coin_S);
		}
		if (index == 2)
		{
			IAPHelper.Purchase(IAPHelper.SKU_Coin_M);
		}
		if (index == 3)
		{
			IAPHelper.Purchase(IAPHelper.SKU_Coin_L);
		}
		if (index == 4)
		{
			IAPHelper.Purchase(IAPHelper.SKU_Coin_XL);
		}
	}

	public static void OnPurchaseCoin(int CoinAmount)
	{
		// Coins are credited only while a shop instance exists.
		if (Instance != null)
		{
			GameStat.AddMoney(CoinAmount, true);
			// In the GameSimple scene, stored previous states are cleared after the credit.
			if (Application.loadedLevelName.Equals("GameSimple"))
			{
				GameStateManager.ClearPreviousStates();
			}
			SoundManager.Play(SoundManager.Instance.ClipCombine);
			TextPopupManager.Instance.SpawnMoneyCollect(Instance.MoneyText.gameObject, "+" + CoinAmount, Color.yellow, 0.8f);
		}
	}

	public void OnButtonPressed_Show()
	{
		PopUps.HideWarnings();
		// During the tutorial this button does nothing, not even a sound.
		if (!MatchCitySettings.IsTutorial)
		{
			SoundManager.Play(SoundManager.Instance.ClipButtonClick);
			Show();

			MixPanelHelper.TrackVisitStore();
		}
	}

	public void OnButtonPressed_Exit()
	{
		SoundManager.Play(SoundManager.Instance.ClipButtonClick);
		StartCoroutine(DelayedExit());
	}

	private IEnumerator DelayedExit()
	{
		// Hiding waits for two end-of-frame yields.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Hide();

		if (CameFromMorePowerUpUI)
		{
			MorePowerupUI.Instance.Show();
			CameFromMorePowerUpUI = false;
		}
	}

	public void Show()
	{
		Root.gameObject.SetActive(true);

		for (int i = 0; i < SlotCount; i++)
		{
			textCoins[i].text = string.Empty + coins[i];
			// E.g. a discount of 20 shows the localized save word followed by 20%.
			textDiscounts[i].text = localize.Get(TextType._42_save) + " " + discounts[i] + "%";
		}
	}

	public void Update()
	{
		// Refreshed every frame, even while the panel is hidden.
		MoneyText.text = string.Empty + GameStat.Money;

		//Esc key will default to back button in android
		if (IsVisible() && Input.GetKeyDown(KeyCode.Escape))
		{
			OnButtonPressed_Exit();
		}
	}

	public void Hide()
	{
		Root.gameObject.SetActive(false);
	}

	void Awake()
	{
		// Registers the instance and starts hidden.
		Instance = this;
		this.Hide();
	}
}
