/*
 * Each frame while the store is open, labels the centered theme in a carousel and activates at
 * most one action set, chosen from ownership, trial and daily-challenge state kept in PlayerPrefs.
 * The static CurrentTheme is restored by LoadTheme and saved by Use. Use and Try apply the new
 * theme at once in the game scene, and Buy only starts a purchase for SPACE or WINTER.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewCityStorePanelThemes : MonoBehaviour
{
	public enum UNLOCK_TYPE
	{
		CASH=0,
		DAILY_CHALLENGE=1,
	}

	public FishEyes fishEyes;
	public List<Sprite> sprites;
	public List<THEME> themes;
	public List<UNLOCK_TYPE> unlockTypes;
	public static THEME CurrentTheme = THEME.DEFAULT;
	public Text Name;
	public GameObject SetTry, SetBuy, SetOwn, SetCurrent, SetTryU, SetBuyU;
	public bool init = false;
	public int CurrentIndex = -1;

	public void Start()
	{
		this.init = true;

		this.fishEyes.SetUp(this.sprites);

		// DEFAULT is marked owned on every start, so it never has to be bought.
		Bought(THEME.DEFAULT);

		this.Update();
		this.fishEyes.FinishSetup();
	}

	public void Update()
	{
		if(this.init == false)
			return;

		var index = this.fishEyes.GetCenterIndex();

		if(NewCityStore.IsVisible())
		{
			this.CurrentIndex = index;

			var theme = this.themes[CurrentIndex];

			if(theme == THEME.DEFAULT)
			{
				// DEFAULT is labelled Spring, and any theme without a case keeps the previous
				// label.
				this.Name.text = "" + localize.Get(TextType._10_Spring);
			}

			if(theme == THEME.SPACE)
			{
				this.Name.text = "" + localize.Get(TextType._12_Outer_Space);
			}

			if(theme == THEME.WINTER)
			{
				this.Name.text = "" + localize.Get(TextType._11_Winter);
			}

			if(theme == THEME.COMING_SOON)
			{
				this.Name.text = "" + localize.Get(TextType._14_Coming_Soon);
			}

			// Cleared first so that at most one set is active; COMING_SOON shows none.
			this.SetTry.SetActive(false);
			this.SetBuy.SetActive(false);
			this.SetOwn.SetActive(false);
			this.SetCurrent.SetActive(false);
			this.SetTryU.SetActive(false);
			this.SetBuyU.SetActive(false);

			if(theme == THEME.COMING_SOON)
				return;

			if(this.unlockTypes[CurrentIndex] == UNLOCK_TYPE.CASH)
			{
				if(CurrentTheme == theme)
				{
					this.SetCurrent.SetActive(true);
				}
				else
				if(Owned(theme))
				{
					this.SetOwn.gameObject.SetActive(true);
				}
				else
				if(Tryed(theme) == false)
				{
					this.SetTry.gameObject.SetActive(true);
				}
				else
				{
					this.SetBuy.gameObject.SetActive(true);
				}
			}
			else
			if(this.unlockTypes[CurrentIndex] == UNLOCK_TYPE.DAILY_CHALLENGE)
			{
				if(CurrentTheme == theme)
				{
					this.SetCurrent.SetActive(true);
				}
				else
				if(PlayerPrefs.GetInt("_unlocked_space_theme_daily_challenge_", 0) == 1)
				{
					this.SetOwn.gameObject.SetActive(true);
				}
				else
				if(Tryed(theme) == false)
				{
					this.SetTryU.gameObject.SetActive(true);
				}
				else
				{
					this.SetBuyU.gameObject.SetActive(true);
				}
			}
		}
	}

	public void OnButtonPressed(string type)
	{
		var index = this.fishEyes.GetCenterIndex();

		if(type.Equals("Buy"))
		{
			var theme = this.themes[index];

			// Only SPACE and WINTER start purchases; any other theme does nothing here.
			if(theme == THEME.SPACE)
				IAPHelper.Purchase(IAPHelper.SPACE_SKU);

			if(theme == THEME.WINTER)
				IAPHelper.Purchase(IAPHelper.WINTER_SKU);
		}

		if(type.Equals("Use"))
		{
			// Saved under the key LoadTheme reads.
			PlayerPrefs.SetString("_current_theme_" , this.themes[index].ToString());

			CurrentTheme = this.themes[index];

			if(Application.loadedLevelName.Equals("GameSimple"))
			{
				HudManager.Instance.LoadSprite();
				NewCityStore.Instance.OnButtonPressed("Close");
				Board.Instance.UpdateAllRenderer();
			}
			else
			{
				// Outside the game scene only the menu art is refreshed, and the store stays open.
				MainMenu.Instance.LoadSprite();
			}
		}

		if(type.Equals("Try"))
		{
			// Not saved, so a later LoadTheme brings back the last choice made with Use.
			CurrentTheme = this.themes[index];
			PlayerPrefs.SetInt("_tryed_theme_" + this.themes[index].ToString() , 1);

			if(Application.loadedLevelName.Equals("GameSimple"))
			{
				HudManager.Instance.LoadSprite();
				NewCityStore.Instance.OnButtonPressed("Close");
				Board.Instance.UpdateAllRenderer();
			}
			else
			{
				MainMenu.SelectedMode = "Normal";
				Application.LoadLevel("GameSimple");
			}
		}
	}

	public static void LoadTheme()
	{
		// Falls back to DEFAULT when nothing is saved; an unknown saved name makes Enum.Parse
		// throw.
		CurrentTheme = (THEME)System.Enum.Parse(typeof(THEME) , PlayerPrefs.GetString("_current_theme_" , THEME.DEFAULT.ToString()));
	}

	public static void Bought(THEME theme)
	{
		PlayerPrefs.SetInt("_own_" + theme.ToString() , 1);
	}

	public bool Owned(THEME theme)
	{
		return PlayerPrefs.GetInt("_own_" + theme.ToString() , 0) == 1;
	}

	public bool Tryed(THEME theme)
	{
		return PlayerPrefs.GetInt("_tryed_theme_" + theme.ToString() , 0) == 1;
	}
}
