// The scene files' part: the build list, and each scene made from code as Unity would load it.
// Fields are set as the inspector sets them (private [SerializeField] ones too), buttons call the
// game's methods, and names and tags are those the scripts look up. Art is left out.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WelbeVel.LoadingScreen;
using WelbeVel.Rateme;

static class Scenes
{
    /// <summary>
    /// Its length, two, sizes the per-plane arrays built below: unlock flags, hangar planes and
    /// dots, and the game's plane selector. The hangar's price list holds one cost per entry, so it
    /// must grow with this.
    /// </summary>
    static readonly string[] PlaneNames = { "Trainer", "Cargo Bird" };
    /// <summary>
    /// Worked out: id 0 plus ten ids for each of two planes. Plane 1's last id is 1 * 10 + 10 = 20,
    /// the top index of the 21-entry arrays that Menu and Game build.
    /// </summary>
    const int Missions = 21; // id 0 is free flight; plane p offers ids p * 10 + 1 .. p * 10 + 10
    /// <summary>
    /// Made once in AddAll and given to the RatemeHandler of both Menu and Game, so both scenes
    /// instantiate the same prefab.
    /// </summary>
    static GameObject rateme;

    /// <summary>
    /// The builders are registered as delegates, not called here, so rateme is already set whenever
    /// Menu or Game runs.
    /// </summary>
    public static void AddAll()
    {
        rateme = RatemePrompt();
        Host.AddScene("Splash", Splash);
        Host.AddScene("Loader", Loader);
        Host.AddScene("Menu", Menu);
        Host.AddScene("Game", Game);
    }

    static GameObject Obj(string name, Component parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // false keeps the new object's local position, rotation and scale as they are, instead of
        // adjusting them to keep its world pose.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Activation comes last. Components added later to an object built inactive, such as the
        // screens and missions below, get no Awake or OnEnable until it is activated.
        go.SetActive(active);
        return go;
    }
    static T Add<T>(string name, Component parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();
    static Text Txt(string name, Component parent, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }
    static Button Btn(string name, Component parent, UnityAction on)
    {
        var b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        b.onClick.AddListener(on);
        return b;
    }
    // A button whose click calls a method of its own component T, as the inspector wires it.
    static T Btn<T>(string name, Component parent, Func<T, UnityAction> on) where T : Component
    {
        // Adds T beside the Button that Btn made, then on picks a method bound to this instance.
        // For b => b.PlayMission the click calls c.PlayMission.
        var c = Btn(name, parent, null).gameObject.AddComponent<T>();
        c.GetComponent<Button>().onClick.AddListener(on(c));
        return c;
    }
    /// <summary>
    /// Finds private fields declared on the runtime type, but not private fields of a base class. A
    /// misspelt name makes GetField return null, so SetValue throws NullReferenceException; a value
    /// of the wrong type makes it throw ArgumentException.
    /// </summary>
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
    static T At<T>(T c, float x, float y, float z, float size = 1f) where T : Component
    {
        // World position, not local: a child lands at these coordinates wherever its parent is,
        // e.g. a ring at z 900 whatever its mission's position.
        c.transform.position = new Vector3(x, y, z);
        c.transform.localScale = Vector3.one * size;
        return c;
    }
    /// <summary>
    /// make runs for indices 0..n-1 in order, so the objects are created, and ordered among their
    /// siblings, by index.
    /// </summary>
    static T[] Many<T>(int n, Func<int, T> make) { var a = new T[n]; for (int i = 0; i < n; i++) a[i] = make(i); return a; }

    // A mission info screen (the menu's, the win and the lose screen): empty stars are "☆" labels.
    static MissionInfoScreen InfoScreen(string name)
    {
        // Built inactive, with its own labels named after the screen, so WinScreen and LoseScreen
        // never share a Text.
        var s = Add<MissionInfoScreen>(name, null, false);
        s._image = s.gameObject.AddComponent<Image>();
        // Each word f fills field _f with a Text named after the screen plus f, e.g. _totalPrize
        // gets "WinScreen totalPrize". A word without a matching field makes Set throw.
        foreach (string f in "title description objective1 objective2 objective3 objective1Prize objective2Prize objective3Prize totalPrize".Split())
            Set(s, "_" + f, Txt(name + " " + f, s));
        // Stars 1..3 fill _star1Empty.._star3Empty with the GameObject of a ☆ label, not with the
        // Text.
        for (int i = 1; i <= 3; i++) Set(s, "_star" + i + "Empty", Txt(name + " star" + i, s, "☆").gameObject);
        return s;
    }

    // The rate-me prompt prefab that RatemeHandler instantiates.
    static GameObject RatemePrompt()
    {
        var root = Host.Prefab(new GameObject("Rateme"));
        var stars = root.AddComponent<StarHandler>();
        var close = root.AddComponent<DestroyRateme>();
        close.Root = root;
        Txt("Rateme text", stars, "Enjoying the game? Rate us!");
        stars.StarRoot = Obj("Stars", stars);
        // Five StarButtons, RateStar1..RateStar5, each with an Image, under StarRoot. None of
        // their fields are set here.
        for (int i = 1; i <= 5; i++) Add<StarButton>("RateStar" + i, stars.StarRoot.transform).gameObject.AddComponent<Image>();
        stars.DestroyHandler = close;
        stars.RateButton = Btn("Rate", stars, stars.StarClicked).gameObject;
        stars.NeverButton = Btn("Never", stars, stars.NeverClicked).gameObject;
        // Rate and Never go to StarHandler, while Later calls DestroyRateme directly.
        stars.LaterButton = Btn("Later", stars, close.Destroy).gameObject;
        return root;
    }

    static void Rateme()
    {
        var r = Add<RatemeHandler>("RatemeHandler");
        r.Prefab = rateme;
        r.ShowRateButton = r.ShowNeverButton = r.ShowMaybeButton = true;
        r.ShowAgainTime = 24;
        r.TimeTables.Add(new RatemeTimeTable { Name = "Menu", ShowAfterCount = 3 });
    }

    // The achievement manager: in the game it watches the flight; in the menu it takes purchases.
    static void AchievementManager()
    {
        // Built separately in Menu and in Game: 20 entries, A0..A19, worth 1000 each, and three
        // pro flags that start false.
        var achievements = Add<Achievements>("AchievementManager");
        achievements.proBools = new bool[3];
        for (int i = 0; i < 20; i++) achievements.achievements.Add(new AchievementNames { name = "A" + i, reward = 1000 });
    }

    static void Splash()
    {
        var init = Add<Initialization>("Splash");
        init.logoTime = 2f;
        init.slider = Add<Slider>("SplashBar", init);
        Txt("Logo", init, "Flight game");
    }

    static void Loader()
    {
        // The push listener keeps its object across scenes, and the analytics tracker with it; the
        // rewarded videos' handler and the big house ad keep theirs too, so they are made once, here.
        Add<NativeGCMListener>("Services").gameObject.AddComponent<GoogleAnalyticsV3>();
        Add<VideoAdHandler>("VideoAds");
        var houseAd = Add<helper>("BigHouseAd");
        // vgha is a child made inactive, so its vg_interstitial gets no Awake until something
        // activates it.
        houseAd.vgha = Obj("HouseAd", houseAd, false);
        houseAd.vgha.AddComponent<vg_interstitial>();
        Add<LoadMenu>("Loader").gameObject.AddComponent<ExecutionCounter>();
    }

    static void Menu()
    {
        var gm = Add<GameManager>("GameManager");
        var gold = gm.gameObject.AddComponent<Gold>();
        var progress = gm.gameObject.AddComponent<GameProgress>();
        progress._gold = gold;
        // A new bool array starts all false, so no plane begins unlocked.
        progress._isPlaneUnlocked = new bool[PlaneNames.Length];
        var infos = gm.gameObject.AddComponent<MissionInfoManager>();
        infos._missionInfos = Many(Missions, i =>
        {
            var m = Add<MissionInfo>("Info" + i, gm);
            m._id = i;
            m._title = i == 0 ? "Free flight" : "Mission " + i;
            m._objective1 = "Fly through the 3 rings";
            m._objective2 = "Take the star";
            m._objective3 = "Win without a restart";
            // Prizes grow with the id: id 5 gives 100 + 50 = 150 for objective 1, while objectives
            // 2 and 3 stay at 50.
            m._objective1Prize = 100 + 10 * i;
            m._objective2Prize = m._objective3Prize = 50;
            // Keep these figures in step with Game, which places rings at z 300 * k and the star
            // at y 150, z 450.
            m._description = "Rings at x 0, y 100, z 300, 600 and 900; the star at y 150, z 450.";
            return m;
        });

        var ls = Add<LoadingScreen>("LoadingScreen");
        ls.gameObject.AddComponent<ShowMediatedAdOnLoad>().timeoutLengthAndriod = 3f;
        ls.OverLay = Txt("Loading", ls, "Loading...").gameObject;
        // ProgressBar sits on the LoadingScreen object, but its Text is a child of the overlay, so
        // it shows and hides with it.
        ls.gameObject.AddComponent<ProgressBar>().Text = Txt("Progress", ls.OverLay.transform);
        ls.OverLay.SetActive(false);
        ls.BlackOverLay = Obj("BlackOverlay", ls, false);

        Txt("Gold", null).gameObject.AddComponent<GoldLabel>();

        var shop = Add<ShopScreen>("Shop", null, false);
        shop._IAPManager = shop.gameObject.AddComponent<IAPManager>();
        // Seven labels, _smallGoldLabel through _goldVehicleLabel, each a Text named "Shop" plus
        // the word.
        foreach (string f in "smallGold mediumGold bigGold smallMoney mediumMoney bigMoney goldVehicle".Split())
            Set(shop, "_" + f + "Label", Txt("Shop " + f, shop));
        // This single hidden object is also handed to the hangar as its _notEnoughGold.
        shop._notEnoughGold = Obj("NotEnoughGold", shop, false);
        Txt("NotEnoughGold text", shop._notEnoughGold.transform, "Not enough gold");
        Btn("CloseShop", shop, () => shop.gameObject.SetActive(false));

        var info = InfoScreen("MissionInfo");
        Btn<PlayMissionButton>("Play", info, b => b.PlayMission);

        var area = Add<MissionButtonsArea>("Missions");
        area._gameManager = gm;
        area._missionInfoManager = infos;
        var content = Add<RectTransform>("Content", area);
        area.goldenLevels = Obj("GoldenLevels", area, false);
        // Ten buttons, Mission1..Mission10, bound at build time to infos 1..10. Id 0, free flight,
        // gets no button.
        area._buttons = Many(10, i =>
        {
            string n = "Mission" + (i + 1);
            var b = Btn<MissionButton>(n, content, m => m.ShowMissionInfoScreen);
            b._missionInfo = infos._missionInfos[i + 1];
            b._image = b.GetComponent<Image>();
            b._title = Txt(n + " title", b);
            b._money = Txt(n + " prize", b);
            b._star1off = Txt(n + " star1", b, "☆").gameObject;
            b._star2off = Txt(n + " star2", b, "☆").gameObject;
            b._star3off = Txt(n + " star3", b, "☆").gameObject;
            b._missionInfoScreen = info;
            return b;
        });

        var h = Add<Hangar>("Hangar");
        h._planes = Many(PlaneNames.Length, i => Obj("Plane" + i, h, false));
        h._dots = Many(PlaneNames.Length, i => Obj("Dot" + i, h, false));
        h._planeNames = PlaneNames;
        // One cost per plane name: 0 for the Trainer, 2000 for the Cargo Bird.
        h._planeCost = new[] { 0, 2000 };
        h._nameLabel = Txt("PlaneName", h);
        h._gameProgress = progress;
        h._gold = gold;
        h._buyButton = Btn("Buy", h, h.UnlockPlane).gameObject;
        // The price label is a child of the Buy button, so deactivating the button hides it too.
        h._priceTag = Txt("Price", h._buyButton.transform);
        h._goldBuyButton = Obj("GoldBuy", h, false);
        h._shop = shop.gameObject;
        h._notEnoughGold = shop._notEnoughGold;
        h._missionButtonsArea = area;
        Btn("NextPlane", h, h.NextPlane);
        Btn("PreviousPlane", h, h.PreviousPlane);

        var like = Btn<Facebook>("Like", null, f => f.Like);
        like.isRewarded = true;
        like.moneyText = Txt("Like reward", like);
        // _reward is set by reflection to the int 500, so the field must accept an int or SetValue
        // throws.
        Set(Btn<RewardedVideoButton>("FreeGold", null, b => b.OnClick), "_reward", 500);

        AchievementManager();
        Rateme();
    }

    static void Game()
    {
        var plane = Obj("Airplane");
        plane.tag = "Player";
        plane.AddComponent<GAircraft>();
        var aircraft = plane.AddComponent<Aircraft>();
        plane.AddComponent<Rigidbody>().useGravity = false; // the host flies it: `move Airplane x y z`
        plane.AddComponent<Collider>();
        plane.AddComponent<CrashDetector>();
        // At sets world position, and the plane is still at the origin here, so the gear collider
        // ends one unit below the plane's centre.
        At(Add<Collider>("Gear", plane.transform), 0f, -1f, 0f).gameObject.AddComponent<GSLandingGearAux>();
        var sound = Add<SoundManager>("Visual models", plane.transform);
        sound.gameObject.AddComponent<ThrottleReplicator>();
        // Nine AudioSources on one object, each assigned to the SoundManager field of the same
        // name. A name that matches no field makes Set throw.
        foreach (string f in "engineInside engineIdle engineFull gearStart gearMiddle gearEnd crash crashWater checkPoint".Split())
            Set(sound, f, sound.gameObject.AddComponent<AudioSource>());
        // Unlike the hangar's, these plane models start active and hang under Visual models.
        Add<PlaneSelector>("PlaneSelector")._planes = Many(PlaneNames.Length, i => Obj("Plane" + i, sound));
        var ground = At(Add<Collider>("Ground"), 0f, -50f, 0f); // its top is y 0
        // Replaces At's unit scale: 100 000 wide on x and z and 100 tall, so, centred at y -50, it
        // spans y -100..0.
        ground.transform.localScale = new Vector3(1e5f, 100f, 1e5f);
        Add<AudioSource>("NotificationWaypoint");
        Add<AudioSource>("NotificationStar");

        // Both screens get Restart and Hangar buttons. GameObject.Find sees only active objects,
        // so a typed tap reaches the button on whichever screen is showing.
        var win = InfoScreen("WinScreen");
        Btn<PlayMissionButton>("Next", win, b => b.NextMission);
        Btn<PlayMissionButton>("Restart", win, b => b.RestartMission);
        Btn<GoToHangarButton>("Hangar", win, b => b.GoToHangar);
        var lose = InfoScreen("LoseScreen");
        Btn<PlayMissionButton>("Restart", lose, b => b.RestartMission);
        Btn<GoToHangarButton>("Hangar", lose, b => b.GoToHangar);

        var mm = Add<MissionManager>("MissionManager");
        mm.tag = "MissionManager";
        // One meta entry for each MissionType value: CheckPoint 0 and Drop 1.
        mm.Meta = new[] { new MissionMeta(), new MissionMeta() };
        mm._missions = Many(Missions, i =>
        {
            // Missions start inactive. The array holds their GameObjects, so an index equals the
            // mission id, 0..20.
            var m = Add<Mission>("Mission" + i, mm, false);
            m._player = plane;
            // Spawn at height 100 on the rings' line, 300 short of the first ring.
            m._spawnPoint = At(Obj("Spawn", m).transform, 0f, 100f, 0f);
            m._winScreen = win;
            m._loseScreen = lose;
            var rings = m.gameObject.AddComponent<ConditionWaypoints>();
            rings.Type = MissionCondition.ConditionType.WIN;
            for (int k = 1; k <= 3; k++)
            {
                // Rings k = 1..3 sit at z 300, 600 and 900 with scale 30. Each starts inactive, is
                // a trigger, and joins the WIN condition in that order.
                var w = At(Add<MissionWaypoint>("Ring" + k, m, false), 0f, 100f, 300f * k, 30f);
                w.gameObject.AddComponent<Collider>().isTrigger = true;
                rings.Waypoints.Add(w);
            }
            // The star lies between the first two rings, 50 above their line, at scale 10.
            At(Add<Star>("Star", m), 0f, 150f, 450f, 10f).gameObject.AddComponent<Collider>().isTrigger = true;
            var crash = m.gameObject.AddComponent<ConditionCrash>();
            crash.Type = MissionCondition.ConditionType.LOSE;
            crash._aircraft = aircraft;
            return m.gameObject;
        });

        var hud = Add<HudMediator>("HUD");
        var gear = Add<Toggle>("GearToggle", hud);
        // Set before the listener is added, so this starting value cannot call ToggleLandingGears.
        gear.isOn = true;
        var gears = gear.gameObject.AddComponent<LandingGearsToggle>();
        Set(gears, "_aircraft", aircraft);
        Set(gears, "_highlight", Obj("GearHighlight", gear));
        gear.onValueChanged.AddListener(gears.ToggleLandingGears);
        Set(hud, "_landingGearsToggle", gears);
        Set(hud, "_brakeButton", Btn<BrakesButton>("Brakes", hud, b => null));
        Txt("Altitude", hud).gameObject.AddComponent<Altimeter>()._altimeterSlider = Add<Slider>("AltitudeBar", hud);
        Txt("Speed", hud).gameObject.AddComponent<Speedometer>()._player = plane.transform;
        Txt("Objective", hud).gameObject.AddComponent<ObjectiveLabel>();
        var pause = Add<PauseScreen>("PauseScreen", null, false);
        Txt("Paused", pause, "Paused");
        Btn("Resume", pause, pause.ResumeGame);
        Btn("Restart", pause, pause.RestartMission);
        Btn("Hangar", pause, pause.GoToHangar);
        // The pause button is a HUD child, while the screen it opens is an inactive root.
        Btn<PauseButton>("Pause", hud, b => b.Pause)._pauseScreen = pause.gameObject;

        // The tutorial overlay starts faded out; HudMediator shows it until it is completed.
        var tutorial = Add<TutorialManager>("Tutorial");
        var group = tutorial.gameObject.AddComponent<CanvasGroup>();
        // Alpha 0 also hides the tutorial's Texts from the host's screen listing, which skips any
        // Text beneath a CanvasGroup at 0.
        group.alpha = 0f;
        group.interactable = group.blocksRaycasts = false;
        Set(tutorial, "_canvasGroup", group);
        var tip = Add<TutorialInfo>("Tip", tutorial);
        var window = Obj("TipWindow", tip);
        Set(tip, "_window", window);
        Set(tip, "_titleLabel", Txt("Tip title", window.transform));
        Set(tip, "_descriptionLabel", Txt("Tip text", window.transform));
        Set(tip, "_title", "Welcome, pilot");
        Set(tip, "_description", "Fly through the rings. GearToggle raises and lowers the wheels.");
        // 0 is this tip's index in _infos, which holds only this one tip.
        Set(tip, "_button", Btn("Continue", window.transform, () => tutorial.OnContinue(0)));
        Set(tutorial, "_infos", new[] { tip });
        tutorial.OnTutorialStarted.AddListener(hud.TutorialStarted);
        tutorial.OnTutorialCompleted.AddListener(hud.TutorialCompleted);

        // The game scene gets its own achievement manager and rate-me handler, as the menu does.
        AchievementManager();
        Rateme();
    }
}
