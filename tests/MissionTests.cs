/*
 * Exercises mission gameplay end to end on small scenes. Setup builds the game scene inside
 * Host.Build: a GameManager for one mission id, a kinematic player plane, achievements, a hidden
 * house ad and an inactive Mission object. That Mission always carries a crash LOSE condition plus
 * whatever conditions the test adds through its callback. Tests then move the plane onto trigger
 * boxes made by Point, advance time with Run, and check screens, gold, stars, PlayerPrefs keys and
 * analytics hits. The control tests skip Setup and build only a plane and its UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static MissionCondition.ConditionType;

public class MissionTests : GameTest
{
	/// <summary>
	/// Filled in by GM and Setup. xUnit makes a new class instance for each test, so these fields
	/// never carry over between tests.
	/// </summary>
	GameManager gm;
	Mission mission;
	Aircraft plane;
	Achievements ach;
	GameObject houseAd;

	/// <summary>
	/// These read through gm, mission and plane, so they are only usable after Setup (or GM and
	/// Plane) has run. Won and Lost depend on the screens starting inactive.
	/// </summary>
	int Gold => gm.GetComponent<Gold>().Amount;
	bool Won => mission._winScreen.gameObject.activeSelf;
	bool Lost => mission._loseScreen.gameObject.activeSelf;
	SoundManager Sound => plane.GetComponentInChildren<SoundManager>();

	/// <summary>
	/// Writes a non-public instance field by name. If no such field is found, GetField returns null
	/// and the call throws a NullReferenceException.
	/// </summary>
	static void Set(object o, string field, object v) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);

	// Gives each empty label, image, sound or object field a new object, as the inspector would.
	static T Fill<T>(T c) where T : Component
	{
		// GetFields() with no flags returns public fields only. GetValue returns object, so the
		// null test is plain reference equality, not Unity's overloaded ==. A component field is
		// filled only when its type lives in the same assembly as GameObject; other component
		// types are left as they are.
		foreach (var f in typeof(T).GetFields())
			if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(GameObject).Assembly))
				f.SetValue(c, f.FieldType == typeof(GameObject) ? new GameObject(f.Name) : new GameObject(f.Name).AddComponent(f.FieldType));
		return c;
	}

	// A trigger box of size 10 at (x, y, 0).
	static T Point<T>(float x, float y = 50, bool on = false) where T : Component => Make<T>(typeof(T).Name + x, p =>
	{
		// Points start inactive unless `on` is set, so tests can check that conditions switch them
		// on. The default y of 50 matches the spawn height, so FlyTo puts the plane inside the
		// box.
		p.gameObject.SetActive(on);
		Add<Collider>(p, c => c.isTrigger = true);
		p.transform.position = new Vector3(x, y, 0);
		p.transform.localScale = Vector3.one * 10;
	});

	/// <summary>
	/// The Rigidbody is kinematic so the plane stays wherever a test puts its transform.
	/// </summary>
	static Aircraft Plane() => Make<Aircraft>("Airplane", a => { Add<GAircraft>(a); Add<Collider>(a); Add<Rigidbody>(a, r => r.isKinematic = true); });

	/// <summary>
	/// Assigns the gm field as a side effect. The three objective prizes are chosen so totals can
	/// be told apart: objectives 1 and 3 give 100 + 300 = 400, and objectives 1 and 2 give 100 + 20
	/// = 120.
	/// </summary>
	GameManager GM(int id) => gm = Make<GameManager>("GameManager", g =>
	{
		var gold = Add<Gold>(g);
		Add<GameProgress>(g, p => { p._gold = gold; p._isPlaneUnlocked = new bool[6]; });
		Add<MissionInfoManager>(g, m => m._missionInfos = new[] { Add<MissionInfo>(g, i =>
			{ i._id = id; i._title = "T"; i._description = "D"; i._objective1Prize = 100; i._objective2Prize = 20; i._objective3Prize = 300; }) });
	});

	// The Game scene around mission `id`: the mission (lost on a crash) with win/lose screens, the player, achievements, house ad.
	void Setup(int id, Action<Mission> conditions = null)
	{
		// The whole scene is built in one Host.Build callback. The mission is created inactive and
		// holds the player, a spawn point at (0, 50, 0), and hidden win and lose screens.
		Host.Build(() =>
		{
			Make<GoogleAnalyticsV3>();
			Make<AudioSource>("NotificationWaypoint");
			Make<AudioSource>("NotificationStar");
			GM(id);
			plane = Plane();
			plane.tag = "Player";
			Add<CrashDetector>(plane);
			Fill(Add<SoundManager>(Make<ThrottleReplicator>("Visual models", parent: plane)));
			ach = Make<Achievements>("AchievementManager", a => { a.achievements = Enumerable.Range(0, 20).Select(i => new AchievementNames { name = "A" + i }).ToList(); a.proBools = new bool[3]; });
			houseAd = Make<vg_interstitial>("HouseAd", v => v.gameObject.SetActive(false)).gameObject;
			Make<helper>("BigHouseAd", h => h.vgha = houseAd);
			mission = Make<Mission>("Mission", m =>
			{
				m.gameObject.SetActive(false);
				m._player = plane.gameObject;
				m._spawnPoint = new GameObject("Spawn").transform;
				m._spawnPoint.position = new Vector3(0, 50, 0);
				m._winScreen = Screen("Win");
				m._loseScreen = Screen("Lose");
				Add<ConditionCrash>(m, c => { c.Type = LOSE; c._aircraft = plane; });
				conditions?.Invoke(m);
			});
			// The array is sized id + 1 so that index id holds the mission; every other slot stays
			// null.
			var list = new GameObject[id + 1];
			list[id] = mission.gameObject;
			Make<MissionManager>(set: mm => mm._missions = list);
		});
		// These are set after the scene is built. The restart test overrides DidRestart again
		// before any time passes.
		gm.CurrentMission = id;
		gm.DidRestart = false;
	}

	/// <summary>
	/// Screens start hidden and get filled placeholder fields, so their labels and star objects can
	/// be read after a win.
	/// </summary>
	static MissionInfoScreen Screen(string n) => Make<MissionInfoScreen>(n, s => { s.gameObject.SetActive(false); Fill(s); });

	/// <summary>
	/// A WIN condition over the given waypoints, in the order they are passed.
	/// </summary>
	static void Way(Mission m, params MissionWaypoint[] w) => Add<ConditionWaypoints>(m, c => { c.Type = WIN; c.Waypoints = w.ToList(); });

	/// <summary>
	/// Teleports the plane onto the component and then advances time, 0.2 s by default.
	/// </summary>
	void FlyTo(Component c, float seconds = 0.2f)
	{
		plane.transform.position = c.transform.position;
		Run(seconds);
	}

	// 17. Mission flow
	[Fact]
	public void Won_mission_pauses_pays_and_shows_the_win_screen()
	{
		// The single waypoint is the only win condition. No star is collected, so objectives 1 and
		// 3 pay 400 in total.
		var wp = Point<MissionWaypoint>(100);
		Setup(3, m => Way(m, wp));
		var label = Make<ObjectiveLabel>(set: o => Add<Text>(o));
		Run(0.1f);
		// After 0.1 s the plane must already be at the mission's spawn point.
		Assert.Equal(new Vector3(0, 50, 0), plane.transform.position);
		Assert.Equal("D", label.GetComponent<Text>().text);
		FlyTo(wp, 1.2f);
		var win = mission._winScreen;
		Assert.True(Won && !mission.gameObject.activeSelf);
		// A won mission stops time: timeScale is 0.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("T", win._title.text);
		Assert.Equal("400", win._totalPrize.text);
		Assert.Equal(400, Gold);
		// Star indices are 0-based: 0 and 2 unlock, while 1 (the star pickup) stays locked.
		Assert.True(gm.GetProgress().IsStarUnlocked(3, 0) && !gm.GetProgress().IsStarUnlocked(3, 1) && gm.GetProgress().IsStarUnlocked(3, 2));
		Assert.False(win._star1Empty.activeSelf);
		Assert.Equal(1, gm.Victories);
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementA0"));
		Assert.Contains("Mission/Ended - WIN//-1", GoogleAnalyticsV3.Hits);
		// No house ad is shown on a first win.
		Assert.False(houseAd.activeSelf);
	}

	[Fact]
	public void Win_after_restart_keeps_star_3_locked_shows_house_ad_on_2nd_win_and_rate_me()
	{
		// With one mission already counted, this win is the second one played.
		PlayerPrefs.SetInt("MissionCountPlayed", 1);
		var wp = Point<MissionWaypoint>(100);
		Setup(3, m => { m.rateMe = true; Way(m, wp); });
		var prompt = Host.Prefab(new GameObject("Prompt"));
		Make<WelbeVel.Rateme.RatemeHandler>("RatemeHandler", r => r.Prefab = prompt);
		gm.DidRestart = true;
		// Star index 1 is taken before the run, and the restart flag blocks index 2. The screen
		// total is therefore 100 + 20 = 120.
		gm.GetProgress().UnlockStar(3, 1);
		Run(0.1f);
		FlyTo(wp, 1.2f);
		Assert.False(gm.GetProgress().IsStarUnlocked(3, 2));
		Assert.Equal(400, Gold);
		Assert.Equal("120", mission._winScreen._totalPrize.text);
		Assert.True(houseAd.activeSelf && houseAd.GetComponent<vg_interstitial>().BannerShown);
		Assert.NotNull(GameObject.Find("Prompt(Clone)"));
	}

	[Fact]
	public void Won_mission_is_recorded_for_the_plane_missions_achievement()
	{
		// Missions 1 to 10 except 3 are pre-marked, so winning mission 3 completes the set and
		// sets AchievementA2.
		for (int i = 1; i <= 10; i++) if (i != 3) PlayerPrefs.SetInt("MissionID" + i, 1);
		var wp = Point<MissionWaypoint>(100);
		Setup(3, m => Way(m, wp));
		Run(0.1f);
		FlyTo(wp);
		Assert.Equal(1, PlayerPrefs.GetInt("MissionID3"));
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementA2"));
	}

	// 17 (lose) and 19. Crash
	[Fact]
	public void Body_hitting_the_ground_loses_with_death_sound()
	{
		Setup(3);
		Run(0.1f);
		// A wide, flat ground at the origin. Moving the plane to y 0.5 makes its body touch the
		// ground.
		Make<Collider>("Ground", c => c.transform.localScale = new Vector3(100, 1, 100));
		plane.transform.position = new Vector3(0, 0.5f, 0);
		Run(0.1f);
		Assert.True(plane.IsCrashed && Lost && !Won);
		// A ground crash plays only the plain crash sound. Test 179 shows a water crash plays both
		// sounds.
		Assert.True(Sound.crash.isPlaying && !Sound.crashWater.isPlaying);
		Assert.Contains("Mission/Ended - FAIL//-1", GoogleAnalyticsV3.Hits);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, gm.Victories);
		Assert.Equal(0, Gold);
	}

	[Fact]
	public void Water_crash_trigger_crashes_with_water_sound_and_death_achievement()
	{
		var water = Point<CrashTrigger>(100, on: true);
		Setup(3);
		Run(0.1f);
		FlyTo(water);
		Assert.True(plane.IsCrashed && Lost);
		Assert.True(Sound.crashWater.isPlaying && Sound.crash.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementA19"));
	}

	[Fact]
	public void Landing_gear_touch_grounds_leaving_is_airborne_body_touch_crashes()
	{
		Setup(3);
		// Gear sits 2 below the plane's centre, so it touches the ground at 47.2 before the body
		// does.
		var gear = Make<GSLandingGearAux>("Gear", g => Add<Collider>(g), plane);
		gear.transform.localPosition = new Vector3(0, -2, 0);
		Run(0.1f);
		Make<Collider>("Ground", c => c.transform.position = new Vector3(0, 47.2f, 0));
		Run(0.1f);
		Assert.True(plane.IsGrounded && !plane.IsCrashed);
		// Lifting the plane to y 60 takes the gear off the ground. Lowering it to y 48 lets the
		// body reach the ground, which counts as a crash.
		plane.transform.position = new Vector3(0, 60, 0);
		Run(0.1f);
		Assert.False(plane.IsGrounded);
		plane.transform.position = new Vector3(0, 48, 0);
		Run(0.1f);
		Assert.True(plane.IsCrashed && Lost);
	}

	// 18. Waypoints
	[Fact]
	public void Waypoints_show_one_at_a_time_with_landmarks_and_win_after_the_last()
	{
		var a = Point<MissionWaypoint>(100);
		var b = Point<MissionWaypoint>(200);
		Setup(3, m => Way(m, a, b));
		var marks = new List<string>();
		mission.OnAddLandMark += (s, e) => marks.Add("+" + e.MarkID);
		mission.OnRemoveLandMark += (s, e) => marks.Add("-" + e.MarkID);
		// A non-player collider placed inside waypoint a. Waypoint a must still be active
		// afterwards, so only the player counts.
		Make<Collider>("Bird", c => { Add<Rigidbody>(c, r => r.isKinematic = true); c.transform.position = new Vector3(103, 50, 0); });
		Run(0.2f);
		Assert.True(a.gameObject.activeSelf && !b.gameObject.activeSelf);
		FlyTo(a);
		Assert.True(!a.gameObject.activeSelf && b.gameObject.activeSelf && !Won);
		Assert.True(GameObject.Find("NotificationWaypoint").GetComponent<AudioSource>().isPlaying);
		// A collider child 20 to the right: with the plane at x 180 it sits on waypoint b at x
		// 200. This shows that colliders on the plane's children also count.
		Make<Collider>("Wing", parent: plane).transform.localPosition = new Vector3(20, 0, 0);
		plane.transform.position = new Vector3(180, 50, 0);
		Run(0.1f);
		Assert.True(Won);
		// Each waypoint's mark is added when it is shown and removed when it is reached, in order.
		// All marks share one numeric part, the \1 backreference.
		Assert.Matches(@"^\+Waypoint_(\d+)_0 -Waypoint_\1_0 \+Waypoint_\1_1 -Waypoint_\1_1$", string.Join(" ", marks));
	}

	[Fact]
	public void Land_waypoint_counts_only_below_5_metres_per_second()
	{
		var land = Point<LandWaypoint>(100);
		Setup(3, m => Way(m, land));
		Run(0.1f);
		var rb = plane.GetComponent<Rigidbody>();
		// At 6 m/s the plane sits on the land waypoint for 1 s without it counting. After dropping
		// to 4 m/s it counts within 0.1 s.
		rb.velocity = new Vector3(6, 0, 0);
		FlyTo(land, 1f);
		Assert.True(land.gameObject.activeSelf && !Won);
		rb.velocity = new Vector3(4, 0, 0);
		Run(0.1f);
		Assert.True(Won);
	}

	[Fact]
	public void Bad_waypoint_children_forward_to_their_parent_and_lose_the_mission()
	{
		// The group starts inactive and must be switched on by the condition. Only the leaf, two
		// levels down, has a trigger collider, and touching it loses.
		var bad = Make<BadWaypoints>("Bad", b => b.gameObject.SetActive(false));
		var leaf = Point<BadWaypoint>(100, on: true);
		leaf.transform.SetParent(Make<BadWaypoint>("Mid", parent: bad).transform);
		Setup(3, m => Add<ConditionWaypointsDeath>(m, c => { c.Type = LOSE; c.Waypoints = new List<BadWaypoints> { bad }; }));
		Run(0.1f);
		Assert.True(bad.gameObject.activeSelf && !Lost);
		FlyTo(leaf);
		Assert.True(Lost);
	}

	// 20. Cargo and water
	static Cargo Crate(float x, bool on) => Make<Cargo>("Crate" + x, c =>
	{
		// Cargo crates start with a disabled collider. Test 291 shows it is re-enabled within 0.3
		// s of a drop.
		c.gameObject.SetActive(on);
		Add<Rigidbody>(c);
		Add<Joint>(c);
		Add<Collider>(c, k => k.enabled = false);
		c.transform.position = new Vector3(x, 50, 0);
	});

	[Fact]
	public void Dropped_cargo_counts_on_its_target_and_a_lost_one_after_10s()
	{
		// The drop target sits at y 5 under x 20. The sink is a crash trigger that also counts
		// cargo, placed far off at x -100.
		var target = Point<CargoTrigger>(20, 5, true);
		var sink = Add<CargoTrigger>(Point<CrashTrigger>(-100, 0, true));
		var crate = Crate(20, false);
		var lost = Crate(60, true);
		WaterIndicator indicator = null;
		Setup(3, m =>
		{
			Add<DropCargoMissionSetup>(m, s => s._cargo = crate.gameObject);
			indicator = Fill(Add<WaterIndicator>(m));
			Add<DropCargoCondition>(m, c => { c.Type = WIN; c._targetAmount = 2; c._triggers = new[] { target, sink }; });
		});
		ach.cargo = crate.gameObject;
		ach.dropDistance = 30;
		var marks = new List<string>();
		mission.OnAddLandMark += (s, e) => marks.Add(e.MarkID);
		// The setup shows the crate between 0.9 s and 1.1 s. The two triggers get marks ending in
		// _1 and _2, sharing one number.
		Run(0.9f);
		Assert.False(crate.gameObject.activeSelf);
		Run(0.2f);
		Assert.True(crate.gameObject.activeSelf && indicator._indicatorGO.activeSelf);
		Assert.Matches(@"^DropOff(\d+)_1 DropOff\1_2", string.Join(" ", marks));
		ach.OnDrop();
		crate.Drop();
		lost.Drop();
		Run(0.1f);
		Assert.False(crate.GetComponent<Collider>().enabled);
		Run(0.2f);
		Assert.True(crate.GetComponent<Collider>().enabled);
		// A dropped crate's mass becomes 1000.
		Assert.Equal(1000, crate.GetComponent<Rigidbody>().mass);
		Run(4f);
		// The crate that lands on the target is hidden within about 4.3 s of the drop. The crate
		// that lands nowhere is counted only later, at about 10 s, which completes the target of
		// 2.
		Assert.False(crate.gameObject.activeSelf);
		Assert.Equal("4/5", indicator._label.text);
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementA16"));
		Assert.False(Won);
		Run(6f);
		Assert.True(Won);
		Assert.Equal("3/5", indicator._label.text);
	}

	[Fact]
	public void Water_gun_water_puts_out_a_fire_once()
	{
		var fire = Point<CargoTriggerOnce>(20, 5, true);
		// Template for the water the gun spawns. Its collider starts disabled, like cargo.
		var water = Host.Prefab(new GameObject("Water"));
		water.AddComponent<Rigidbody>();
		water.AddComponent<Collider>().enabled = false;
		water.AddComponent<Cargo>();
		water.AddComponent<Water>();
		var gun = Make<WaterGun>("Gun", g => { g._water = water; g.transform.position = new Vector3(20, 50, 0); });
		var button = new GameObject("DropWater");
		button.SetActive(false);
		Setup(3, m =>
		{
			Add<FirefightMissionSetup>(m, f => f._waterDropButton = button);
			Add<DropCargoCondition>(m, c => { c.Type = WIN; c._triggers = new[] { fire }; });
		});
		Run(0.1f);
		Assert.True(button.activeSelf);
		gun.DropWater();
		var drop = GameObject.Find("Water(Clone)");
		// The spawned water appears at the gun's position, and its collider turns on between 0.8 s
		// and 1.1 s.
		Assert.Equal(gun.transform.position, drop.transform.position);
		Run(0.8f);
		Assert.False(drop.GetComponent<Collider>().enabled);
		Run(0.3f);
		Assert.True(drop.GetComponent<Collider>().enabled);
		Run(3f);
		// A one-time trigger hides itself once hit and meets the single-trigger WIN condition.
		Assert.True(!fire.gameObject.activeSelf && Won);
	}

	[Fact]
	public void Misses_count_through_the_crash_trigger_and_helpers_hide_objects()
	{
		var sink = Add<CargoTrigger>(Point<CrashTrigger>(-100, 0, true));
		var gone = Point<CargoDissapear>(100, on: true);
		new GameObject("DropButton");
		Setup(3, m =>
		{
			Add<DropDisable>(m);
			Add<DropCargoCondition>(m, c => { c.Type = LOSE; c._targetAmount = 2; c._triggers = new[] { sink }; });
		});
		Make<AutoDestroyer>();
		var water = Make<Water>(set: w => { Add<Rigidbody>(w, r => r.isKinematic = true); Add<Collider>(w, c => c.enabled = false); });
		Run(0.1f);
		// GameObject.Find skips inactive objects, so this passes whether the button was destroyed
		// or only deactivated.
		Assert.Null(GameObject.Find("DropButton"));
		FlyTo(gone);
		Assert.False(gone.gameObject.activeSelf);
		Run(9.9f);
		Assert.False(Lost);
		// Unity's overloaded == treats a destroyed object as null. The standalone water must
		// survive to 10 s and be gone by 11 s, the same window in which the miss count makes the
		// mission lose.
		Assert.True(water != null);
		Run(1f);
		Assert.True(Lost);
		Assert.True(water == null);
	}

	// 21. Timed
	[Fact]
	public void Timer_starts_at_its_gate_counts_down_in_red_and_is_met_when_up()
	{
		var gate = Point<TimerStarter>(100, on: true);
		var label = Make<TimerLabel>(set: l => { l.gameObject.SetActive(false); Add<Text>(l); });
		Setup(3, m => Add<TimeCondition>(m, c => { c.Type = WIN; c._startTrigger = gate; c._label = label; c._timeLimitInSeconds = 70; }));
		// Re-enabling the label here still leaves it hidden, because it only appears once the gate
		// is crossed.
		label.gameObject.SetActive(true);
		Assert.False(label.gameObject.activeSelf);
		Run(5f);
		Assert.False(Won);
		FlyTo(gate);
		var text = label.GetComponent<Text>();
		// 0.2 s after the gate the remaining time is 69.8 s, shown as "01:09", so the display
		// rounds down. After 60 s more, 9.8 s shows as "00:09" in red.
		Assert.Equal("01:09", text.text);
		Assert.NotEqual((Color)new Color32(211, 0, 0, 255), text.color);
		Run(60f);
		Assert.Equal("00:09", text.text);
		Assert.Equal((Color)new Color32(211, 0, 0, 255), text.color);
		Run(10f);
		Assert.True(Won);
	}

	// 22. Star
	[Fact]
	public void Star_pays_objective_2_only_the_first_time_and_particles_face_the_player()
	{
		var lone = Make<StarParticles>();
		Run(0.1f);
		// Without a scene and player, StarParticles disables itself.
		Assert.False(lone.enabled);
		var star = Point<Star>(100, on: true);
		var again = Point<Star>(200, on: true);
		Setup(3);
		var particles = Make<StarParticles>(set: p => p.transform.position = new Vector3(0, 50, 100));
		Run(0.1f);
		// The particles at z 100 turn to face the player at the spawn point, (0, 50, 0): their
		// forward is (0, 0, -1).
		Assert.True(Vector3.Distance(new Vector3(0, 0, -1), particles.transform.forward) < 1e-3f);
		FlyTo(star);
		Assert.Equal(20, Gold);
		Assert.True(gm.GetProgress().IsStarUnlocked(3, 1) && !star.gameObject.activeSelf);
		Assert.True(GameObject.Find("NotificationStar").GetComponent<AudioSource>().isPlaying);
		FlyTo(again);
		// The second star hides itself but pays nothing more, because objective 2 is already
		// unlocked.
		Assert.Equal(20, Gold);
		Assert.False(again.gameObject.activeSelf);
	}

	// 23. Controls
	static EventTrigger.Entry On(EventTriggerType id, UnityEngine.Events.UnityAction<BaseEventData> call)
	{
		// Wraps a callback as an EventTrigger entry, so simulated pointer events reach the
		// joystick's handlers.
		var e = new EventTrigger.Entry { eventID = id };
		e.callback.AddListener(call);
		return e;
	}

	[Fact]
	public void Joystick_drag_steers_over_half_its_size_release_centres_and_throttle_slider_sets_throttle()
	{
		plane = Plane();
		// A 200 by 100 stick: half-sizes of 100 and 50 are the full-deflection distances.
		var stick = Add<Joystick>(Make<Image>("Stick", i => ((RectTransform)i.transform).sizeDelta = new Vector2(200, 100)), j => j._aircraft = plane);
		Add<EventTrigger>(stick, t => t.triggers.AddRange(new[] { On(EventTriggerType.BeginDrag, stick.OnBeginDrag), On(EventTriggerType.Drag, stick.OnDrag), On(EventTriggerType.EndDrag, d => stick.OnEndDrag()) }));
		var slider = Make<Slider>("Throttle", s => Add<ThrottleSlider>(s, t => { t.aircraft = plane.GetComponent<GAircraft>(); s.onValueChanged.AddListener(t.OnValueChanged); }));
		var orphan = Add<Joystick>(Make<Image>());
		Run(0.1f);
		// A joystick with no aircraft disables itself.
		Assert.False(orphan.enabled);
		Host.PointerDown(stick.gameObject, new Vector2(300, 300));
		Host.Drag(stick.gameObject, new Vector2(325, 250));
		// A drag of +25 in x is a quarter of 100, so the rudder is 0.5 + 0.25 = 0.75. A drag of
		// -50 in y is the full half-height, so the elevator is 1.
		Assert.Equal(0.75f, plane.Rudder, 3);
		Assert.Equal(1f, plane.Elevator, 3);
		Host.PointerUp(stick.gameObject, new Vector2(325, 250));
		// Releasing returns both axes to the neutral 0.5.
		Assert.True(plane.Rudder == 0.5f && plane.Elevator == 0.5f);
		Host.PointerDown(slider.gameObject, new Vector2(25, 0));
		Assert.Equal(0.75f, plane.Throttle, 3);
	}

	[Fact]
	public void Tilt_is_calibrated_at_start_and_smoothed_into_ailerons_and_elevator()
	{
		// The device tilt at start is taken as neutral, so both axes read 0.5 after calibration.
		Input.acceleration = new Vector3(0, -0.5f, -0.866f);
		plane = Plane();
		Add<TiltControls>(plane);
		Run(1f);
		Assert.Equal(0.5f, plane.Ailerons, 2);
		Assert.Equal(0.5f, plane.Elevator, 2);
		Input.acceleration = new Vector3(0.5f, -0.866f, -0.5f);
		Run(0.05f);
		// After 0.05 s the ailerons have moved only part of the way. By 1 s they settle at 0.75.
		Assert.InRange(plane.Ailerons, 0.51f, 0.74f);
		Run(1f);
		Assert.Equal(0.75f, plane.Ailerons, 2);
		Assert.Equal(0.75f, plane.Elevator, 2);
	}

	[Fact]
	public void Brakes_act_as_drag_only_within_8_metres_of_ground()
	{
		plane = Plane();
		var brakes = Add<BrakeController>(plane);
		plane.transform.position = new Vector3(0, 20, 0);
		Make<Collider>("Ground");
		brakes.SetBrakeInput(1);
		Run(0.1f);
		// At 20 m up, full brake input adds no drag. At 5 m, within the 8 m range, drag is 1.
		Assert.Equal(0f, plane.GetComponent<Rigidbody>().drag);
		plane.transform.position = new Vector3(0, 5, 0);
		Run(0.1f);
		Assert.Equal(1f, plane.GetComponent<Rigidbody>().drag);
	}

	[Theory]
	[InlineData(false, 0, "Free Flight/Started//-1")]
	[InlineData(true, 2, "Mission/Started//-1")]
	public void Hud_starts_tutorial_and_analytics_and_follows_the_gear_toggle(bool tutorialDone, int id, string hit)
	{
		// With the tutorial not done, its canvas group is faded in to alpha 1. Mission id 0 is
		// reported as free flight, and id 2 as a mission.
		PlayerPrefs.SetInt("Tutorial", tutorialDone ? 1 : 0);
		plane = Plane();
		Make<GearAnimation>("Gear", g => { Add<Animator>(g); g.deployTime = 4; }, plane);
		var highlight = new GameObject("Highlight");
		CanvasGroup tutorial = null;
		Toggle toggle = null;
		BrakesButton brake = null;
		Host.Build(() =>
		{
			Make<GoogleAnalyticsV3>();
			GM(id);
			// The private fields are set through reflection because they have no public setter
			// here.
			tutorial = Make<CanvasGroup>("Tutorial", c => { c.alpha = 0; Set(Add<TutorialManager>(c), "_canvasGroup", c); });
			brake = Make<BrakesButton>();
			toggle = Make<Toggle>("GearToggle", t =>
			{
				t.SetIsOnWithoutNotify(true);
				var gears = Add<LandingGearsToggle>(t, l => { Set(l, "_aircraft", plane); Set(l, "_highlight", highlight); });
				t.onValueChanged.AddListener(gears.ToggleLandingGears);
				Make<HudMediator>(set: h => { Set(h, "_brakeButton", brake); Set(h, "_landingGearsToggle", gears); });
			});
		});
		gm.CurrentMission = id;
		Run(2.6f);
		Assert.Contains(hit, GoogleAnalyticsV3.Hits);
		Assert.Equal(tutorialDone ? 0f : 1f, tutorial.alpha);
		Assert.True(AdmobAd.Instance().BannerVisible);
		Assert.False(highlight.activeSelf);
		plane.IsGrounded = true;
		Run(0.1f);
		// Being on the ground lights the gear toggle's highlight.
		Assert.True(highlight.activeSelf);
		Host.Click(toggle.gameObject);
		// Retracting the gear clears the highlight and hides the brake button. The toggle stays
		// non-interactable for a while after each click.
		Assert.True(plane.LandingGears == 0f && !highlight.activeSelf && !brake.gameObject.activeSelf);
		Run(0.1f);
		Assert.False(toggle.interactable);
		Run(1f);
		Assert.True(toggle.interactable);
		Host.Click(toggle.gameObject);
		Assert.True(plane.LandingGears == 1f && highlight.activeSelf && brake.gameObject.activeSelf);
	}
}
