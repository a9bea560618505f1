// Stand-in for the Unity scene files: builds each scene's objects and Inspector values.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }
    public static T Add<T>(string name) where T : Component { return Engine.AddScript<T>(Go(name)); }
    /// Creates the child path (a/b/c) under parent, adding the components to its last object.
    public static GameObject Path(Transform parent, string path, params Type[] comps)
    {
        foreach (string n in path.Split('/')) parent = (parent.Find(n) ?? Go(n, parent).transform);
        foreach (Type t in comps) parent.gameObject.AddComponent(t);
        return parent.gameObject;
    }
    /// Empties fields that the scene leaves unset (placeholders would change the script's behaviour).
    public static T Unset<T>(T c, params string[] fields) where T : Component
    {
        foreach (string f in fields) typeof(T).GetField(f).SetValue(c, null);
        return c;
    }
    /// Sets the named GameObject fields (all of them if none named) inactive, as the scene saves them.
    public static void Hidden(Component c, params string[] fields)
    {
        foreach (var f in c.GetType().GetFields())
            if (f.FieldType == typeof(GameObject) && (fields.Length == 0 || Array.IndexOf(fields, f.Name) >= 0)) ((GameObject)f.GetValue(c)).SetActive(false);
    }
    public static T[] Many<T>(Component owner, string name, int n) where T : Component
    {
        T[] a = new T[n];
        for (int i = 0; i < n; i++) a[i] = Engine.AddScript<T>(Go(name + i, owner.transform));
        return a;
    }

    public static void Register()
    {
        Engine.RegisterScene("Splash", () => { Camera(); Add<SplashScene>("SplashScene"); });
        Engine.RegisterScene("AnimationScene", () => Camera());
        Engine.RegisterScene("Menu", () =>
        {
            Camera();
            Common();
            Add<MainMenu>("MainMenu");
            Add<CityName>("CityName");
            Add<PanelStats>("PanelStats");
            Add<PanelAbout>("PanelAbout");
        });
        Engine.RegisterScene("GameSimple", Game);
    }

    static void Camera()
    {
        GameObject c = Go("Main Camera", null, 0, 0, -10);
        c.tag = "MainCamera";
        c.AddComponent<Camera>();
    }

    /// Scripts whose Instance or IsVisible both scenes' scripts use.
    static void Common()
    {
        if (!SoundManager.Instance) Add<SoundManager>("SoundManager");
        TextPopupManager tp = Go("TextPopupManager").AddComponent<TextPopupManager>();
        tp.prefab = Go("TextPopup", tp.transform);
        tp.prefab.AddComponent<TextMesh>();
        Engine.Fill(tp);
        Add<ToastManager>("ToastManager").ToastInfos = new ToastInfo[0];
        Hidden(Add<PopUps>("PopUps"));
        Add<ADS>("ADS");
        NewCityStore store = Go("NewCityStore").AddComponent<NewCityStore>();
        store.panel = Go("panel", store.transform);
        store.panel.SetActive(false);
        NewCityStorePanelThemes th = Go("panelThemes", store.panel.transform).AddComponent<NewCityStorePanelThemes>();
        th.themes = new List<THEME> { THEME.DEFAULT, THEME.WINTER, THEME.SPACE };
        th.unlockTypes = new List<NewCityStorePanelThemes.UNLOCK_TYPE> { 0, 0, 0 };
        th.sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        th.fishEyes = Path(th.transform, "fishEyes", typeof(RectTransform), typeof(FishEyes)).GetComponent<FishEyes>();
        NewCityStorePanelDisasters di = Go("panelDisasters", store.panel.transform).AddComponent<NewCityStorePanelDisasters>();
        di.diasasters = new List<DISASTERS> { DISASTERS.METEOR, DISASTERS.DINO };
        di.unlockTypes = new List<NewCityStorePanelDisasters.UNLOCK_TYPE> { 0, 0 };
        di.sprites = new List<Sprite> { new Sprite(), new Sprite() };
        di.fishEyes = Path(di.transform, "fishEyes", typeof(RectTransform), typeof(FishEyes)).GetComponent<FishEyes>();
        store.panelThemes = th; store.panelDisasters = di;
        Engine.Fill(th); Engine.Fill(di); Engine.Fill(th.fishEyes); Engine.Fill(di.fishEyes); Engine.Fill(store);
        CoinShop shop = Add<CoinShop>("CoinShop");
        shop.SlotCount = 5;
        shop.textCoins = Many<Text>(shop, "coins", 5);
        shop.textDiscounts = Many<Text>(shop, "discount", 5);
        shop.coins = new[] { 100, 250, 600, 1500, 4000 };
        shop.discounts = new[] { 0, 10, 20, 30, 40 };
        shop.price = new[] { 1, 2, 4, 8, 16 };
        Add<MorePowerupUI>("MorePowerupUI");
        Hidden(Add<PanelOptions>("PanelOptions"), "Panel");
        PanelHowToPlay how = Add<PanelHowToPlay>("PanelHowToPlay");
        how.markers = Many<Button>(how, "marker", 3);
        how.texts = Many<Button>(how, "text", 3);
        how.images = Many<Button>(how, "image", 3);
        Hidden(Add<PanelFreeGift>("PanelFreeGift"), "Root");
        Hidden(Add<PanelFreeGiftReminder>("PanelFreeGiftReminder"), "Root");
        Hidden(Add<PanelRateGame>("PanelRateGame"), "Root");
        Hidden(Add<PanelReviewPrompt>("PanelReviewPrompt"), "Root");
        Hidden(Add<PanelRewardSuccess>("PanelRewardSuccess"), "Root");
        Hidden(Add<PanelPopup>("PanelPopup"), "Panel");
        Add<ChallengeMenu>("ChallengeMenu");
        Add<LevelUnlocksManager>("LevelUnlocksManager");
        QuestMenu qm = Add<QuestMenu>("QuestMenu");
        qm.DescriptionText = Many<Text>(qm, "desc", 3);
        qm.ProgressText = Many<Text>(qm, "progress", 3);
        qm.GoldText = Many<Text>(qm, "gold", 3);
        Add<UnlockRequirement>("UnlockRequirement");
        Add<SimpleTutorial>("SimpleTutorial");
    }

    static void Game()
    {
        Camera();
        Common();
        Board board = Go("Board").AddComponent<Board>();
        board.transform.localScale = new Vector3(5, 5, 1);
        board.gameObject.AddComponent<Renderer>();
        board.TilePaddingRatio = 0.1f;
        board.ShowBoard = true;
        GameManager gm = Go("GameManager").AddComponent<GameManager>();
        gm.Board = board;
        Engine.Fill(gm);
        Add<GameLogic>("GameLogic");
        GameObject input = Go("InputManager", null, 0, 0, -5);
        input.transform.localScale = new Vector3(100, 100, 1);
        input.AddComponent<BoxCollider>();
        Engine.AddScript<InputManager>(input);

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
        UndoButton undo = Go("UndoButton", null, -5, -6).AddComponent<UndoButton>();
        undo.gameObject.AddComponent<Button>().onClick.AddListener(undo.OnButtonPressed);
        Engine.Fill(undo);
        TilePreview tpv = Go("TilePreview", null, 0, 4).AddComponent<TilePreview>();
        tpv.gameObject.AddComponent<Renderer>();
        foreach (string s in new[] { "Slot1", "Slot2", "Slot3", "TileResultSlot" })
        {
            Path(tpv.transform, "Container/" + s + "/Tile", typeof(Renderer));
            Path(tpv.transform, "Container/" + s + "/TileBack", typeof(Renderer));
        }
        Engine.Fill(tpv);
        HudManager hud = Add<HudManager>("HudManager");
        hud.ExtraUI = new Button[0];
        hud.BlizCounters = new Text[0];
        MatchCitySettings mcs = Add<MatchCitySettings>("MatchCitySettings");
        mcs.MaxTileHistory = 1;
        mcs.tileSettings = new[] {
            new TileSettings { type = TILE_TYPE.ind, color = new Color(1, 0.9f, 0.3f) },
            new TileSettings { type = TILE_TYPE.com, color = new Color(0.3f, 0.5f, 1) },
            new TileSettings { type = TILE_TYPE.res, color = new Color(0.4f, 0.9f, 0.4f) } };
        Add<CoinSpawner>("CoinSpawner");
        Add<PowerUpRewardManager>("PowerUpRewardManager");
        Add<QuestManager>("QuestManager");

        TutorialWalkthrough tw = Go("TutorialWalkthrough").AddComponent<TutorialWalkthrough>();
        tw.tutorialNew = Tutorial<TutorialNew>(tw, 24);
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
        foreach (string c in new[] { "CoverCross", "CoverFull", "CoverUndo", "CoverMatch3", "CoverMatch5", "CoverStarMatch", "CoverEverything", "CoverParking", "CoverPowerup" })
            Go(c, misc.transform).SetActive(false);
        Engine.AddScript<TutorialMisc>(misc);

        GameOverShareMenu share = Add<GameOverShareMenu>("GameOverShareMenu");
        GameOverMenu over = Go("GameOverMenu").AddComponent<GameOverMenu>();
        over.PanelShare = share;
        Engine.Fill(over);
        Add<AdsorbAdsManager>("AdsorbAdsManager");
    }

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
