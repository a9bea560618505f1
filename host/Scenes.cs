// Stand-in for the Unity scene files: builds each scene's objects and Inspector values.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// The object is parented with worldPositionStays false and then given a local position, so x,
    /// y and z are relative to the parent.
    /// </summary>
    public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }
    /// <summary>
    /// Creates a root object with the given name and adds the script to it.
    /// </summary>
    public static T Add<T>(string name) where T : Component { return Engine.AddScript<T>(Go(name)); }
    /// Creates the child path (a/b/c) under parent, adding the components to its last object.
    public static GameObject Path(Transform parent, string path, params Type[] comps)
    {
        // Segments that already exist are reused through Find. So "Drag/Image" and
        // "Drag/Background" share one Drag child.
        foreach (string n in path.Split('/')) parent = (parent.Find(n) ?? Go(n, parent).transform);
        foreach (Type t in comps) parent.gameObject.AddComponent(t);
        return parent.gameObject;
    }
    /// Empties fields that the scene leaves unset (placeholders would change the script's behaviour); their placeholder objects stay inactive.
    public static T Unset<T>(T c, params string[] fields) where T : Component
    {
        // The placeholder is deactivated before the field is set to null, because its reference is
        // lost after that. Each named field must hold a Component.
        foreach (string f in fields) { ((Component)Field(c, f)).gameObject.SetActive(false); typeof(T).GetField(f).SetValue(c, null); }
        return c;
    }
    /// Sets the named GameObject fields (all of them if none named) inactive, as the scene saves them.
    public static void Hidden(Component c, params string[] fields)
    {
        // With no names given, every public GameObject field is hidden, and each one must hold an
        // object.
        foreach (var f in c.GetType().GetFields())
            if (f.FieldType == typeof(GameObject) && (fields.Length == 0 || Array.IndexOf(fields, f.Name) >= 0)) ((GameObject)f.GetValue(c)).SetActive(false);
    }
    /// <summary>
    /// Adds a new Text component to the object and sets its text.
    /// </summary>
    public static void Label(GameObject go, string text) { go.AddComponent<Text>().text = text; }
    /// Gives the named GameObject fields a Text reading the field's name, as their button or panel shows.
    public static void Labels(Component c, params string[] fields) { foreach (string f in fields) Label((GameObject)Field(c, f), f); }
    /// Moves the named fields' objects (or arrays of them) under the root field's object.
    public static void Inside(Component c, string root, params string[] fields)
    {
        // A field holding an array moves every element; otherwise the single GameObject or
        // Component is moved. worldPositionStays is false, so local positions are kept under the
        // new parent.
        foreach (string f in fields)
            foreach (object o in Field(c, f) as Array ?? new[] { Field(c, f) })
                (o is GameObject g ? g.transform : ((Component)o).transform).SetParent(((GameObject)Field(c, root)).transform, false);
    }
    /// <summary>
    /// Looks the field up by name with Type.GetField, which finds public fields only.
    /// </summary>
    static object Field(Component c, string f) { return c.GetType().GetField(f).GetValue(c); }
    /// <summary>
    /// Creates n children of owner named name0 to name(n−1), each with a T added. For example,
    /// Many&lt;Text&gt;(shop, "coins", 5) gives coins0 to coins4.
    /// </summary>
    public static T[] Many<T>(Component owner, string name, int n) where T : Component
    {
        T[] a = new T[n];
        for (int i = 0; i < n; i++) a[i] = Engine.AddScript<T>(Go(name + i, owner.transform));
        return a;
    }

    public static void Register()
    {
        // Splash holds a camera, the SplashScene, and one object that carries both
        // NativeNotificationListener and PushNotificationHelper.
        Engine.RegisterScene("Splash", () => { Camera(); Add<SplashScene>("SplashScene"); Engine.AddScript<PushNotificationHelper>(Add<NativeNotificationListener>("NativeNotificationListener").gameObject); });
        Engine.RegisterScene("AnimationScene", () => Camera());
        Engine.RegisterScene("Menu", () =>
        {
            Camera();
            MainMenu mm = Add<MainMenu>("MainMenu"); // its Awake runs first, as the scene's script order has it
            Common();
            // The lock popup starts hidden and reads "Unlocked at level 8".
            Hidden(mm, "ChallengeLockPopup");
            Label(mm.ChallengeLockPopup, "Unlocked at level 8");
            LockedLevelToast toast = Add<LockedLevelToast>("LockedLevelToast");
            // The toast's text and textLevel objects are moved under its Holder.
            Inside(toast, "Holder", "text", "textLevel");
            // Each mode button calls OnButtonPressed with its own mode name. Its child, named
            // after the mode plus "Locked", holds a LockedLevelInfo for the mode's feature, and
            // tapping that child shows the toast with it. A foreach variable is new on each pass,
            // so every lambda keeps its own mode and info.
            foreach (var (mode, feature) in new[] { ("Blitz", UNLOCK_FEATURES.Mode_Blitz), ("Zen", UNLOCK_FEATURES.Mode_Zen), ("Arcade", UNLOCK_FEATURES.Mode_Arcade) })
            {
                GameObject b = Go(mode, mm.transform), locked = Go(mode + "Locked", b.transform);
                b.AddComponent<Button>().onClick.AddListener(() => mm.OnButtonPressed(mode));
                LockedLevelInfo info = locked.AddComponent<LockedLevelInfo>();
                info.feature = feature;
                locked.AddComponent<Button>().onClick.AddListener(() => toast.Show(info));
            }
            Add<CityName>("CityName");
            Add<MenuCheats>("MenuCheats");
            Add<PanelStats>("PanelStats");
            PanelAbout about = Add<PanelAbout>("PanelAbout");
            Hidden(about, "Panel");
            Label(about.Panel, "PanelAbout");
        });
        Engine.RegisterScene("GameSimple", Game);
    }

    /// <summary>
    /// The camera sits at z −10 with the MainCamera tag, so Camera.main returns it for the
    /// screen-point conversions.
    /// </summary>
    static void Camera()
    {
        GameObject c = Go("Main Camera", null, 0, 0, -10);
        c.tag = "MainCamera";
        c.AddComponent<Camera>();
    }

    /// Scripts whose Instance or IsVisible both scenes' scripts use.
    static void Common()
    {
        // A SoundManager is added only when no instance exists, so loading the scene again does
        // not add a second one.
        if (!SoundManager.Instance) Add<SoundManager>("SoundManager");
        TextPopupManager tp = Go("TextPopupManager").AddComponent<TextPopupManager>();
        // The popup template is assigned before Fill runs on the manager.
        tp.prefab = Go("TextPopup", tp.transform);
        tp.prefab.AddComponent<TextMesh>();
        Engine.Fill(tp);
        // The toast manager starts with an empty ToastInfos array.
        Add<ToastManager>("ToastManager").ToastInfos = new ToastInfo[0];
        PopUps pop = Add<PopUps>("PopUps");
        // Every public GameObject field of PopUps starts inactive. Their text objects are then
        // moved under their panels, and the warning and tip popups are labelled with their own
        // field names.
        Hidden(pop);
        Inside(pop, "PanelPowerupLocked", "PanelPowerupLockedText");
        Inside(pop, "PanelCoins", "FreeGiftCoinCountText");
        Inside(pop, "WatchVideoPopup", "RetryTimeLimitText", "RetryTimeLimitBar");
        Labels(pop, "MoveableWarningPopup", "PowerupWarningPopup", "PanelTipCrane", "PanelTipHammer", "PanelTipShuffle");
        Add<ADS>("ADS");
        // The IAPHelper is added only when none exists. It is created through
        // Add<DontDestrotOnLoad>, so it sits on that object.
        if (!UnityEngine.Object.FindObjectOfType<IAPHelper>()) Add<DontDestrotOnLoad>("IAPHelper").gameObject.AddComponent<IAPHelper>();
        NewCityStore store = Go("NewCityStore").AddComponent<NewCityStore>();
        store.panel = Go("panel", store.transform);
        // The store panel starts hidden, and both sub-panels are created under it.
        store.panel.SetActive(false);
        NewCityStorePanelThemes th = Go("panelThemes", store.panel.transform).AddComponent<NewCityStorePanelThemes>();
        th.themes = new List<THEME> { THEME.DEFAULT, THEME.WINTER, THEME.SPACE };
        // The three lists line up by index. A literal 0 converts to the enum's zero value, so
        // DEFAULT and WINTER use that unlock type, and SPACE uses DAILY_CHALLENGE.
        th.unlockTypes = new List<NewCityStorePanelThemes.UNLOCK_TYPE> { 0, 0, NewCityStorePanelThemes.UNLOCK_TYPE.DAILY_CHALLENGE };
        th.sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        th.fishEyes = Path(th.transform, "fishEyes", typeof(RectTransform), typeof(FishEyes)).GetComponent<FishEyes>();
        NewCityStorePanelDisasters di = Go("panelDisasters", store.panel.transform).AddComponent<NewCityStorePanelDisasters>();
        di.diasasters = new List<DISASTERS> { DISASTERS.METEOR, DISASTERS.DINO };
        // METEOR takes the zero unlock type and DINO takes SCORE_5000, and there are two sprites
        // to match the two disasters.
        di.unlockTypes = new List<NewCityStorePanelDisasters.UNLOCK_TYPE> { 0, NewCityStorePanelDisasters.UNLOCK_TYPE.SCORE_5000 };
        di.sprites = new List<Sprite> { new Sprite(), new Sprite() };
        di.fishEyes = Path(di.transform, "fishEyes", typeof(RectTransform), typeof(FishEyes)).GetComponent<FishEyes>();
        store.panelThemes = th; store.panelDisasters = di;
        // Fill runs only after the lists, fishEyes and sub-panel references are all set. The
        // store's own Fill runs last.
        Engine.Fill(th); Engine.Fill(di); Engine.Fill(th.fishEyes); Engine.Fill(di.fishEyes); Engine.Fill(store);
        Inside(store, "panel", "TextScore", "TextLevel", "TextMoney");
        Labels(th, "SetTry", "SetBuy", "SetOwn", "SetCurrent", "SetTryU", "SetBuyU");
        Labels(di, "SetTry", "SetBuy", "SetOwn", "SetCurrent", "SetTryU", "SetBuyU");
        // Each fish-eye gets a Prev button (x = −2) and a Next button (x = 2) under the panel that
        // holds it. A click passes OnClick a pointer event at the screen point of world position
        // (x, 0, 0).
        foreach (var (name, eyes) in new[] { ("Themes", th.fishEyes), ("Disasters", di.fishEyes) })
            foreach (int x in new[] { -2, 2 })
                Go(name + (x < 0 ? "Prev" : "Next"), eyes.transform.parent).AddComponent<Button>().onClick.AddListener(() =>
                    eyes.OnClick(new UnityEngine.EventSystems.PointerEventData { position = UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(x, 0, 0)) }));
        CoinShop shop = Add<CoinShop>("CoinShop");
        // Five slots, with the text arrays and the three number arrays below lining up by index.
        shop.SlotCount = 5;
        shop.textCoins = Many<Text>(shop, "coins", 5);
        shop.textDiscounts = Many<Text>(shop, "discount", 5);
        // What IAPHelper.OnProductConsumed pays and logs as spent for each SKU; the saving is against the smallest pack's rate.
        shop.coins = new[] { 200, 530, 1150, 2450, 6500 };
        // Discount = 1 − price × (smallest pack's coins per unit of price) / coins. For example,
        // 10 buying 1150 coins at the 100-per-unit rate of the smallest pack gives 1 − 1000/1150 ≈
        // 13%.
        shop.discounts = new[] { 0, 6, 13, 18, 23 };
        shop.price = new[] { 2, 5, 10, 20, 50 };
        Inside(shop, "Root", "textCoins", "textDiscounts");
        Inside(Add<MorePowerupUI>("MorePowerupUI"), "Root", "titleText", "titleBody", "coinText", "costText");
        PanelOptions opt = Add<PanelOptions>("PanelOptions");
        Hidden(opt, "Panel");
        Label(opt.Panel, "PanelOptions");
        Inside(opt, "Panel", "toggleMusic", "toggleSound", "toggleNumbers", "toggleVibration");
        // The true argument includes inactive children, which is needed because Panel was just
        // hidden. Each toggle's on and off buttons are labelled with its name.
        foreach (ToggleUI t in opt.Panel.GetComponentsInChildren<ToggleUI>(true)) { Label(t.ButtonOn, t.name + " on"); Label(t.ButtonOff, t.name + " off"); }
        PanelHowToPlay how = Add<PanelHowToPlay>("PanelHowToPlay");
        // Three markers, texts and images, each as a Button.
        how.markers = Many<Button>(how, "marker", 3);
        how.texts = Many<Button>(how, "text", 3);
        how.images = Many<Button>(how, "image", 3);
        Label(how.Root, "PanelHowToPlay");
        // These two panels share the same field layout. The coin count is moved into PanelCoins
        // before PanelCoins moves into Root, so it ends up nested under Root. Root is then
        // labelled with the class name and hidden.
        foreach (Component c in new Component[] { Add<PanelFreeGift>("PanelFreeGift"), Add<PanelReviewPrompt>("PanelReviewPrompt") })
        {
            Inside(c, "PanelCoins", "FreeGiftCoinCountText");
            Inside(c, "Root", "PanelCoins", "PanelCrane", "PanelHammer", "PanelShuffle");
            Labels(c, "PanelCrane", "PanelHammer", "PanelShuffle");
            Label((GameObject)Field(c, "Root"), c.GetType().Name);
            Hidden(c, "Root");
        }
        foreach (Component c in new Component[] { Add<PanelFreeGiftReminder>("PanelFreeGiftReminder"), Add<PanelRateGame>("PanelRateGame") })
        {
            Label((GameObject)Field(c, "Root"), c.GetType().Name);
            Hidden(c, "Root");
        }
        Hidden(Add<PanelRewardSuccess>("PanelRewardSuccess"), "Root");
        PanelPopup popup = Add<PanelPopup>("PanelPopup");
        Hidden(popup, "Panel");
        // The popup panel is labelled with the name of its type value.
        Label(popup.Panel, popup.type.ToString());
        Inside(Add<ChallengeMenu>("ChallengeMenu"), "Root", "textEndTimer", "textGameMode", "textReward", "textGoal_Create", "textStatus_Create", "textGoal_Score", "textStatus_Score");
        // ChangeAnimation is placed on a Fader/ChangeAnimation child that has a RectTransform and
        // an Image.
        Engine.AddScript<ChangeAnimation>(Path(Go("Fader").transform, "ChangeAnimation", typeof(RectTransform), typeof(Image)));
        Add<LevelUnlocksManager>("LevelUnlocksManager");
        QuestMenu qm = Add<QuestMenu>("QuestMenu");
        // Three rows of quest text: description, progress and gold.
        qm.DescriptionText = Many<Text>(qm, "desc", 3);
        qm.ProgressText = Many<Text>(qm, "progress", 3);
        qm.GoldText = Many<Text>(qm, "gold", 3);
        Add<UnlockRequirement>("UnlockRequirement");
        Hidden(Add<SimpleTutorial>("SimpleTutorial"));
    }

    /// <summary>
    /// Camera and Common run first, so the shared managers exist before the board and game objects
    /// are built.
    /// </summary>
    static void Game()
    {
        Camera();
        Common();
        Board board = Go("Board").AddComponent<Board>();
        // The board is scaled 5 × 5 and has a renderer. Its Board reference is set on GameManager
        // before Fill runs.
        board.transform.localScale = new Vector3(5, 5, 1);
        board.gameObject.AddComponent<Renderer>();
        board.TilePaddingRatio = 0.1f;
        board.ShowBoard = true;
        GameManager gm = Go("GameManager").AddComponent<GameManager>();
        gm.Board = board;
        Engine.Fill(gm);
        Add<GameLogic>("GameLogic");
        // InputManager sits at z −5, between the camera at −10 and the scene at 0. It is scaled
        // 100 × 100 and has a box collider.
        GameObject input = Go("InputManager", null, 0, 0, -5);
        input.transform.localScale = new Vector3(100, 100, 1);
        input.AddComponent<BoxCollider>();
        Engine.AddScript<InputManager>(input);

        // Deck slot positions line up with the names by index: Normal at x 0, Next at −3, Parking
        // at 3 and ParkingExtra at 5, all at y −4.
        float[] xs = { 0, -3, 3, 5 };
        string[] names = { "DeckSlotNormal", "DeckSlotNext", "DeckSlotParking", "DeckSlotParkingExtra" };
        for (int i = 0; i < 4; i++)
        {
            GameObject d = Go(names[i], null, xs[i], -4);
            d.AddComponent<BoxCollider>();
            Path(d.transform, "Drag/Image", typeof(Renderer));
            Path(d.transform, "Drag/Background", typeof(Renderer));
            DeckSlot ds = d.AddComponent<DeckSlot>();
            ds.TileBackBoarder = Path(d.transform, "TileBackBoarder", typeof(SpriteRenderer));
            Engine.Fill(ds);
        }
        // Power-up buttons sit at x −3, −1, 1 and 3 (from −3 + 2i) at y −6, with types and names
        // lining up by index. Each click calls that slot's OnButtonPresssed.
        POWER_UP_TYPE[] types = { POWER_UP_TYPE.POWER_UP_STAR, POWER_UP_TYPE.POWER_UP_CRANE, POWER_UP_TYPE.POWER_UP_BULLDOZER, POWER_UP_TYPE.POWER_UP_SHUFFLE };
        string[] pnames = { "Star", "Crane", "Bulldozer", "Shuffle" };
        for (int i = 0; i < 4; i++)
        {
            GameObject p = Go(pnames[i], null, -3 + 2 * i, -6);
            Button b = p.AddComponent<Button>();
            p.AddComponent<CanvasGroup>();
            Path(p.transform, "PowerupIcon", typeof(Button), typeof(CanvasGroup));
            PowerUpSlot s = Engine.AddScript<PowerUpSlot>(p);
            s.PowerUpType = types[i];
            b.onClick.AddListener(s.OnButtonPresssed);
        }
        // The undo button sits at (−5, −6), left of the power-ups, and calls OnButtonPressed when
        // clicked.
        UndoButton undo = Go("UndoButton", null, -5, -6).AddComponent<UndoButton>();
        undo.gameObject.AddComponent<Button>().onClick.AddListener(undo.OnButtonPressed);
        Engine.Fill(undo);
        TilePreview tpv = Go("TilePreview", null, 0, 4).AddComponent<TilePreview>();
        tpv.gameObject.AddComponent<Renderer>();
        // Each of the four preview slots gets a Tile and a TileBack renderer under Container.
        foreach (string s in new[] { "Slot1", "Slot2", "Slot3", "TileResultSlot" })
        {
            Path(tpv.transform, "Container/" + s + "/Tile", typeof(Renderer));
            Path(tpv.transform, "Container/" + s + "/TileBack", typeof(Renderer));
        }
        Engine.Fill(tpv);
        HudManager hud = Add<HudManager>("HudManager");
        hud.ExtraUI = new Button[0];
        // No extra UI buttons, and a single Blitz counter text.
        hud.BlizCounters = Many<Text>(hud, "BlitzCounter", 1);
        MatchCitySettings mcs = Add<MatchCitySettings>("MatchCitySettings");
        // The three basic building types each get a colour, and tile history is limited to 1.
        mcs.MaxTileHistory = 1;
        mcs.tileSettings = new[] {
            new TileSettings { type = TILE_TYPE.ind, color = new Color(1, 0.9f, 0.3f) },
            new TileSettings { type = TILE_TYPE.com, color = new Color(0.3f, 0.5f, 1) },
            new TileSettings { type = TILE_TYPE.res, color = new Color(0.4f, 0.9f, 0.4f) } };
        Add<CoinSpawner>("CoinSpawner");
        Add<PowerUpRewardManager>("PowerUpRewardManager");
        Add<QuestManager>("QuestManager");

        TutorialWalkthrough tw = Go("TutorialWalkthrough").AddComponent<TutorialWalkthrough>();
        // Only tutorialNew gets steps (23 of them); the other tutorials get empty step arrays.
        tw.tutorialNew = Tutorial<TutorialNew>(tw, 23);
        tw.tutorialLegacy = Tutorial<TutorialLegacy>(tw, 0);
        tw.tutorial4a1 = Tutorial<Tutorial4a1>(tw, 0);
        tw.tutorial4a2 = Tutorial<Tutorial4a2>(tw, 0);
        tw.tutorial4a3 = Tutorial<Tutorial4a3>(tw, 0);
        tw.tutorial4a4 = Tutorial<Tutorial4a4>(tw, 0);
        tw.tutorial4b1 = Tutorial<Tutorial4b1>(tw, 0);
        tw.tutorial4b2 = Tutorial<Tutorial4b2>(tw, 0);
        tw.tutorial4b3 = Tutorial<Tutorial4b3>(tw, 0);
        tw.tutorial4b4 = Tutorial<Tutorial4b4>(tw, 0);
        GameObject misc = Go("TutorialMisc");
        // The nine cover objects are created inactive before TutorialMisc is added to their
        // parent.
        foreach (string c in new[] { "CoverCross", "CoverFull", "CoverUndo", "CoverMatch3", "CoverMatch5", "CoverStarMatch", "CoverEverything", "CoverParking", "CoverPowerup" })
            Go(c, misc.transform).SetActive(false);
        Engine.AddScript<TutorialMisc>(misc);

        GameOverShareMenu share = Add<GameOverShareMenu>("GameOverShareMenu");
        // The share panel's text objects are moved under panelShare, and the game-over menu is
        // then pointed at this share menu.
        Inside(share, "panelShare", "textDate", "textHeader", "textBody", "textImageInfo", "textMisc");
        GameOverMenu over = Go("GameOverMenu").AddComponent<GameOverMenu>();
        over.PanelShare = share;
        over.Panel = Go("Panel", over.transform);
        over.Panel.AddComponent<FadeScript>();
        Engine.Fill(over);
        // This runs after Fill. The node prefab gets an Image, and both sprite fields share one
        // array holding a single sprite.
        over.confetteSpawner.NodePrefab.AddComponent<Image>();
        over.confetteSpawner.CubeSprites = over.confetteSpawner.StraightSprites = new[] { new Sprite() };
        Inside(over, "Panel", "Body", "ButtonRebuild", "ButtonDestroy", "ButtonEarnCoins", "ButtonFreeGift", "TipText", "TextBonus", "TextLevel", "BestScoreText", "FreeCoinTimerText", "BarPivot");
        Add<AdsorbAdsManager>("AdsorbAdsManager");
        Add<ShareMenu>("ShareMenu");
    }

    /// <summary>
    /// Creates T on an object named after its class under the walkthrough, with the given number of
    /// inactive Step children, each carrying a FadeScript.
    /// </summary>
    static T Tutorial<T>(TutorialWalkthrough tw, int steps) where T : TutorialBase
    {
        T t = Engine.AddScript<T>(Go(typeof(T).Name, tw.transform));
        t.TutorialSteps = new GameObject[steps];
        for (int i = 0; i < steps; i++)
        {
            GameObject s = Go("Step" + i, t.transform);
            s.AddComponent<FadeScript>();
            s.SetActive(false);
            t.TutorialSteps[i] = s;
        }
        return t;
    }
}
