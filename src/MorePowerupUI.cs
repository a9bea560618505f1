/*
 * Popup offering more uses of one power-up. Show(type) records the type, fills title, icon,
 * description and price, and disables all input until Hide turns it back on. Buying with coins
 * deducts the price and adds five uses. Without enough coins it hides and opens the coin shop,
 * flagging CoinShop so that closing the shop brings this popup back. EarnPowerUp adds a single use
 * without charging.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MorePowerupUI : MonoBehaviour {

	[HideInInspector]
	public static MorePowerupUI Instance;

	public GameObject Root;

	public Button ButtonCoins;
	public Button ButtonVideo;
	public Image image;
	
	public Text titleText;
	public Text titleBody;
	
	public Sprite spriteCrane;
	public Sprite spriteShuffle;
	public Sprite spriteHammer;
	public Sprite spriteDynamite;

	public Text coinText;
	public Text costText;

	/// <summary>
	/// Set only by Show(type); every price and label lookup reads it.
	/// </summary>
	private POWER_UP_TYPE powerUpType;

	public bool IsVisible()
	{
		return Root.activeSelf;
	}

	/// <summary>
	/// Price is chosen from powerUpType: STAR, CRANE and BULLDOZER cost 100, SHUFFLE 200, any other
	/// type 999.
	/// </summary>
	public int GetPowerupPrice(POWER_UP_TYPE powerUp)
	{
		if (powerUpType == POWER_UP_TYPE.POWER_UP_STAR) //Hammer
		{
			return 100;
		}
		
		if (powerUpType == POWER_UP_TYPE.POWER_UP_CRANE) //Crane
		{
			return 100;
		}
		
		if (powerUpType == POWER_UP_TYPE.POWER_UP_BULLDOZER)
		{
			return 100;
		}
		
		if (powerUpType == POWER_UP_TYPE.POWER_UP_SHUFFLE)//Shuffle
		{
			return 200;
		}
		
		return 999;
	}

	public void OnButtonPressed(string type)
	{
		if (type.Equals("Coins")) //from Button_Coins
		{
			int cost = GetPowerupPrice(this.powerUpType);

			// E.g. 150 coins buys a 100-coin power-up and leaves 50; with SHUFFLE at 200 the same
			// balance goes to the coin shop instead.
			if (GameStat.Money >= cost)
			{

                //Purchase a powerup with amount specified below.
				GameStat.AddMoney( -cost );
				PowerUpSlot.GetSlot(this.powerUpType).RemainingPowerUps += 5;
				SoundManager.Play(SoundManager.Instance.ClipButtonClick);

				UpdateRenderer();
				// The override and the clearing of previous states both run after the slot count
				// changes.
				GameStateManager.OverrideCurrentPowerup();

				GameStat.BuyPowerupUsingCoinCounter ++; //Analytics posting
				GameStateManager.ClearPreviousStates();

				Hide();
			}
			else
			{
				// The flag is set before the shop opens, and DelayedExit later calls Show here
				// with powerUpType unchanged.
				CoinShop.CameFromMorePowerUpUI = true;
				Hide();
				CoinShop.Instance.OnButtonPressed_Show();
			}
		}

		if (type.Equals("Exit")) //from Button_Exit
		{
			Hide();
			SoundManager.Play(SoundManager.Instance.ClipButtonClick);
		}

		// Runs for every button type, after any Hide.
		UpdateRenderer();
	}

	private void UpdateRenderer()
	{
		if (this.powerUpType == POWER_UP_TYPE.POWER_UP_CRANE) //Crane
		{
			titleText.text = localize.Get(TextType._60_Crane_Powerup).ToUpper();
			image.sprite = spriteCrane;
			titleBody.text = localize.Get(TextType._61_Use_it_to_pickup_and_move_a_tile);
		}
		
		if (this.powerUpType == POWER_UP_TYPE.POWER_UP_STAR) //Hammer
		{
			titleText.text = localize.Get(TextType._65_Hammer_Powerup).ToUpper();
			image.sprite = spriteHammer;
			titleBody.text = localize.Get(TextType._62_Use_it_as_a_wildcard_tile_to_create_matches);
		}
		
		if (this.powerUpType == POWER_UP_TYPE.POWER_UP_BULLDOZER) //Dynamite
		{
			titleText.text = localize.Get(TextType._135_Dynamite_Powerup).ToUpper();
			image.sprite = spriteDynamite;
			titleBody.text = localize.Get(TextType._136_Use_it_to_remove_a_tile);
		}
		
		if (this.powerUpType == POWER_UP_TYPE.POWER_UP_SHUFFLE)//Shuffle
		{
			titleText.text = localize.Get(TextType._128_Shuffle_Powerup).ToUpper();
			image.sprite = spriteShuffle;
			titleBody.text = localize.Get(TextType._72_Use_Shuffle_Powerup_to_rearrange_and_match_tiles);
		}

		costText.text = string.Empty + GetPowerupPrice(this.powerUpType);
	}

	public void Update()
	{
		if (IsVisible())
		{
			coinText.text = string.Empty + GameStat.Money;
		}
		
		//Esc key will default to back button in android
		if (IsVisible() && Input.GetKeyDown(KeyCode.Escape))
		{
			OnButtonPressed("Exit");
		}

	}

	public void Show()
	{
		PopUps.HideWarnings();

		this.Root.gameObject.SetActive(true);

		this.UpdateRenderer();
		// Calling Update here refreshes the coin count at once instead of on the next frame.
		this.Update();
		// All input stays off while the popup is shown; Hide turns it back on.
		InputManager.SetEnabledAllInput(false);
	}

	public void Show(POWER_UP_TYPE _type)
	{
		this.powerUpType = _type;
		this.Show();
	}

	public void Hide()
	{
		this.Root.gameObject.SetActive(false);
		InputManager.SetEnabledAllInput(true);
	}

	public void EarnPowerUp()
	{
		// Adds one use to the current type's slot without checking or spending money.
		PowerUpSlot.GetSlot(this.powerUpType).RemainingPowerUps += 1;
		SoundManager.Play(SoundManager.Instance.ClipButtonClick);

		GameStateManager.OverrideCurrentPowerup();
		
		this.Hide();
	}

	void Awake()
	{
		Instance = this;
		// Hide here also calls SetEnabledAllInput(true).
		Hide();
	}
}
