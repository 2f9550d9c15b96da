/*
 * Drives the main menu, the mission flow, the loading screen and the ad handling end to end.
 * Helpers build a GameManager with a chosen number of missions, a loading screen across a Menu and
 * a Game scene, and a full menu canvas with mission buttons, hangar and achievements. Tests move
 * between scenes through the manager's and buttons' calls and advance time with Run. They check
 * scene names, time scale, active objects, ad shown, closed and failed counts, and what
 * PlayerPrefs keeps across Host.Reset. The gm, hangar, area and info fields are set by Boot or
 * BuildMenu and read by the test that called them.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVel.LoadingScreen;
using Xunit;

public class MenuTests : GameTest
{
	GameManager gm;
	Hangar hangar;
	MissionButtonsArea area;
	MissionInfoScreen info;

	static string Scene() => SceneManager.GetActiveScene().name;

	/// <summary>
	/// Creates an object, parents it without keeping its world position and leaves it inactive
	/// unless on is true.
	/// </summary>
	static GameObject Go(string n, Component p = null, bool on = false)
	{
		var g = new GameObject(n);
		if (p) g.transform.SetParent(p.transform, false);
		g.SetActive(on);
		return g;
	}

	/// <summary>
	/// For each public field that is still null and holds a GameObject or a Graphic subclass,
	/// creates an inactive child named after the field and assigns either the child or a new
	/// component of that type on it; fields already set are left alone.
	/// </summary>
	static T Fill<T>(T c) where T : Component
	{
		foreach (var f in typeof(T).GetFields())
			if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Graphic))))
			{
				var g = Go(f.Name, c);
				f.SetValue(c, f.FieldType == typeof(GameObject) ? g : g.AddComponent(f.FieldType));
			}
		return c;
	}

	/// <summary>
	/// Each of the n missions has prizes 10, 20 and 30, a full reward of 60; GameProgress and Gold
	/// sit on the manager's own object with six plane slots.
	/// </summary>
	static GameManager Manager(int n = 12) => Make<GameManager>("GameManager", g =>
	{
		Add<MissionInfoManager>(g, m => m._missionInfos = Enumerable.Range(0, n).Select(i => Add<MissionInfo>(g, x =>
		{
			x._id = i % 51; // ids over 50 overflow GameProgress's stars (left, reported)
			x._title = "M" + i; x._description = "d" + i; x._image = new Sprite();
			x._objective1 = "a"; x._objective2 = "b"; x._objective3 = "c";
			x._objective1Prize = 10; x._objective2Prize = 20; x._objective3Prize = 30;
		})).ToArray());
		Add<GameProgress>(g, p => { p._gold = Add<Gold>(g); p._isPlaneUnlocked = new bool[6]; });
	});

	static GameProgress Progress() => Make<GameProgress>(set: p => { p._gold = Add<Gold>(p); p._isPlaneUnlocked = new bool[6]; });

	/// <summary>
	/// Registers Menu, with a manager and a loading screen that set configures before Awake, and
	/// Game, with one Level object; loads Menu and runs 0.1 s.
	/// </summary>
	LoadingScreen Boot(System.Action<LoadingScreen> set = null)
	{
		Host.AddScene("Menu", () =>
		{
			var g = Manager();
			// Keeps the manager from the first Menu load; a later Menu load builds another, but it
			// does not overwrite gm.
			gm ??= g;
			Make<LoadingScreen>("Loading", l => { l.OverLay = Go("Overlay", l); l.BlackOverLay = Go("Black", l); set?.Invoke(l); });
		});
		Host.AddScene("Game", () => new GameObject("Level"));
		Host.LoadFirstScene();
		Run(0.1f);
		return LoadingScreen.instance;
	}

	void BuildMenu()
	{
		// 66 missions give each plane its own block: plane 1's first button holds mission 11 and
		// plane 5's holds mission 55.
		gm = Manager(66);
		Host.Build(() =>
		{
			var c = Go("Canvas", on: true).transform;
			// The info screen is filled and then turned off before Awake runs, so it starts
			// hidden.
			info = Make<MissionInfoScreen>(set: s => { Fill(s); s.gameObject.SetActive(false); }, parent: c);
			area = Make<MissionButtonsArea>(set: a =>
			{
				Make<Image>("Content", parent: a);
				a._gameManager = gm; a._missionInfoManager = gm.GetComponent<MissionInfoManager>(); a.goldenLevels = Go("Golden", a);
				// Before any plane is chosen, the ten buttons hold missions 1 to 10.
				a._buttons = Enumerable.Range(1, 10).Select(i => Make<MissionButton>(set: b =>
					{ Fill(b); b._missionInfo = a._missionInfoManager._missionInfos[i]; b._missionInfoScreen = info; }, parent: a)).ToArray();
			}, parent: c);
			hangar = Make<Hangar>(set: h =>
			{
				h._planes = Enumerable.Range(0, 6).Select(i => Go("Plane" + i, h)).ToArray();
				h._dots = Enumerable.Range(0, 6).Select(i => Go("Dot" + i, h)).ToArray();
				h._planeNames = Enumerable.Range(0, 6).Select(i => "P" + i).ToArray();
				h._planeCost = new[] { 0, 1500, 3000, 4500, 6000, 7500 };
				h._gameProgress = gm.GetProgress(); h._gold = h._gameProgress._gold; h._missionButtonsArea = area;
				Fill(h);
			}, parent: c);
			// Twenty achievements named A0 to A19; buying a plane saves the one named A6.
			Make<Achievements>(set: a => { for (int i = 0; i < 20; i++) a.achievements.Add(new AchievementNames { name = "A" + i }); });
		});
		Run(0.1f);
	}

	[Fact]
	public void Loader_keeps_the_screen_awake_loads_Menu_and_counts_runs()
	{
		for (int run = 1; run <= 2; run++)
		{
			Host.AddScene("Loader", () => { Make<LoadMenu>(); Make<ExecutionCounter>(); });
			Host.AddScene("Menu", () => { });
			Host.LoadFirstScene();
			Run(0.1f);
			Assert.Equal("Menu", Scene());
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
			Assert.Equal(run, PlayerPrefsHelper.GetExecutionCount());
			// Reset keeps PlayerPrefs, so the second launch counts 2.
			Host.Reset();
		}
		// NeverSleep on its own also sets the screen timeout.
		Make<NeverSleep>();
		Run(0.1f);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void GameManager_buttons_fly_pause_restart_next_and_go_to_hangar()
	{
		Boot();
		var ui = Go("UI", on: true);
		// The UI root survives scene loads, so the same pause screen and buttons keep working in
		// Game and back in Menu.
		Object.DontDestroyOnLoad(ui);
		var screen = Make<PauseScreen>(set: s => s._settingsScreen = Go("Settings", s), parent: ui.transform);
		var fly = Make<FreeFlightButton>(set: b => b.mission = 3, parent: ui.transform);
		var play = Add<PlayMissionButton>(fly);
		var pause = Add<PauseButton>(fly, b => b._pauseScreen = screen.gameObject);
		screen.gameObject.SetActive(false);

		fly.OnClick();
		Run(1f);
		Assert.Equal("Game", Scene());
		Assert.Equal(3, gm.CurrentMission);
		// Mission 3 was chosen, and its info has id 3.
		Assert.Equal(3, gm.CurrentMissionInfo._id);
		var level = GameObject.Find("Level");

		pause.Pause();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(screen.gameObject.activeSelf);
		screen.ResumeGame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(screen.gameObject.activeSelf);
		pause.Pause();
		screen.GoToSettings();
		Assert.False(screen.gameObject.activeSelf);
		Assert.True(screen._settingsScreen.activeSelf);

		// Restarting sets time scale back to 1 at once and reloads Game; the old Level object is
		// then destroyed, which Unity's overloaded == reports as null.
		screen.RestartMission();
		Assert.Equal(1f, Time.timeScale);
		Run(1f);
		Assert.True(gm.DidRestart);
		Assert.True(level == null);

		play.NextMission();
		Run(1f);
		Assert.Equal(4, gm.CurrentMission);
		Assert.False(gm.DidRestart);
		Assert.Equal("Game", Scene());

		gm.CurrentMission = 10; // a plane's last mission
		play.NextMission();
		Run(1f);
		Assert.Equal("Menu", Scene());
		// Menu builds another GameManager on load, yet only one survives, and it is still gm.
		Assert.Single(Object.FindObjectsOfType<GameManager>());
		Assert.True(gm != null);

		play.RestartMission();
		Run(1f);
		gm.PauseGame();
		Add<GoToHangarButton>(fly).GoToHangar();
		// GoToHangar sets time scale back to 1 before leaving a paused game.
		Assert.Equal(1f, Time.timeScale);
		Run(1f);
		Assert.Equal("Menu", Scene());
		Assert.False(gm.DidRestart);
		play.PlayMission();
		Run(1f);
		screen.GoToHangar();
		Run(1f);
		Assert.Equal("Menu", Scene());

		Assert.False(gm.TutorialCompleted);
		gm.TutorialCompleted = true;
		PlayerPrefs.Save(); // as Unity does on quit
		// The flag is read back from PlayerPrefs after the reset.
		Host.Reset();
		Assert.True(gm.TutorialCompleted);
	}

	[Fact]
	public void LoadingScreen_holds_the_scene_until_the_ad_closes_or_fails()
	{
		var ls = Boot(l =>
		{
			Add<ShowAdWhenLoaded>(l);
			l.SceneDelay = 1f;
			Add<ProgressBar>(l, p => { p.Bar = Make<Image>(parent: l); p.Text = Make<Text>(parent: l); });
		});
		Run(1.2f); // the start-up interstitial comes and goes
		var admob = AdmobAd.Instance();
		var bar = ls.GetComponent<ProgressBar>();

		ls.Load("Game");
		Run(0.2f);
		Assert.True(ls.OverLay.activeSelf && ls.BlackOverLay.activeSelf);
		// While Menu is still active, the bar shows 90% both as text and as a 0.9 fill.
		Assert.Equal("90%", bar.Text.text);
		Assert.Equal(0.9f, bar.Bar.fillAmount, 3);
		Run(1.5f); // ad shown and closed, SceneDelay not yet over
		// Two interstitials: the start-up one plus the one for this load.
		Assert.Equal(2, admob.InterstitialsShown);
		Assert.Equal("Menu", Scene());
		Run(1f);
		Assert.Equal("Game", Scene());
		Assert.False(ls.OverLay.activeSelf || ls.BlackOverLay.activeSelf);

		admob.DisableAd(); // the next request fails
		ls.Load("Menu");
		// With the ad failing, Game stays for 1.5 s and Menu is active by 2 s, so a failure still
		// lets the load finish.
		Run(1.5f);
		Assert.Equal("Game", Scene());
		Run(0.5f);
		Assert.Equal("Menu", Scene());
	}

	[Fact]
	public void LoadingScreen_without_ads_loads_by_index_and_LoadFake_waits_for_the_ad_if_any()
	{
		PlayerPrefsHelper.DisableAds();
		var ls = Boot(l => Add<ShowAdWhenLoaded>(l));
		Run(1.2f);
		var admob = AdmobAd.Instance();
		int shown = admob.InterstitialsShown;

		// Index 1 is Game, the second scene Boot adds; with ads disabled the load ends within 0.3
		// s and the shown count does not move.
		ls.Load(1);
		Run(0.3f);
		Assert.Equal("Game", Scene());
		Assert.False(ls.OverLay.activeSelf || ls.BlackOverLay.activeSelf);
		Assert.Equal(shown, admob.InterstitialsShown);

		int calls = 0;
		ls.LoadFake(() => calls++);
		Assert.True(ls.OverLay.activeSelf);
		// The ad is shown by hand; the callback runs once within 1.2 s, but the overlay stays up
		// about another second.
		ls.GetComponent<ShowAdWhenLoaded>().Show();
		Run(1.2f);
		Assert.Equal(1, calls);
		Assert.True(ls.OverLay.activeSelf);
		Run(1f);
		Assert.False(ls.OverLay.activeSelf);

		// Host.Reset keeps the ads-disabled pref; the second Boot has no ShowAdWhenLoaded, so
		// LoadFake calls back and drops the overlay within 1.1 s.
		Host.Reset();
		var bare = Boot();
		bare.LoadFake(() => calls++);
		Run(1.1f);
		Assert.Equal(2, calls);
		Assert.False(bare.OverLay.activeSelf);
	}

	[Fact]
	public void AdWhenLoaded_shows_a_preload_at_once_else_requests_and_a_failure_calls_only_fail()
	{
		var ad = Make<ShowAdWhenLoaded>();
		Run(1.2f);
		var admob = AdmobAd.Instance();
		int closed = 0, failed = 0;
		ad.OnCloseCallBack += () => closed++;
		ad.OnFailCallBack += () => failed++;

		ad.Preload();
		Run(0.6f);
		// The only interstitial so far is the start-up one; Preload has only loaded, so the Show
		// below puts the second on screen at once.
		Assert.Equal(1, admob.InterstitialsShown);
		ad.Show();
		Assert.Equal(2, admob.InterstitialsShown);
		Run(0.6f);
		Assert.Equal(1, closed);

		// Without a preload, Show only requests: the count stays at 2 until the request completes
		// within 1.2 s.
		ad.Show();
		Assert.Equal(2, admob.InterstitialsShown);
		Run(1.2f);
		Assert.Equal((3, 2), (admob.InterstitialsShown, closed));

		admob.DisableAd();
		// With AdMob disabled, only OnFailCallBack runs, and closed stays at 2.
		ad.Show();
		Run(0.6f);
		Assert.Equal((2, 1), (closed, failed));
	}

	[Fact]
	public void MediatedAd_takes_networks_in_turn_and_a_timeout_closes_and_turns_AdMob_off()
	{
		var ad = Make<ShowMediatedAdOnLoad>(set: a => a.timeoutLengthAndriod = 0.3f);
		Run(0.1f);
		var admob = AdmobAd.Instance();
		var mediation = AdsHandler.Instance;
		int closed = 0, failed = 0;
		ad.OnCloseCallBack += () => closed++;
		ad.OnFailCallBack += () => failed++;

		ad.Show(); // AdMob answers after the timeout
		Run(1.2f);
		Assert.Equal((1, 0), (closed, failed));
		// A timeout is reported through OnCloseCallBack, not OnFailCallBack, and leaves AdMob
		// disabled.
		Assert.False(admob.Enabled);

		ad.timeoutLengthAndriod = 5f;
		ad.Show(); // Unity Ads
		// The next Show takes the next network in turn and turns AdMob back on straight away.
		Assert.True(admob.Enabled);
		Run(0.6f);
		Assert.Equal((2, 0), (closed, failed));

		// Unity Ads is now tried first; with videos failing, that Show ends in one failure, and
		// the following Show moves on to AdMob.
		mediation.Networks = new[] { AdType.UnityAds, AdType.AdMob };
		mediation.VideoFails = true;
		ad.Show();
		Run(0.6f);
		Assert.Equal((2, 1), (closed, failed));
		ad.Show(); // AdMob, dismissed
		Run(1.2f);
		Assert.Equal((3, 1), (closed, failed));
		// Only the last Show counts as an AdMob interstitial; the timed-out one did not count.
		Assert.Equal(1, admob.InterstitialsShown);
	}

	void Hud()
	{
		Make<TutorialManager>();
		var t = Make<LandingGearsToggle>(set: l => { Add<Toggle>(l); l.enabled = false; });
		// The toggle field is private, so it is set through reflection.
		Make<HudMediator>(set: h => typeof(HudMediator).GetField("_landingGearsToggle", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(h, t));
	}

	[Fact]
	public void Banner_and_AdsDisabler_follow_ads_disabled()
	{
		var p = Manager().GetProgress();
		p.GetComponent<GameManager>().TutorialCompleted = true;
		Hud();
		var tag = Make<AdsDisabler>();
		Run(0.1f);
		var admob = AdmobAd.Instance();
		// With the tutorial done and ads on, the banner shows and the AdsDisabler object stays
		// active.
		Assert.True(admob.BannerVisible);
		Assert.True(tag.gameObject.activeSelf);
		Make<DisableBannerAd>();
		Run(0.1f);
		Assert.False(admob.BannerVisible);

		// After DisableAds, a new HUD keeps the banner hidden, and a new AdsDisabler turns its own
		// object off.
		p.DisableAds();
		Hud();
		tag = Make<AdsDisabler>();
		Run(0.1f);
		Assert.False(admob.BannerVisible);
		Assert.False(tag.gameObject.activeSelf);
	}

	[Fact]
	public void Progress_reads_back_planes_like_rating_ads_and_GoldLabel_follows_gold()
	{
		var p = Progress();
		var label = Make<GoldLabel>(set: l => Add<Text>(l)).GetComponent<Text>();
		Run(0.1f);
		var gold = p._gold;
		Assert.Equal("0", label.text);
		Assert.True(p.IsPlaneUnlocked(0));
		// Only plane 0 starts unlocked, and every other flag starts false.
		Assert.False(p.IsPlaneUnlocked(1) || p.GetSocialMediaLike() || p.IsGameRated() || p.AreAdsDisabled());

		// The label groups thousands with commas and follows each change: 1,234,567 − 1,234,000
		// leaves 567.
		gold.Add(1234567);
		Assert.Equal("1,234,567", label.text);
		// Removing more than the balance returns false and leaves it unchanged.
		Assert.False(gold.Remove(1234568));
		Assert.Equal(1234567, gold.Amount);
		Assert.True(gold.Remove(1234000));
		Assert.Equal("567", label.text);
		p.UnlockPlane(2); p.SetSocialMediaLike(); p.SaveGameRating(); p.DisableAds();

		Host.Reset();
		p = Progress();
		Run(0.1f);
		Assert.Equal(567, p._gold.Amount);
		Assert.True(p.IsPlaneUnlocked(0) && p.IsPlaneUnlocked(2) && !p.IsPlaneUnlocked(1));
		Assert.True(p.GetSocialMediaLike() && p.IsGameRated() && p.AreAdsDisabled());
	}

	[Fact]
	public void Hangar_cycles_and_buys_planes_and_PlaneSelector_shows_the_chosen_one()
	{
		BuildMenu();
		var h = hangar;
		var gold = h._gold;
		Assert.True(h._planes[0].activeSelf && h._dots[0].activeSelf);
		Assert.Equal("P0", h._nameLabel.text);
		Assert.False(h._buyButton.activeSelf);

		h.NextPlane();
		Assert.False(h._planes[0].activeSelf || h._dots[0].activeSelf);
		Assert.True(h._planes[1].activeSelf && h._dots[1].activeSelf && h._buyButton.activeSelf);
		Assert.Equal(("P1", "1,500"), (h._nameLabel.text, h._priceTag.text));
		// Changing plane refreshes the mission buttons: plane 1's first button now holds mission
		// 11.
		Assert.Equal(11, area._buttons[0]._missionInfo._id);

		h.UnlockPlane(); // no gold
		// A purchase with too little gold opens the shop with its not-enough-gold note and unlocks
		// nothing.
		Assert.True(h._shop.activeSelf && h._notEnoughGold.activeSelf);
		Assert.False(h._gameProgress.IsPlaneUnlocked(1));
		Assert.Equal(0, PlayerPrefs.GetInt("AchievementA6"));
		gold.Add(2000);
		h.UnlockPlane();
		Assert.True(PlayerPrefsHelper.IsPlaneUnlocked(1));
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementA6"));
		// 2000 − 1500 = 500 is left.
		Assert.Equal(500, gold.Amount);
		Assert.False(h._buyButton.activeSelf);

		h.PreviousPlane();
		h.PreviousPlane();
		// Going back twice from plane 1 wraps past 0 to 5, whose purchase uses the gold buy button
		// instead.
		Assert.Equal(5, gm.CurrentPlane);
		Assert.True(h._goldBuyButton.activeSelf);
		Assert.False(h._buyButton.activeSelf);
		// 500 + 7000 = 7500 pays exactly for the last plane, and that purchase unlocks every
		// plane.
		gold.Add(7000);
		h.UnlockPlane();
		Assert.All(Enumerable.Range(0, 6), i => Assert.True(PlayerPrefsHelper.IsPlaneUnlocked(i)));
		Assert.False(h._goldBuyButton.activeSelf);
		h.NextPlane();
		// NextPlane from the last plane wraps back to 0.
		Assert.Equal(0, gm.CurrentPlane);

		var sel = Make<PlaneSelector>(set: s => s._planes = new[] { Go("A", s, true), Go("B", s, true), Go("C", s, true) });
		gm.CurrentPlane = 1;
		Run(0.1f);
		// PlaneSelector shows only the current plane, even though all three objects were created
		// active.
		Assert.Equal(new[] { false, true, false }, sel._planes.Select(x => x.activeSelf));
	}

	static void Tap(string name) => Host.Click(GameObject.Find(name));

	[Fact]
	public void After_a_return_to_the_menu_gold_buys_and_missions_are_the_kept_ones()
	{
		PlayerPrefsHelper.SaveGold(5000);
		Scenes.AddAll();
		Host.LoadFirstScene();
		Run(5f);
		Tap("Mission1"); Tap("Play"); Run(4f);
		Tap("Pause"); Tap("Hangar"); Run(8f);
		Assert.Equal("Menu", Scene());
		Tap("NextPlane"); Tap("Buy"); Tap("PreviousPlane"); Tap("NextPlane");
		Tap("Like"); Tap("FreeGold"); Run(1f);
		Assert.True(GameObject.Find("GameManager").GetComponent<GameProgress>().IsPlaneUnlocked(1) && !GameObject.Find("Buy"));
		// 5000 − 1500 for plane 1 + 2000 from the like = 5500, shown with a thousands separator.
		Assert.Equal((5500, "5,500"), (PlayerPrefsHelper.GetGold(), GameObject.Find("Gold").GetComponent<Text>().text));
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementA6"));
		Tap("Mission1"); Tap("Play"); Run(8f);
		// Both plays of Mission1 send a start event, so the second run through the menu still
		// works after the return.
		Assert.Equal(2, GoogleAnalyticsV3.Hits.Count(h => h == "Mission/Started//-1"));
	}

	[Fact]
	public void MissionList_fills_the_planes_buttons_and_the_info_screen()
	{
		// The star is saved before the menu is built, so it has to be read from prefs: only the
		// second star shows as won, on the button and on the info screen.
		PlayerPrefsHelper.SaveStar(12, 1);
		BuildMenu();
		gm.CurrentPlane = 1;
		area.UpdateButtons();
		var b = area._buttons[1];
		var mission = gm.GetComponent<MissionInfoManager>()._missionInfos[12];
		Assert.Same(mission, b._missionInfo);
		Assert.Same(mission._image, b._image.sprite);
		// The money label is the sum of the three prizes, 10 + 20 + 30 = 60.
		Assert.Equal(("M12", "60"), (b._title.text, b._money.text));
		Assert.True(b._star1off.activeSelf && !b._star2off.activeSelf && b._star3off.activeSelf);
		Assert.False(area.goldenLevels.activeSelf);
		Assert.Equal(3800f, area.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x);

		b.ShowMissionInfoScreen();
		Assert.True(info.gameObject.activeSelf);
		Assert.Equal(12, gm.CurrentMission);
		Assert.Same(mission, gm.CurrentMissionInfo);
		Assert.Same(mission._image, info._image.sprite);
		Assert.Equal("M12 a b c 10 20 30 d12", string.Join(" ", new[] { info._title, info._objective1, info._objective2, info._objective3,
			info._objective1Prize, info._objective2Prize, info._objective3Prize, info._description }.Select(t => t.text)));
		Assert.True(info._star1Empty.activeSelf && !info._star2Empty.activeSelf && info._star3Empty.activeSelf);

		// Plane 5 starts at mission 55 and turns the golden-levels marker on.
		gm.CurrentPlane = 5;
		area.UpdateButtons();
		Assert.True(area.goldenLevels.activeSelf);
		Assert.Same(gm.GetComponent<MissionInfoManager>()._missionInfos[55], area._buttons[0]._missionInfo);
		Assert.Equal(18700f, area.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x);
	}

	[Fact]
	public void Shop_shows_the_catalogue_and_closing_hides_the_note()
	{
		var shop = Make<ShopScreen>(set: s => { Fill(s); s._IAPManager = Add<IAPManager>(s); });
		shop._notEnoughGold.SetActive(true);
		Run(0.1f);
		// Gold amounts use thousands separators, and the money prices come from the IAPManager;
		// all are set within the first 0.1 s.
		Assert.Equal("1,000 5,000 15,000 $0.99 $2.99 $4.99 $1.99", string.Join(" ", new[] { shop._smallGoldLabel, shop._mediumGoldLabel,
			shop._bigGoldLabel, shop._smallMoneyLabel, shop._mediumMoneyLabel, shop._bigMoneyLabel, shop._goldVehicleLabel }.Select(t => t.text)));
		// Deactivating the shop also hides its not-enough-gold note.
		shop.gameObject.SetActive(false);
		Assert.False(shop._notEnoughGold.activeSelf);
	}
}
