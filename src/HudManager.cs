/*
 * Runs the in-game heads-up display. Every frame, Update copies score, level, experience and money
 * from GameStat into text labels, and in blitz mode it also drives a shrinking timer bar and an
 * m:ss clock. Load5x5Board and Load6x6Board swap which board objects are active and record the
 * choice in IsCurrent6x6Board. They then call LoadSprite, which uses that flag and the current
 * store theme to load background and board sprites from Resources. Awake publishes the component
 * as the static Instance, which quest code uses to reach ButtonGoal. Start shows the goal button
 * only in challenge mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudManager : MonoBehaviour
{
    public Text ScoreCounter;
    public Text BestScoreCounter;
    public Text MoneyCounter;

    public Text LevelCounter , LevelCounter3;
    public Text ExpDisplay;

    public TextMesh TurnCounter;

    public Button[] ExtraUI;
    public Button ButtonOptions;
    public Button ButtonCoins;
    public Button ButtonShare;
    public Button ButtonGoal;
    public Button ButtonCityOption;

    public GameObject PreviewNextTile;

    public GameObject ParkingSingle;
    public GameObject ParkingDouble;

    public GameObject BottomBackground;

    public Image NextBillboardBackground;
    public Sprite NextBillboardBackground_Yellow;
    public Sprite NextBillboardBackground_Blue;
    public Sprite NextBillboardBackground_Green;

    public Image BoardImage;
    public Sprite Board5x5;

    public GameObject BoardGameObject;

    public GameObject TopButtons;

    public GameObject TilePreview;

    public Text[] BlizCounters;
    public GameObject BlizBar;
    public GameObject BlizBarPivot;
    /// <summary>
    /// Assigned in Awake, so it is null until this component has awakened, and the last HudManager
    /// to awaken replaces any earlier one.
    /// </summary>
    public static HudManager Instance;
    public GameObject board5x5, board5x5bottom, board6x6, board6x6bottom, deckSlotNormal;

    public Image BackgroundBack, BackgroundFront, Board5x5Image, Board6x6Image;

    public GameObject BottomButtonBar;
    /// <summary>
    /// Set only by Load5x5Board and Load6x6Board. LoadSprite reads it to decide which of the two
    /// board images receives the themed sprite.
    /// </summary>
    public bool IsCurrent6x6Board = false;

    /// <summary>
    /// The three theme checks are independent ifs, so an unlisted theme changes nothing. Only the
    /// image for the active board size is reskinned, and the other keeps whatever sprite it had.
    /// The space theme hides the front background and uses a single back image.
    /// </summary>
    public void LoadSprite()
    {
        if(NewCityStorePanelThemes.CurrentTheme == THEME.DEFAULT)
        {
            BackgroundBack.gameObject.SetActive(true);
            BackgroundFront.gameObject.SetActive(true);
            BackgroundBack.sprite = Resources.Load<Sprite>("Skins/Default/trees_top");
            BackgroundFront.sprite = Resources.Load<Sprite>("Skins/Default/trees_bottom");
            if(IsCurrent6x6Board)
            {
                Board6x6Image.sprite= Resources.Load<Sprite>("Skins/Default/board6x6");

            }
            else
            {
                Board5x5Image.sprite= Resources.Load<Sprite>("Skins/Default/board5x5");

            }
        }

        if (NewCityStorePanelThemes.CurrentTheme == THEME.WINTER)
        {
            BackgroundBack.gameObject.SetActive(true);
            BackgroundFront.gameObject.SetActive(true);

            BackgroundBack.sprite = Resources.Load<Sprite>("Skins/Winter/winter_top");
            BackgroundFront.sprite = Resources.Load<Sprite>("Skins/Winter/winter_bottom");
            if (IsCurrent6x6Board)
            {
                Board6x6Image.sprite = Resources.Load<Sprite>("Skins/Winter/winter_board6x6");

            }
            else
            {
                Board5x5Image.sprite = Resources.Load<Sprite>("Skins/Winter/winter_board5x5");

            }
        }

        if (NewCityStorePanelThemes.CurrentTheme == THEME.SPACE)
        {
            BackgroundBack.gameObject.SetActive(true);
            BackgroundFront.gameObject.SetActive(false);
            BackgroundBack.sprite= Resources.Load<Sprite>("Skins/Space/space");

            if (IsCurrent6x6Board)
            {
                Board6x6Image.sprite = Resources.Load<Sprite>("Skins/Space/space_board6x6");

            }
            else
            {
                Board5x5Image.sprite = Resources.Load<Sprite>("Skins/Space/space_board5x5");

            }
        }
    }

    public void Load5x5Board()
    {
        // The flag must be set before LoadSprite runs, or the sprite would go to the board image
        // that was active before.
        IsCurrent6x6Board = false;
        board5x5.SetActive(true);
        board5x5bottom.SetActive(true);
        board6x6.SetActive(false);
        board6x6bottom.SetActive(false);
        // The 5x5 layout uses full-size deck slots and raises the top buttons to y 0.13, compared
        // with scale 0.8 and y 0.06 for the 6x6 layout.
        deckSlotNormal.transform.localScale = new Vector3(1, 1, 1);
        TopButtons.transform.localPosition = new Vector3(0,0.13f,0);

        LoadSprite();
    }

    public void Load6x6Board()
    {
        IsCurrent6x6Board = true;
        board5x5.SetActive(false);
        board5x5bottom.SetActive(false);
        board6x6.SetActive(true);
        board6x6bottom.SetActive(true);
        deckSlotNormal.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        TopButtons.transform.localPosition = new Vector3(0, 0.06f, 0);
        LoadSprite();
    }
    void Start()
    {
        if (MainMenu.IsChallenge)
        {
            ButtonGoal.gameObject.SetActive(true);
        }
        else
        {
            ButtonGoal.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Concatenating with an empty string turns the integer into its text form.
        ScoreCounter.text = "" + GameStat.Scores;
        TurnCounter.text = "Debug: Turns : " + GameStat.Turns;
        // The chained assignment writes the same level text to both labels.
        LevelCounter3.text =LevelCounter.text= "" + GameStat.Levels; 

        // The label shows experience against the requirement for the current level. For example,
        // Exp 40 with a requirement of 100 displays "( 40/100 )".
        ExpDisplay.text = "( " + GameStat.Exp + "/" + GameStat.CalculateRequireExpForLevel(GameStat.Levels) + " )";
        MoneyCounter.text = "" + GameStat.Money;

        // The bar is shown only in blitz mode, and it is hidden again as soon as the mode changes.
        BlizBar.SetActive(GameLogic.currentGameMode == GameModes.BLITZ);
        if(GameLogic.currentGameMode == GameModes.BLITZ)
        {
            Vector3 scale = BlizBarPivot.transform.localScale;
            // Width is the fraction of time left. For example, 45 seconds left of 90 gives an x
            // scale of 0.5 on the pivot.
            scale.x = GameStat.BlitzTimeRemaining / GameStat.BlitzTimeRemainingStart;
            BlizBarPivot.transform.localScale = scale;

            // For example, 75.4 seconds gives minute 1 and seconds 75 % 60 = 15, which reads
            // "1:15". A value of 65 seconds gives 5 seconds, which is padded to "1:05".
            int minute = Mathf.FloorToInt(GameStat.BlitzTimeRemaining / 60.0f);
            int seconds = Mathf.FloorToInt(GameStat.BlitzTimeRemaining) % 60;
            string minuteText = "" + minute;
            string secondsText = (seconds < 10?"0":"") + seconds;
            string counter = minuteText + ":" + secondsText;
            for(int i=0; i<BlizCounters.Length; i++)
            {
                BlizCounters[i].text = counter;
            }
        }
    }

    /// <summary>
    /// Null entries in ExtraUI are skipped. Only interactable is toggled here, so the buttons stay
    /// visible in both this method and HideExtraUI.
    /// </summary>
    public void ShowExtraUI()
    {
        foreach (Button ui in ExtraUI)
        {
            if (ui != null)
            {
                ui.interactable = true;
            }
        }
    }

    public void HideExtraUI()
    {
        foreach (Button ui in ExtraUI)
        {
            if (ui != null)
            {
                ui.interactable = false;
            }
        }
    }

    /// <summary>
    /// Both activates the button and makes it clickable, in case it had been hidden or disabled.
    /// </summary>
    public void ShowOptionButton()
    {
        ButtonOptions.interactable = true;
        ButtonOptions.gameObject.SetActive(true);
    }

    /// <summary>
    /// Industrial, commercial and residential tiles map to the yellow, blue and green backgrounds.
    /// Any other tile type leaves the current sprite in place.
    /// </summary>
    public void SetBillboardType(TILE_TYPE tileType)
    {
        if (tileType == TILE_TYPE.ind)
        {
            NextBillboardBackground.sprite = NextBillboardBackground_Yellow;
        }
        if (tileType == TILE_TYPE.com)
        {
            NextBillboardBackground.sprite = NextBillboardBackground_Blue;
        }
        if (tileType == TILE_TYPE.res)
        {
            NextBillboardBackground.sprite = NextBillboardBackground_Green;
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}
