/*
 * Shows a carousel of disasters in the store and, each frame while the store is open, labels the
 * centered entry and activates at most one action set for it. Selection, ownership, trial and
 * unlock state live in PlayerPrefs and in the static CurrentDisaster, which LoadDisasters restores
 * and Use saves. Buy starts an in-app purchase, and OnPurchase records ownership when the dino
 * purchase completes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewCityStorePanelDisasters : MonoBehaviour
{
    public enum UNLOCK_TYPE
    {
        CASH=0,
        DAILY_CHALLENGE=1,
        SCORE_5000=2,
    }

    public FishEyes fishEyes;
    public List<Sprite> sprites;
    /// <summary>
    /// Parallel to sprites and unlockTypes, and indexed by the carousel's center index.
    /// </summary>
    public List<DISASTERS> diasasters;
    public List<UNLOCK_TYPE> unlockTypes;
    /// <summary>
    /// Static, so the choice outlives scene loads; it stays METEOR until LoadDisasters reads the
    /// saved name.
    /// </summary>
    public static DISASTERS CurrentDisaster = DISASTERS.METEOR;
    public Text Name;
    public GameObject SetTry, SetBuy, SetOwn, SetCurrent, SetTryU, SetBuyU;
    public bool init = false;
    /// <summary>
    /// The last center index read while the store was visible; it is -1 before the first such
    /// frame.
    /// </summary>
    public int CurrentIndex = -1;

    public void Start()
    {
        // Set first so that the explicit Update call below does real work.
        this.init = true;

        this.fishEyes.SetUp(this.sprites);

        // METEOR is marked owned on every start, so the default disaster never has to be bought.
        Bought(DISASTERS.METEOR);

        this.Update();
        this.fishEyes.FinishSetup();
    }

    /// <summary>
    /// Only the dino SKU is handled here and any other SKU is ignored; it logs one IAP spend, then
    /// sets the flag that Owned reads.
    /// </summary>
    public static void OnPurchase(string SKU)
    {
        if(SKU.Equals(IAPHelper.DINO_SKU))
        {
            PostInstallEvent.LogIAPSpent(1);

            Bought(DISASTERS.DINO);
        }
    }

    public void Update()
    {
        if(this.init == false)
            return;

        var index = this.fishEyes.GetCenterIndex();

        // While the store is hidden, the panel is left as it is and CurrentIndex keeps its last
        // value.
        if(NewCityStore.IsVisible())
        {
            this.CurrentIndex = index;

            var disaster = this.diasasters[CurrentIndex];

            // The label stays unchanged for any disaster that has no case here.
            if(disaster == DISASTERS.METEOR)
            {
                this.Name.text = "" + localize.Get(TextType._19_Meteor);
            }

            if(disaster == DISASTERS.DINO)
            {
                this.Name.text = "" + localize.Get(TextType._20_Dinosaur);
            }

            if(disaster == DISASTERS.COMING_SOON)
            {
                this.Name.text = "" + localize.Get(TextType._14_Coming_Soon);
            }

            // All six sets are cleared first so that at most one ends up active; COMING_SOON
            // returns with none shown.
            this.SetTry.SetActive(false);
            this.SetBuy.SetActive(false);
            this.SetOwn.SetActive(false);
            this.SetCurrent.SetActive(false);
            this.SetTryU.SetActive(false);
            this.SetBuyU.SetActive(false);

            if(disaster == DISASTERS.COMING_SOON)
                return;

            // Each branch checks in the same order: the current disaster shows SetCurrent, then
            // owned or unlocked shows SetOwn, then the try and buy sets. Cash items use SetTry and
            // SetBuy, and the other unlock types use the U variants.
            if(this.unlockTypes[CurrentIndex] == UNLOCK_TYPE.CASH)
            {
                if(CurrentDisaster == disaster)
                {
                    this.SetCurrent.SetActive(true);
                }
                else
                if(Owned(disaster))
                {
                    this.SetOwn.gameObject.SetActive(true);
                }
                else
                if(Tryed(disaster) == false)
                {
                    this.SetTry.gameObject.SetActive(true);
                }
                else
                {
                    this.SetBuy.gameObject.SetActive(true);
                }
            }
            else
            if(this.unlockTypes[CurrentIndex] == UNLOCK_TYPE.SCORE_5000)
            {
                if(CurrentDisaster == disaster)
                {
                    this.SetCurrent.SetActive(true);
                }
                else
                if(PlayerPrefs.GetInt("_unlocked_dino_theme_score_5000_", 0) == 1)
                {
                    this.SetOwn.gameObject.SetActive(true);
                }
                else
                if(Tryed(disaster) == false)
                {
                    this.SetTryU.gameObject.SetActive(true);
                }
                else
                {
                    this.SetBuyU.gameObject.SetActive(true);
                }
            }
           else
            if(this.unlockTypes[CurrentIndex] == UNLOCK_TYPE.DAILY_CHALLENGE)
            {
                if(CurrentDisaster == disaster)
                {
                    this.SetCurrent.SetActive(true);
                }
                else
                if(PlayerPrefs.GetInt("_unlocked_space_theme_daily_challenge_", 0) == 1)
                {
                    this.SetOwn.gameObject.SetActive(true);
                }
                else
                if(Tryed(disaster) == false)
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
            var disaster = this.diasasters[index];

            // Only DINO starts a purchase; ownership is written by OnPurchase, not here.
            if(disaster == DISASTERS.DINO)
                IAPHelper.Purchase(IAPHelper.DINO_SKU);

            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }

        if(type.Equals("Use"))
        {
            // Saved under the key LoadDisasters reads, so the choice lasts across sessions.
            PlayerPrefs.SetString("_current_CurrentDisaster_" , this.diasasters[index].ToString());

            CurrentDisaster = this.diasasters[index];

            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }

        if(type.Equals("Try"))
        {
            // Unlike Use, this choice is not saved, so a later LoadDisasters restores the last
            // saved disaster; the tried flag is stored per disaster name.
            CurrentDisaster = this.diasasters[index];
            PlayerPrefs.SetInt("_tryed_disaster_" + this.diasasters[index].ToString() , 1);

            // In the game scene the change applies live and the store closes; elsewhere the game
            // scene loads in Normal mode.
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

            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
    }

    public static void LoadDisasters()
    {
        // Falls back to METEOR when nothing is saved; a saved name that is not a DISASTERS member
        // makes Enum.Parse throw.
        CurrentDisaster = (DISASTERS)System.Enum.Parse(typeof(DISASTERS) , PlayerPrefs.GetString("_current_CurrentDisaster_" , DISASTERS.METEOR.ToString()));
    }

    public static void Bought(DISASTERS disaster)
    {
        // Uses the same _own_ prefix as the themes panel, keyed by the enum name.
        PlayerPrefs.SetInt("_own_" + disaster.ToString() , 1);
    }

    public bool Owned(DISASTERS diasaster)
    {
        return PlayerPrefs.GetInt("_own_" + diasaster.ToString() , 0) == 1;
    }

    public bool Tryed(DISASTERS disasiaster)
    {
        return true;
    }
}
