/*
 * Exercises the menu's side features, one behaviour per test: the Facebook like reward, rewarded
 * and reward-adding videos, the rate-us and rate-me prompts, volume and mute controls, settings,
 * analytics, push registration, notifications, the pulsing house ad, the back button and small
 * menu helpers. Tests build only the components they need with Make and Add. They drive them with
 * Host.Step, Host.Run, Host.Click or direct calls. They then check active state, PlayerPrefs keys,
 * opened URLs and recorded analytics hits. Static values that outlive a test, such as
 * RewardedVideoButton.CLAIMED, PopupActivator._poupShown and VideoPopup._once, are set by hand at
 * the start of the tests that depend on them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVel.LoadingScreen;
using WelbeVel.Rateme;
using Xunit;
using static Xunit.Assert;
using Object = UnityEngine.Object;

public class MenuExtrasTests : GameTest
{
	/// <summary>
	/// Builds a GameManager with one mission and a GameProgress whose Gold sits on the same object,
	/// so gm.GetComponent&lt;Gold&gt;() reaches the balance the game pays into; six plane slots are
	/// allocated.
	/// </summary>
	static GameManager MakeGameManager() => Make<GameManager>("GameManager", g =>
	{
		Add<MissionInfoManager>(g, m => m._missionInfos = new[] { Add<MissionInfo>(g) });
		Add<GameProgress>(g, p => { p._gold = Add<Gold>(g); p._isPlaneUnlocked = new bool[6]; });
	});

	/// <summary>
	/// Writes a field by name through reflection; callers pass null as the target to write a static
	/// field, as Fresh and the VideoPopup reset do.
	/// </summary>
	static void Set<T>(T o, string field, object v) => typeof(T).GetField(field, (System.Reflection.BindingFlags)60).SetValue(o, v);

	/// <summary>
	/// Creates an inactive object, so a test can see whether the code under test turns it on.
	/// </summary>
	static GameObject Off() { var g = new GameObject(); g.SetActive(false); return g; }
	static bool IsActive(Component c) => c.gameObject.activeSelf;
	static bool IsActive(GameObject g) => g.activeSelf;
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	static string Store => "market://details?id=" + Application.bundleIdentifier;

	/// <summary>
	/// Returns everything written to Console while a runs, then puts the previous writer back.
	/// </summary>
	static string Out(Action a)
	{
		var (was, w) = (Console.Out, new StringWriter());
		Console.SetOut(w); a(); Console.SetOut(was); return w.ToString();
	}

	[Fact]
	public void Facebook_like_pays_once_hides_and_opens_the_page()
	{
		Make<GoogleAnalyticsV3>();
		var gold = MakeGameManager().GetComponent<Gold>();
		var fb = Make<Facebook>(set: f => { f.isRewarded = true; f.gold = gold; f.moneyText = Make<Text>(); });
		Host.Step();
		// The label already reads 2000 before any click, and Like adds that same 2000 to a zero
		// balance.
		Equal("2000", fb.moneyText.text);
		fb.Like();
		Equal((2000, false), (gold.Amount, IsActive(fb)));
		Equal(new[] { fb.url }, Application.openedUrls);
		Equal(new[] { "Facebook/Clicked//-1" }, GoogleAnalyticsV3.Hits);
		// A new Facebook object made after the like starts hidden, so the like is remembered
		// outside the first instance.
		var again = Make<Facebook>(set: f => f.isRewarded = true);
		Host.Step();
		False(IsActive(again));
	}

	[Fact]
	public void Rewarded_video_pays_if_watched_hides_after_two_for_a_day()
	{
		// CLAIMED is static, so it is zeroed before this test counts claims.
		RewardedVideoButton.CLAIMED = 0;
		Make<VideoAdHandler>();
		var gold = Make<Gold>();
		var b = Make<RewardedVideoButton>(set: r => { r._gold = gold; Set(r, "_reward", 100); });
		// The first video fails, pays nothing and does not count as a claim: three clicks give 2 ×
		// 100 = 200, and the button hides only after the second paid claim.
		AdsHandler.Instance.VideoFails = true;
		b.OnClick(); Run(1f);
		AdsHandler.Instance.VideoFails = false;
		b.OnClick(); Run(1f);
		Equal((100, true), (gold.Amount, IsActive(b)));
		b.OnClick(); Run(1f);
		Equal((200, false), (gold.Amount, IsActive(b)));
		// Ten minutes of one-second steps do not bring the button back while the saved date is
		// recent; after freeCoinsDate is moved 1.1 days back, it shows again within the next 600
		// s.
		Host.Run(601f, 1f);
		False(IsActive(b));
		PlayerPrefs.SetString("freeCoinsDate", DateTime.Now.AddDays(-1.1).ToFileTime().ToString());
		Host.Run(600f, 1f);
		True(IsActive(b));
	}

	[Fact]
	public void Video_timer_resets_claims_when_the_hour_moved_on()
	{
		RewardedVideoButton.CLAIMED = 2;
		// With the stored hour key at -1, claims stay at 2 for 59 seconds and are zeroed by 61, so
		// the timer's check falls inside that window.
		PlayerPrefs.SetInt("CHECK_TIME_HOUR_KEY", -1);
		Make<RewardedVideoTimer>();
		Host.Run(59f, 1f);
		Equal(2, RewardedVideoButton.CLAIMED);
		Host.Run(2f, 1f);
		Equal(0, RewardedVideoButton.CLAIMED);
	}

	[Fact]
	public void Video_reward_adds_a_fifth_of_won_prizes_and_hides()
	{
		var gm = MakeGameManager();
		var info = gm.CurrentMissionInfo;
		(info._objective1Prize, info._objective2Prize, info._objective3Prize) = (100, 200, 300);
		Make<VideoAdHandler>();
		// The screen's object is inactive, so its own start-up code does not run, and only the
		// label the button writes to is filled in.
		var screen = Off().AddComponent<MissionInfoScreen>();
		screen._totalPrize = Make<Text>();
		var b = Make<VideoAdRewardButton>(set: v => v.missionInfoScreen = screen);
		// Clicking before any star is won shows that the button hides itself and leaves the total
		// label empty.
		Host.Click(b.gameObject); Run(2f); // nothing won: the button hides and shows no video
		Equal(("", false), (screen._totalPrize.text, IsActive(b)));
		// Stars 0 and 2 of mission 0 pair with the 100 and 300 prizes, 400 in all; a fifth is 80
		// gold, and the total label shows 400 + 80 = 480.
		gm.GetProgress().UnlockStar(0, 0); gm.GetProgress().UnlockStar(0, 2);
		// The first click hid the button, so it is turned back on before the second click.
		b.gameObject.SetActive(true);
		Host.Click(b.gameObject); Run(2f);
		Equal((80, "480", false), (gm.GetComponent<Gold>().Amount, screen._totalPrize.text, IsActive(b)));
	}

	[Fact]
	public void Restart_video_replays_the_mission()
	{
		GameManager gm = null;
		Host.AddScene("Menu", () =>
		{
			gm = MakeGameManager(); Make<VideoAdHandler>(); Make<RestartVideoAdButton>();
			Make<LoadingScreen>(set: l => { l.OverLay = l.BlackOverLay = Make<Image>(parent: l).gameObject; });
		});
		Host.AddScene("Game", () => { });
		Host.LoadFirstScene();
		// DidRestart is set by hand before the click; replaying through the restart video loads
		// Game and clears the flag.
		gm.DidRestart = true;
		Host.Click(Object.FindObjectOfType<RestartVideoAdButton>().gameObject);
		Run(3f);
		Equal(("Game", false), (SceneManager.GetActiveScene().name, gm.DidRestart));
	}

	static bool RateUs()
	{
		// Builds a RateUsScreen pointing at an inactive target, runs one frame and reports whether
		// the screen turned the target on.
		var t = Off(); Make<RateUsScreen>(set: r => r._rateUsScreen = t); Host.Step(); return IsActive(t);
	}

	/// <summary>
	/// Imitates a new launch with the given run count by clearing PopupActivator's static shown
	/// flag.
	/// </summary>
	static void Fresh(int runs) { Set<PopupActivator>(null, "_poupShown", false); PlayerPrefsHelper.SetExecutionCount(runs); }

	/// <summary>
	/// Returns (rate-us shown, video popup shown) for a freshly started PopupActivator.
	/// </summary>
	static (bool, bool) Popups()
	{
		var (r, v) = (Off(), Off());
		Make<PopupActivator>(set: p => { p._rateUsScreen = r; p._videoPopup = v; });
		Host.Step();
		return (IsActive(r), IsActive(v));
	}

	[Fact]
	public void Rate_us_shows_after_three_wins_until_rated()
	{
		Make<GoogleAnalyticsV3>();
		var gm = MakeGameManager();
		Fresh(1);
		gm.Victories = 3;
		True(RateUs());
		// Showing the screen zeroes the victory count both on the GameManager and in the saved
		// prefs.
		Equal((0, 0), (gm.Victories, PlayerPrefsHelper.GetVictories()));
		Make<RateUsButton>().RateGame();
		Equal(new[] { Store }, Application.openedUrls);
		Equal(new[] { "Rate Game/Clicked//-1" }, GoogleAnalyticsV3.Hits);
		gm.Victories = 3;
		// After rating, three wins no longer bring the screen back, and on this odd run
		// PopupActivator shows the video popup instead.
		False(RateUs());
		Equal((false, true), Popups());
	}

	[Fact]
	public void Rate_us_on_even_runs_video_popups_on_odd_once()
	{
		var gm = MakeGameManager();
		Fresh(2);
		// On an even run the rate-us screen shows with no victories at all.
		True(RateUs());
		Equal((true, false), Popups());
		// The first PopupActivator sets the static flag, so a second one in the same run shows
		// nothing.
		Equal((false, false), Popups());
		Fresh(3);
		False(RateUs());
		Equal((false, true), Popups());
		Equal((false, false), Popups());
		gm.Victories = 3;
		// Three victories bring back the rate-us screen even though this run's popup was already
		// shown.
		Equal((true, false), Popups());
		Fresh(3);
		gm.Victories = 3;
		// On an odd run with three victories, rate-us is chosen over the video popup.
		Equal((true, false), Popups());
		Set<VideoPopup>(null, "_once", false);
		var (a, b) = (Off(), Off());
		// Of two VideoPopup instances, only the one made first shows its popup.
		foreach (var g in new[] { a, b }) Make<VideoPopup>(set: v => v._videoPopup = g);
		Host.Step();
		Equal((true, false), (IsActive(a), IsActive(b)));
	}

	[Fact]
	public void Rateme_shows_after_scene_loads_and_waits_after_later()
	{
		// Shown's first result is 0, so the prefab object itself is not counted as a shown prompt.
		var prompt = Host.Prefab(new GameObject("Prompt")).AddComponent<DestroyRateme>();
		prompt.Root = prompt.gameObject;
		Host.AddScene("Loader", () => Make<RatemeHandler>(set: r =>
		{
			// The Menu entry needs two loads, so the prompt appears on every second Menu load
			// while the wait since ratemedate has passed.
			r.Prefab = prompt.gameObject; r.ShowAgainTime = 1;
			r.TimeTables.Add(new RatemeTimeTable { Name = "Menu", ShowAfterCount = 2 });
		}));
		Host.AddScene("Menu", () => { });
		Host.LoadFirstScene();
		// Each call is one Menu load plus one frame and returns how many prompts exist afterwards.
		int Shown() { SceneManager.LoadScene("Menu"); Host.Step(); return Object.FindObjectsOfType<DestroyRateme>().Length; }
		Equal(new[] { 0, 1 }, new[] { Shown(), Shown() });
		// After the prompt is destroyed, the next two loads show nothing; once ratemedate is moved
		// two hours back, the prompt again appears on the second load.
		Object.FindObjectOfType<DestroyRateme>().Destroy();
		Equal(new[] { 0, 0 }, new[] { Shown(), Shown() });
		PlayerPrefs.SetString("ratemedate", DateTime.Now.AddHours(-2).ToString());
		Equal(new[] { 0, 1 }, new[] { Shown(), Shown() });
	}

	/// <summary>
	/// Two distinct sprites, compared by reference to tell selected stars from unselected ones.
	/// </summary>
	static readonly Sprite On = new Sprite(), Blank = new Sprite();

	/// <summary>
	/// Builds a star prompt: five star buttons, each with an Image; a DestroyRateme whose root is
	/// the prompt itself; and three plain button objects.
	/// </summary>
	static StarHandler Prompt() => Make<StarHandler>("Prompt", s =>
	{
		s.StarRoot = new GameObject("Stars"); s.StarRoot.transform.SetParent(s.transform);
		for (int i = 0; i < 5; i++) Make<StarButton>(parent: s.StarRoot.transform, set: b => Add<Image>(b));
		s.DestroyHandler = Add<DestroyRateme>(s, d => d.Root = s.gameObject);
		(s.RateButton, s.NeverButton, s.LaterButton) = (new GameObject(), new GameObject(), new GameObject());
		(s.SelectedSprite, s.UnselectedSprite) = (On, Blank);
	});

	[Fact]
	public void Star_prompt_hovers_and_a_star_rates_and_disables_it()
	{
		var h = Make<RatemeHandler>(set: r => r.ShowRateButton = true);
		var s = Prompt();
		Host.Step();
		// With ShowRateButton set, only the rate button is active after the first frame.
		Equal((true, false, false), (IsActive(s.RateButton), IsActive(s.NeverButton), IsActive(s.LaterButton)));
		var stars = s.StarRoot.GetComponentsInChildren<Image>();
		Run(0.5f);
		Host.PointerEnter(stars[2].gameObject);
		// Entering the third star gives stars 0 to 2 the selected sprite and leaves the others
		// with no sprite.
		Equal(new[] { On, On, On, null, null }, stars.Select(i => i.sprite));
		Host.PointerExit(stars[1].gameObject);
		// Leaving the second star resets only stars 0 and 1 to the unselected sprite; star 2 keeps
		// the sprite from the enter.
		Equal(new[] { Blank, Blank, On, null, null }, stars.Select(i => i.sprite));
		Host.Click(stars[4].gameObject);
		// Clicking the fifth star destroys both the prompt and its handler, which Unity's
		// overloaded == reports as null, saves ratemeDisabled as 1 and opens the store.
		True(s == null && h == null);
		Equal(1, Pref("ratemeDisabled"));
		Equal(new[] { Store }, Application.openedUrls);
	}

	[Fact]
	public void Never_closes_and_disables_the_prompt_helper_shows_screen_two()
	{
		Make<RatemeHandler>();
		var s = Prompt();
		Host.Step();
		s.NeverClicked();
		True(s == null);
		Equal(1, Pref("ratemeDisabled"));
		// Never disables the prompt as a star does but opens nothing.
		Empty(Application.openedUrls);
		var second = new GameObject();
		var first = Make<rateMeHelper>(set: r => r.secondScreen = second);
		Host.Step();
		// The helper hides its second screen when it starts, even though that object was created
		// active.
		False(IsActive(second));
		first.goToSecondScreen();
		Equal((true, false), (IsActive(second), IsActive(first)));
	}

	static AudioSource Source(string name) => Make<AudioSource>(name);

	[Fact]
	public void Music_slider_shows_and_saves_music_volume()
	{
		PlayerPrefs.SetFloat("Music", 0.3f);
		// The listener is attached by hand, so that setting slider.value below reaches
		// OnValueChanged.
		var v = Make<VolumeSlider>("Music slider", s => { s._audioSource = Source("Music"); Add<Slider>(s).onValueChanged.AddListener(s.OnValueChanged); });
		Host.Step();
		var slider = v.GetComponent<Slider>();
		Equal((0.3f, 0.3f), (slider.value, v._audioSource.volume));
		slider.value = 0.7f;
		Equal((0.7f, 0.7f), (PlayerPrefs.GetFloat("Music"), v._audioSource.volume));
	}

	[Fact]
	public void Sound_volume_defaults_saves_and_applies()
	{
		var v = Make<VolumeSlider>("Sound slider", s => { s._audioSource = Source("Sound"); Add<Slider>(s); });
		var load = Make<VolumeLoad>("Music slider", s => Add<Slider>(s));
		Host.Step();
		// With no saved values, both sliders start at 1.
		Equal((1f, 1f), (v.GetComponent<Slider>().value, load.GetComponent<Slider>().value));
		v.OnValueChanged(0.4f);
		Equal(0.4f, PlayerPrefs.GetFloat("Sound"));
		var set = Make<SetSound>(set: s => { s.Sound = Source("S"); s.Music = Source("M"); });
		Host.Step();
		// On its first start SetSound puts both sources at 0.5 and records FirstStart as 1, even
		// though Sound was saved as 0.4 just before.
		Equal((0.5f, 0.5f, 1), (set.Sound.volume, set.Music.volume, Pref("FirstStart")));
		PlayerPrefs.SetFloat("Sound", 0.2f);
		// One more frame picks up the changed Sound pref, so SetSound keeps reapplying it while it
		// runs.
		Host.Step();
		Equal(0.2f, set.Sound.volume);
		var plane = Make<SetSoundAirPlane>();
		var engine = Make<AudioSource>(parent: plane, set: a => a.volume = 0.5f);
		Host.Step();
		// The child engine source at 0.5 ends at 0.1, which is 0.5 scaled by the saved Sound level
		// of 0.2.
		Equal(0.1f, engine.volume, 4);
	}

	static T Mute<T>(string src) where T : Component => Make<T>(set: m =>
	{
		// dynamic lets one builder fill the identically named fields of both MuteButton and
		// MuteLoad.
		dynamic d = m; d._muteImage = Off(); d._audioSouce = Source(src);
		// Only the Sound variant gets _audioSouceObject: sound muting deactivates that object,
		// while music muting sets the source's mute flag.
		if (src == "Sound") d._audioSouceObject = d._audioSouce.gameObject;
	});

	[Fact]
	public void Mute_buttons_toggle_music_and_sound_each_alone()
	{
		var (music, sound) = (Mute<MuteButton>("Music"), Mute<MuteButton>("Sound"));
		sound.OnClick();
		// Muting sound writes SoundBool only; MusicBool stays 0.
		Equal((false, true, 1, 0), (IsActive(sound._audioSouceObject), IsActive(sound._muteImage), Pref("SoundBool"), Pref("MusicBool")));
		music.OnClick();
		Equal((true, true, 1), (music._audioSouce.mute, IsActive(music._muteImage), Pref("MusicBool")));
		var (lm, ls) = (Mute<MuteLoad>("Music"), Mute<MuteLoad>("Sound"));
		Host.Step();
		// New MuteLoad instances read the saved flags on their first frame and apply them the same
		// way the buttons do.
		Equal((true, true, true, false), (lm._audioSouce.mute, IsActive(lm._muteImage), IsActive(ls._muteImage), IsActive(ls._audioSouceObject)));
		music.OnClick(); sound.OnClick();
		// A second click on each button undoes its own mute and writes 0 back.
		Equal((false, 0, true, 0), (music._audioSouce.mute, Pref("MusicBool"), IsActive(sound._audioSouceObject), Pref("SoundBool")));
	}

	[Fact]
	public void Settings_switch_controls_and_return_to_pause()
	{
		var set = Make<SettingsScreen>(set: s => { s._tiltControl = Make<TiltControls>(set: t => t.enabled = false); s._joystick = new GameObject(); s._pauseScreen = Off(); });
		set.SetTiltControl();
		// Choosing tilt enables TiltControls, hides the joystick, closes settings and reopens the
		// pause screen.
		Equal((true, false, false, true), (set._tiltControl.enabled, IsActive(set._joystick), IsActive(set), IsActive(set._pauseScreen)));
		set.SetJoystickControl();
		Equal((false, true), (set._tiltControl.enabled, IsActive(set._joystick)));
	}

	[Fact]
	public void Events_reach_analytics_debugger_prints_once_dropped_ones_not()
	{
		var ga = Make<GoogleAnalyticsV3>();
		Make<AnalyticsDebugger>();
		string sent = Out(() => { AnalyticEvents.Mission("M", MissionAction.Ended, MissionResult.WIN); AnalyticsManager.SendEventToAnalytics("A", "B", "C"); });
		Object.DestroyImmediate(ga);
		string dropped = Out(AnalyticEvents.ClickedOnMoreGames);
		// AnalyticsManager.SetDebugging is static, so it is turned off here to keep later tests
		// quiet.
		AnalyticsManager.SetDebugging(false);
		Equal(new[] { "Mission/Ended - WIN//-1", "A/B/C/-1" }, GoogleAnalyticsV3.Hits);
		// Splitting on the marker yields one more piece than there are matches, so two printed
		// events give 3 − 1 = 2.
		Equal(2, sent.Split("- ANALYTICS -").Length - 1);
		DoesNotContain("- ANALYTICS -", dropped);
		// With no analytics instance, the event is dropped with a notice and neither recorded nor
		// printed as sent.
		Contains("No analytics instance.", dropped);
	}

	[Fact]
	public void Push_registers_and_sends_the_code_to_the_server()
	{
		var port = new TcpListener(IPAddress.Loopback, 0);
		// Binding to port 0 makes the system pick a free port, which is read and then released so
		// the HTTP listener can take it.
		port.Start(); string was = vg_interstitial.houseadslink, url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/"; port.Stop();
		var server = new HttpListener();
		// houseadslink is static; its old value is kept in was and restored before the asserts
		// run.
		server.Prefixes.Add(vg_interstitial.houseadslink = url); server.Start();
		var got = server.GetContextAsync();
		Make<NativeGCMListener>();
		Run(1f);
		// Waits at most five seconds for the registration request to arrive.
		bool came = got.Wait(5000);
		vg_interstitial.houseadslink = was; server.Stop();
		True(came);
		var (q, gcm) = (got.Result.Request.QueryString, NativeGCM.Instance());
		Equal((vg_interstitial.GAndroidPushNotId, url), (gcm.Topics[0], gcm.ServerUrl));
		// The request carries the registration id, the bundle id and the device id as query
		// values.
		Equal((gcm.RegistrationId, Application.bundleIdentifier, SystemInfo.deviceUniqueIdentifier), (q["savedevicecode"], q["bid"], q["deviceid"]));
	}

	[Fact]
	public void Notification_opens_the_store_or_only_a_web_address()
	{
		Make<NativeNotificationListener>();
		// The space in the package id is escaped to %20, and of the two openurl actions only the
		// https address is opened; the file address is dropped.
		foreach (var (action, info) in new[] { ("opengame", "com.a b"), ("openurl", "https://x.y/z"), ("openurl", "file:///etc") })
			NativeNotificationAgent.ClickNotification(new Dictionary<string, string> { ["action"] = action, ["actioninfo"] = info });
		Equal(new[] { "market://details?id=com.a%20b", "https://x.y/z" }, Application.openedUrls);
	}

	[Fact]
	public void House_ad_pulses_between_its_sizes()
	{
		var p = Make<HouseAdPulsade>(set: h => Add<Image>(h).rectTransform.sizeDelta = new Vector2(100, 50));
		var sizes = new List<float>();
		for (int i = 0; i < 240; i++) { Host.Step(); sizes.Add(((RectTransform)p.transform).sizeDelta.x); }
		// From a width of 100 the pulse spans about 95 to 105, a 5% swing either way, and 240
		// frames reach both ends.
		InRange(sizes.Min(), 94.9f, 95.5f);
		InRange(sizes.Max(), 104.5f, 105.1f);
	}

	/// <summary>
	/// Reports Escape as released for exactly one frame, then clears it so later frames do not see
	/// it.
	/// </summary>
	static void Escape() { Input.keysUp.Add(KeyCode.Escape); Host.Step(); Input.keysUp.Clear(); }

	[Fact]
	public void Back_button_only_while_enabled_toggle_every_second()
	{
		int pressed = 0, toggled = 0;
		var b = Make<BackButtonToggle>(set: h => { Set<BackButtonHandler>(h, "_automaticEnableDisable", true); h.DoThisWhenBackButtonPressed.AddListener(() => pressed++); h.DoThisWhenToggled.AddListener(() => toggled++); });
		Escape(); Escape(); Escape();
		// Three presses fire the press event three times but the toggle event only once.
		Equal((3, 1), (pressed, toggled));
		b.enabled = false;
		False(b.IsEnabled);
		b.enabled = true;
		// After the component is re-enabled, SetEnabledState(false) on its own keeps Escape from
		// firing.
		b.SetEnabledState(false);
		Escape();
		Equal(3, pressed);
	}

	[Fact]
	public void Menu_helpers_go_back_toggle_activate_highlight_load_quit()
	{
		Host.AddScene("Game", () => { });
		var (menu, shop) = (Off(), new GameObject());
		var t = Make<MenuTransition>(set: m => { m.From = shop; m.To = menu; });
		Make<BackButtonHandler>(set: b => { b.IsEnabled = true; b.DoThisWhenBackButtonPressed.AddListener(t.Go); });
		Escape();
		Equal((true, false), (IsActive(menu), IsActive(shop)));
		Make<Activator>(set: a => a._target = shop);
		Host.Step();
		True(IsActive(shop));
		Make<ActiveStateToggler>(set: a => a._target = shop).ToggleActiveState();
		False(IsActive(shop));
		var h = Make<ButtonHighlight>(set: b => { b._text = Make<Text>(); b._button = Make<Button>(); });
		// While enabled, the highlight copies the button's pressed colour to the text; disabling
		// it restores the normal colour.
		Equal(h._button.colors.pressedColor, h._text.color);
		h.enabled = false;
		Equal(h._button.colors.normalColor, h._text.color);
		Make<SceneLoader>(set: s => s.SceneName = "Game").LoadScene();
		// The scene switch shows only after one more frame.
		Host.Step();
		Equal("Game", SceneManager.GetActiveScene().name);
		Make<QuitGame>().Quit();
		// Quit only sets Application.quitRequested here, so the test can read it back.
		True(Application.quitRequested);
	}
}
