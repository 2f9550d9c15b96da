/*
 * Xunit tests build small aircraft, HUD, camera and effect scenes from components, run the host
 * for set times and check positions, rotations, sounds and UI values. Plane and Visual make the
 * shared GAircraft with an ungravitated Rigidbody, and under it a ThrottleReplicator child holding
 * a SoundManager whose AudioSource fields are filled by reflection; g and rb keep the last plane
 * made. SetField writes private fields by name, Btn with Host.Click runs UnityEvent callbacks, and
 * On wires EventTrigger entries. Each assertion reads state after a Host.Step or Run, so the order
 * of steps in time matters.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class AircraftTests : GameTest
{
	GAircraft g; Rigidbody rb;

	void Plane(Vector3 e = default) => g = Make<GAircraft>("Airplane", a =>
	{
		a.tag = "Player"; a.transform.eulerAngles = e;
		rb = Add<Rigidbody>(a, r => r.useGravity = false); Add<Aircraft>(a); Add<Collider>(a);
	});
	SoundManager Visual()
	{
		Plane();
		return Add<SoundManager>(Make<ThrottleReplicator>("Visual models", parent: g), m =>
		{
			// Every public AudioSource field gets its own source, so later checks can read
			// isPlaying, volume and pitch on each one separately.
			foreach (var f in typeof(SoundManager).GetFields())
				if (f.FieldType == typeof(AudioSource)) f.SetValue(m, Add<AudioSource>(m));
		});
	}
	static Vector3 Vec3(float x, float y, float z = 0) => new Vector3(x, y, z);
	/// <summary>
	/// GetField gives null for a missing or public name, so a misspelt field fails with a
	/// NullReferenceException at SetValue.
	/// </summary>
	static void SetField(object o, string n, object v) => o.GetType().GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, v);
	static GameObject Btn(UnityAction a) { var b = Make<Button>(); b.onClick.AddListener(a); return b.gameObject; }
	/// <summary>
	/// worldPositionStays is false, so the child keeps local zero placement under its parent.
	/// </summary>
	static Transform Kid(string n, Component p) { var t = new GameObject(n).transform; t.SetParent(p.transform, false); return t; }
	static GameManager MakeGameManager() => Make<GameManager>("GameManager", m => Add<MissionInfoManager>(m, i => i._missionInfos = new[] { Add<MissionInfo>(m) }));
	static void MouseAt(float x) => Input.mousePosition = Vec3(x, 100);
	static float Roll(Component c) => c.transform.localEulerAngles.z;
	/// <summary>
	/// Quaternions are compared rather than Euler triples, so forms such as 300 and -60 degrees
	/// match; the tolerance is half a degree.
	/// </summary>
	static void Rot(Component c, float x, float y, float z) => Assert.InRange(Quaternion.Angle(c.transform.localRotation, Quaternion.Euler(x, y, z)), 0, 0.5f);
	static void On(EventTrigger e, EventTriggerType t, UnityAction<BaseEventData> a) { var x = new EventTrigger.Entry { eventID = t }; x.callback.AddListener(a); e.triggers.Add(x); }
	/// <summary>
	/// This overload drops the event data so parameterless callbacks can be wired.
	/// </summary>
	static void On(EventTrigger e, EventTriggerType t, UnityAction a) => On(e, t, d => a());

	[Fact]
	public void Flight_helpers()
	{
		Plane(Vec3(0, 0, 30));
		Add<Airbrake>(g); Add<FlightAssist>(g); Add<SpawnStabilizer>(g); Add<COM>(g, c => c.com = Vector3.forward);
		var w = Make<FrontWheelCorrection>(parent: g, set: x => x.transform.localEulerAngles = Vec3(5, 20, 5));
		g.inputThrottle_output = 1; g.inputGears_output = 0;
		Host.Step(0.02f);
		// The expected angles fit halving and negating the signed y with x and z cleared: 20 gives
		// -10, and 300 (-60) gives 30.
		Rot(w, 0, -10, 0);
		w.transform.localEulerAngles = Vec3(0, 300);
		Host.Step(0.02f);
		Rot(w, 0, 30, 0);
		// Drag is 0.01 with throttle 1 and gear output 0, and 0.07 with throttle 0 and gear output
		// 1.
		Assert.Equal(0.01f, rb.drag, 4);
		Assert.Equal(Vector3.forward, rb.centerOfMass);
		Run(0.9f);
		// Roll stays 30 through 0.9 s, then by 1.1 s it has moved between 1 and 29 and angularDrag
		// reads 0.05.
		Assert.Equal(30f, Roll(g), 2);
		Run(0.2f);
		Assert.Equal(0.05f, rb.angularDrag);
		Assert.InRange(Roll(g), 1, 29);
		g.inputThrottle_output = 0; g.inputGears_output = 1; rb.angularVelocity = Vector3.zero;
		Host.Step(0.02f);
		Assert.Equal(0.07f, rb.drag, 4);
		Assert.Equal(0, rb.angularVelocity.magnitude);
	}

	[Fact]
	public void Gear_animation_wheels_and_gear_sounds()
	{
		var s = Visual(); var wheels = new GameObject();
		var ga = Make<GearAnimation>(parent: s, set: x => { Add<Animator>(x); x.deployTime = 4; x.wheels = wheels; });
		int started = 0, done = 0; ga.OnAnimationStarted += () => started++; ga.OnAnimationDone += () => done++;
		Run(0.1f);
		g.inputGears_output = 0; Host.Step();
		var e = ScriptableObject.CreateInstance<WheelEvent>(); e.isRetracting = true;
		// A retracting WheelEvent entering a state hides the wheels object; a non-retracting one
		// shows it again.
		e.OnStateEnter(ga.animator, default, 0);
		Assert.False(wheels.activeSelf);
		Assert.True(s.gearStart.isPlaying);
		g.inputGears_output = 1; Run(0.5f);
		Assert.Equal(1, started);
		Run(0.6f);
		// After 1.1 s of gear output 1 one animation has finished and a second has started, with
		// gearMiddle and later gearEnd playing.
		Assert.Equal(1, done); Assert.Equal(2, started);
		Assert.True(s.gearMiddle.isPlaying);
		Run(2);
		Assert.True(s.gearEnd.isPlaying);
		e.isRetracting = false; e.OnStateEnter(ga.animator, default, 0);
		Assert.True(wheels.activeSelf);
	}

	[Fact]
	public void Engine_sound_view_and_water_death_once()
	{
		PlayerPrefs.SetFloat("Sound", 0.5f);
		var s = Visual(); var t = s.GetComponent<ThrottleReplicator>();
		g.inputThrottle_output = 1; Run(1);
		Assert.InRange(t.throttle, 0.1f, 0.3f);
		// The "Sound" preference of 0.5 scales the volume: a throttle of 0.2 gives (0.25 + 0.1) *
		// 0.5 = 0.175.
		Assert.Equal((0.25f + t.throttle * 0.5f) * 0.5f, s.engineFull.volume, 4);
		s.prop = true; Host.Step();
		Assert.Equal(1 + t.throttle * 0.2f, s.engineIdle.pitch, 4);
		Host.Click(Btn(s.Inside)); Host.Step();
		// Switching inside turns off engineFull, drops gearStart to 0.1 and moves pitch to
		// engineInside.
		Assert.False(s.engineFull.enabled); Assert.Equal(0.1f, s.gearStart.volume);
		Assert.Equal(0.75f + t.throttle * 0.75f, s.engineInside.pitch, 4);
		Make<Achievements>("AchievementManager", a => { a.enabled = false; for (int i = 0; i < 20; i++) a.achievements.Add(new AchievementNames()); });
		Make<CrashTrigger>(set: c => Add<Collider>(c, x => x.isTrigger = true));
		Run(0.1f);
		Assert.True(g.isCrashed && s.crash.isPlaying && s.crashWater.isPlaying);
		s.crash.Stop();
		g.transform.position = Vec3(0, 9); Run(0.1f);
		g.transform.position = Vector3.zero; Run(0.1f);
		// Moving through y 9 and back to 0 does not restart the crash sound, so the water death is
		// handled once.
		Assert.False(s.crash.isPlaying);
	}

	[Fact]
	public void Propellors_rudders_vapor_and_lights()
	{
		var p = Add<PropellorAnimation>(Visual(), x => { x.rightPropellors = new[] { Kid("R", x).gameObject }; x.leftPropellors = new[] { Kid("L", x).gameObject }; });
		var r = Make<Rudder>(set: x => { x.rudderExample = Kid("E", x); x.leftFrontRudder = Kid("LF", x); x.rightFrontRudder = Kid("RF", x); x.leftBackRudder = Kid("LB", x); x.rightBackRudder = Kid("RB", x); });
		var mat = new Material((Shader)null) { color = new Color(1, 0, 0) };
		Add<VaporGenerator>(g, v => v.trailMat = mat);
		rb.isKinematic = true; rb.velocity = Vec3(0, 0, 200);
		r.rudderExample.localEulerAngles = Vec3(0, -20);
		Host.Step();
		// One step at speed 200 turns the propellor by 1000 / 60, about 16.67 degrees.
		Assert.Equal(1000f / 60, Roll(p.rightPropellors[0].transform), 2);
		// The rudders follow the example's yaw: -20 puts the left front at 20 and left back at
		// -20, and +20 mirrors this on the right pair.
		Rot(r.leftFrontRudder, 0, 20, 0); Rot(r.leftBackRudder, 0, -20, 0);
		// Vapor alpha follows speed: 0.5 at 200, 1 at 400 and 0 at rest, while red and green are
		// kept.
		Assert.Equal(0.5f, mat.color.a, 3); Assert.Equal((1f, 0f), (mat.color.r, mat.color.g));
		r.rudderExample.localEulerAngles = Vec3(0, 20); rb.velocity *= 2;
		Host.Step();
		Rot(r.rightFrontRudder, 0, -20, 0); Rot(r.rightBackRudder, 0, 20, 0);
		Assert.Equal(1, mat.color.a);
		rb.velocity = Vector3.zero; Host.Step();
		Assert.Equal(0, mat.color.a);
		var pl = Make<PoliceLight>(); Host.Step();
		Assert.False(pl.gameObject.activeSelf);
		Host.Click(Btn(pl.Switch));
		Assert.True(pl.gameObject.activeSelf);
		var si = Make<Siren>(); Host.Click(Btn(si.Toggle));
		Assert.False(si.gameObject.activeSelf);
	}

	[Fact]
	public void Shadow_caster()
	{
		Plane(Vec3(10, 45)); rb.isKinematic = true; MakeGameManager().CurrentPlane = 1;
		new GameObject("LightDirection").transform.position = Vector3.down;
		Make<Collider>(set: c => c.transform.localScale = Vec3(1000, 1, 1000));
		var loc = new GameObject(); loc.transform.position = Vec3(50, 20);
		var sc = Make<ShadowCaster>(set: x => { x.shadowCasterLoc = loc; x.shadow = new GameObject(); x.shadows = new[] { new GameObject(), new GameObject() }; foreach (var o in x.shadows) o.SetActive(false); });
		var sh = sc.shadow.transform; var s1 = sc.shadows[1].transform;
		Host.Step();
		Assert.True(s1.gameObject.activeSelf);
		// With CurrentPlane 1 the second shadow is shown, and the shadow sits at (50, 0.75) under
		// the caster location at height 20.
		Assert.Equal(Vec3(50, 0.75f), sh.position);
		loc.transform.position = Vec3(50, 200); Host.Step();
		Assert.Equal(45, sh.position.x, 3);
		Rot(s1, 10, 45, 0);
	}

	[Fact]
	public void Altimeter_speedometer_navball()
	{
		Plane(Vec3(0, 0, 30)); g.transform.position = Vec3(0, 500); rb.velocity = Vec3(0, 0, 50);
		var alt = Add<Altimeter>(Make<Text>(), a => a._altimeterSlider = Make<Slider>());
		var spd = Add<Speedometer>(Make<Text>(), s => s._player = g.transform);
		var nav = Add<Navball>(Make<Image>(), n => n.airplane = g.transform);
		Run(0.2f);
		Assert.Equal("+500 m", alt.GetComponent<Text>().text);
		// 50 m/s is about 97.2 knots, shown as "097 knots"; the navball roll matches the plane's
		// 30 degrees.
		Assert.Equal("097 knots", spd.GetComponent<Text>().text);
		Assert.Equal(30, Roll(nav), 2);
		// With dynamic scaling 500, 5000 and 50000 m all read 0.5 and 200000 m reads 1; without it
		// 2500 m reads 0.25.
		foreach (var (y, v) in new[] { (500, .5f), (5000, .5f), (50000, .5f), (200000, 1), (2500, .25f) })
		{
			alt.dynamicScaling = y != 2500; g.transform.position = Vec3(0, y); Host.Step(0.02f);
			Assert.Equal(v, alt._altimeterSlider.value, 3);
		}
	}

	[Fact]
	public void Radar()
	{
		Plane(Vec3(0, 90)); rb.isKinematic = true; MakeGameManager().CurrentMission = 0;
		Make<AudioSource>("NotificationWaypoint");
		MissionWaypoint W(float x, float z) => Make<MissionWaypoint>(set: m => { m.transform.position = Vec3(x, 0, z); m.gameObject.SetActive(false); Add<Collider>(m, c => c.isTrigger = true); });
		var m = Make<Mission>(set: x => { x.gameObject.SetActive(false); x._player = g.gameObject; x._spawnPoint = g.transform; Add<ConditionWaypoints>(x, c => c.Waypoints.AddRange(new[] { W(0, 300), W(3000, 0) })); });
		Make<MissionManager>(set: x => { x.tag = "MissionManager"; x._missions = new[] { m.gameObject }; x.Meta = new[] { new MissionMeta() }; });
		var blip = Host.Prefab(new GameObject()); blip.AddComponent<Image>(); Kid("Icon", blip.transform).gameObject.AddComponent<Image>();
		var r = Make<Radar>(set: x => { Kid("N", Kid("Compass", Kid("Rot", x))); x.BlipPrefab = blip; x.ZoomText = Make<Text>(parent: x); });
		Run(0.1f);
		var b = Assert.Single(r.blips);
		// With the plane yawed 90, the first child rolls to 90 and the compass north marker to
		// 270.
		Assert.Equal(Vec3(0, 20), b.transform.localPosition);
		Assert.Equal(90, Roll(r.transform.GetChild(0)), 2);
		Assert.Equal(270, Roll(r.transform.Find("Rot/Compass/N")), 2);
		g.transform.position = Vec3(0, 0, 300); Run(0.1f);
		Assert.Equal(2, r.blips.Count);
		// After reaching the first waypoint at z 300 a second blip shows 100 units from centre at
		// scale 2, while the other waypoint lies about 3015 m away.
		Assert.Equal(100, r.blips[1].transform.localPosition.magnitude, 2);
		Assert.Equal(2, r.blips[1].transform.localScale.x);
		Run(1);
		Assert.Single(r.blips);
		// The first blip has been destroyed, so Unity's null comparison gives true.
		Assert.True(b == null);
		var zoom = Btn(r.ReScale);
		Host.Click(zoom); Run(0.6f);
		Assert.Equal(30, r.Ratio, 3); Assert.Equal("x2", r.ZoomText.text);
		Host.Click(zoom); Host.Click(zoom); Host.Click(zoom); Run(0.6f);
		// One click sets ratio 30 and "x2"; four clicks in all bring back ratio 15 and "x1".
		Assert.Equal(15, r.Ratio, 3); Assert.Equal("x1", r.ZoomText.text);
	}

	[Fact]
	public void Tutorial()
	{
		MakeGameManager().TutorialCompleted = false;
		var win = new GameObject[2]; var lab = new Text[2];
		TutorialInfo Info(int n) => Make<TutorialInfo>(set: i => { SetField(i, "_window", win[n] = new GameObject()); SetField(i, "_titleLabel", lab[n] = Make<Text>()); SetField(i, "_title", "T" + n); });
		var infos = new[] { Info(0), Info(1) };
		var tm = Make<TutorialManager>(set: x => SetField(x, "_infos", infos));
		var cg = Add<CanvasGroup>(tm, c => { c.alpha = 0; c.interactable = c.blocksRaycasts = false; });
		SetField(tm, "_canvasGroup", cg);
		var hud = Make<HudMediator>(set: h => SetField(h, "_landingGearsToggle", Make<LandingGearsToggle>(set: l => { l.enabled = false; Add<Toggle>(l); })));
		tm.OnTutorialStarted.AddListener(hud.TutorialStarted); tm.OnTutorialCompleted.AddListener(hud.TutorialCompleted);
		Run(0.5f);
		// Both title labels are filled at start, though only the first window is shown.
		Assert.Equal("T1", lab[1].text);
		Assert.True(win[0].activeSelf && !win[1].activeSelf);
		// Halfway through the fade the group is still not interactable; it becomes interactable
		// and blocks raycasts only once alpha reaches 1.
		Assert.InRange(cg.alpha, 0.4f, 0.6f); Assert.False(cg.interactable);
		Run(0.6f);
		Assert.Equal(1, cg.alpha); Assert.True(cg.interactable && cg.blocksRaycasts);
		Host.Click(Btn(() => tm.OnContinue(0)));
		Assert.True(!win[0].activeSelf && win[1].activeSelf);
		Host.Click(Btn(() => tm.OnContinue(1)));
		Assert.False(win[1].activeSelf);
		// Continuing past the last window hides it and stores "Tutorial" as 1, then the group
		// fades back out within 1.1 s.
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Run(1.1f);
		Assert.Equal(0, cg.alpha); Assert.False(cg.interactable);
	}

	[Fact]
	public void Hud_animations()
	{
		Slider sl = null; Text tx = null; Image im = null; Toggle tg = null;
		var ta = Make<ThrottleAnimation>(set: a => { SetField(a, "_loop", true); SetField(a, "_animationTime", 1f); SetField(a, "_slider", sl = Make<Slider>()); SetField(a, "_speedLabel", tx = Make<Text>()); });
		var lg = Make<LGBAnimation>(set: a => { SetField(a, "_animationTime", 1f); SetField(a, "_brakeOnImage", im = Make<Image>()); SetField(a, "_landingGearsToggle", tg = Make<Toggle>()); });
		var tu = Add<TurningAnimation>(Make<Image>());
		int loops = 0; ta.OnRestart.AddListener(() => loops++);
		Run(0.35f);
		Assert.Equal(10, Roll(tu), 0);
		Run(0.15f);
		// The speed label shows slider value times 100 in the "000 knots" format, and the gear
		// toggle stays off while the landing gear animation runs.
		Assert.InRange(sl.value, 0.45f, 0.55f); Assert.Equal((sl.value * 100).ToString("000 knots"), tx.text);
		Assert.False(tg.interactable);
		Run(0.75f);
		Assert.Equal(1, loops); Assert.InRange(sl.value, 0.7f, 0.8f);
		Assert.False(lg.IsAnimating); Assert.True(tg.interactable && im.color.a > 0.99f);
		lg.gameObject.SetActive(false);
		// Deactivating the landing gear animation object resets its Progress to 0.
		Assert.Equal(0, lg.Progress);
		Run(4.5f);
		Assert.Equal(10, Roll(tu), 0);
		var ba = Make<BaseAnimation>(); int done = 0; ba.OnCompleted.AddListener(() => done++);
		ba.StartAnimation(1f, 0.25f);
		Run(1.2f);
		Assert.Equal(1, done);
		ba.StartAnimation(1f); Run(0.5f); ba.RestartAnimation();
		Run(0.6f);
		// Restarting at 0.5 s runs the full second again, so the count rises only between 1.1 and
		// 1.6 s after the start.
		Assert.Equal(1, done);
		Run(0.5f);
		Assert.Equal(2, done);
	}

	[Fact]
	public void Follow_change_cockpit_and_orbit_cameras()
	{
		MakeGameManager().CurrentPlane = 1;
		var pl = new GameObject().transform;
		Transform ext = Kid("E", pl), pin = Kid("P", pl);
		ext.position = Vec3(0, 5, -20); pin.position = Vec3(0, 1, 1);
		var cf = Make<CameraFollow>(set: c => { c.Target = pl; c.Pivot = ext; });
		var panel = Make<EventTrigger>(set: e => { On(e, EventTriggerType.BeginDrag, cf.OnBeginDrag); On(e, EventTriggerType.EndDrag, cf.OnEndDrag); }).gameObject;
		var cc = Make<ChangeCamera>(set: c => { c._camera = cf; c._externalTarget = pl; c._externalPivot = ext; c._interiorTarget = pl; c._interiorPivot = pin; });
		var ck = Make<CockpitCamera>(set: c => { c._exteriorCamera = new GameObject(); c._cockpits = new[] { new GameObject(), new GameObject() }; });
		var oc = Make<OrbitCamera>(set: o => o.Target = pl);
		Host.Step();
		Assert.Equal(ext.position, cf.transform.position);
		var q = cf.transform.rotation;
		MouseAt(100); Host.PointerDown(panel, default);
		MouseAt(370); Host.Step();
		// Moving the mouse 270 pixels turns the follow camera 90 degrees about up, one degree per
		// three pixels, and releasing returns it to q.
		Assert.InRange(Quaternion.Angle(cf.transform.rotation, q * Quaternion.AngleAxis(90, Vector3.up)), 0, 0.5f);
		Host.PointerUp(panel, default); Host.Step();
		Assert.Equal(q, cf.transform.rotation);
		var sw = Btn(cc.Switch);
		Host.Click(sw); Host.Step();
		// Switch alternates the pivot between interior and exterior, so two clicks bring the
		// camera back to ext.
		Assert.Equal(pin.position, cf.transform.position);
		Host.Click(sw); Host.Step();
		Assert.Equal(ext.position, cf.transform.position);
		Host.Click(Btn(ck.SwitchCamera));
		// With CurrentPlane 1, cockpit 0 is shown and both the exterior camera and cockpit 1 are
		// hidden.
		Assert.True(!ck._exteriorCamera.activeSelf && !ck._cockpits[1].activeSelf && ck._cockpits[0].activeSelf);
		pl.position = Vector3.one; Host.Step();
		Assert.Equal(pl.position, oc.transform.position);
	}

	[Fact]
	public void Orbit_camera_turns_about_its_target_while_dragged_and_goes_back()
	{
		var pl = new GameObject().transform;
		var oc = Make<OrbitCamera>(set: o => { o.Target = pl; o.transform.rotation = Quaternion.Euler(0, 30, 0); });
		var p = Add<EventTrigger>(oc, e => { On(e, EventTriggerType.BeginDrag, oc.OnBeginDrag); On(e, EventTriggerType.EndDrag, oc.OnEndDrag); }).gameObject; // the drag comes through IDragHandler
		Host.Step();
		Host.PointerDown(p, Vec3(370, 0)); Host.Drag(p, Vec3(100, 0)); Run(0.5f);
		// The 270 pixel drag turns the camera about 90 degrees from its start at 30.
		Rot(oc, 0, 119.5f, 0);
		pl.position = Vector3.one; Host.Step();
		Assert.Equal(pl.position, oc.transform.position);
		Host.PointerUp(p, default); Run(0.1f); // 6 frames at 360°/s
		Rot(oc, 0, 83.5f, 0);
		Run(0.2f);
		// A further 0.2 s brings the camera back to its starting yaw of 30.
		Rot(oc, 0, 30, 0);
	}

	[Fact]
	public void Touch_cameras_and_auto_camera()
	{
		var ac = Make<AutoCam>(); var tgt = new GameObject().transform; var oc = Make<OrbitCockpitCamera>();
		int touch = 0, rel = 0;
		var p = Make<CameraTouchPanel>(set: x =>
		{
			x.Targets = new[] { tgt.gameObject }; x.OnTouch.AddListener(() => touch++); x.OnRelease.AddListener(() => rel++);
			Add<CameraTouch>(x, c => { c.CamTarget = ac; c.multiplier = 1; });
			Add<EventTrigger>(x, e => { On(e, EventTriggerType.BeginDrag, oc.OnBeginDrag); On(e, EventTriggerType.Drag, oc.OnDrag); On(e, EventTriggerType.EndDrag, oc.OnEndDrag); });
		}).gameObject;
		Host.Step();
		MouseAt(100); Host.PointerDown(p, Input.mousePosition);
		// Touching disables AutoCam and fires OnTouch once; the drag turns the orbit cockpit
		// camera about 90 degrees.
		Assert.False(ac.enabled); Assert.Equal(1, touch);
		MouseAt(370); Host.Drag(p, Input.mousePosition);
		Rot(oc, 0, 89.5f, 0);
		Run(0.1f);
		Assert.Equal(4.5f, ac.transform.eulerAngles.y, 2);
		Assert.InRange(tgt.eulerAngles.y, 20, 30);
		Host.PointerUp(p, default);
		var y = ac.transform.rotation;
		Run(0.1f);
		// Releasing fires OnRelease and freezes AutoCam's rotation, while the orbit camera turns
		// back 36 degrees in 0.1 s.
		Assert.Equal(1, rel); Assert.Equal(y, ac.transform.rotation);
		Rot(oc, 0, 53.5f, 0);
		Run(0.5f);
		Assert.False(ac.enabled); Rot(oc, 0, 0, 0);
		Host.PointerDown(p, default); Run(0.7f);
		Assert.False(ac.enabled); Assert.Equal(y, ac.transform.rotation);
		Host.PointerUp(p, default); Run(1.1f);
		// AutoCam stays off while held and for 0.6 s after the first release, and is back on 1.1 s
		// after the second.
		Assert.True(ac.enabled);
	}

	[Fact]
	public void Effects()
	{
		var h = Make<CFX_AutodestructWhenNoChildren>();
		var sh = Make<CFX_AutoDestructShuriken>(parent: h, set: c => { c.GetComponent<ParticleSystem>().duration = 1; Make<ParticleSystem>(parent: c, set: s => s.duration = 2); });
		var lf = Make<CFX_LightIntensityFade>(set: f => { f.delay = 0.5f; f.autodestruct = true; });
		var li = lf.GetComponent<Light>();
		var fx = Make<CameraFilterPack_AAA_SuperComputer>(); var rt = new RenderTexture(8, 8, 0);
		Run(0.25f);
		// During the 0.5 s delay the light is off; it then fades from 0.7–0.8 toward 0.2–0.3 over
		// the next half seconds.
		Assert.False(li.enabled);
		CameraFilterPack_AAA_SuperComputer.ChangeRadius = 0.5f;
		// ChangeRadius is static and is taken into Radius only when the private OnRenderImage
		// runs.
		fx.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fx, new[] { rt, rt });
		Run(0.5f);
		Assert.Equal(0.5f, fx.Radius);
		Assert.True(li.enabled); Assert.InRange(li.intensity, 0.7f, 0.8f);
		Run(0.5f);
		// The shuriken object outlives its own 1 s duration while its 2 s child still runs.
		Assert.True(sh); Assert.InRange(li.intensity, 0.2f, 0.3f);
		Run(1);
		// Once the light and the shuriken are gone, the parent with no children left is destroyed
		// too.
		Assert.True(!lf && !sh && !h);
	}
}
