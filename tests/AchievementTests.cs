/*
 * Xunit tests drive the achievement system through its public hooks and check the state it stores
 * in PlayerPrefs under "Achievement" plus each entry's name. Scene builds the analytics object, a
 * GameProgress with Gold and six plane flags, a kinematic aircraft and an Achievements list named
 * A0 to A19, then steps the host once. State and States read those keys back by index. Fly runs
 * one frame per call, and Item builds a menu entry whose claim button, label and slider are
 * checked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class AchievementTests : GameTest
{
	Achievements ach; Rigidbody rb; GAircraft air; GameProgress progress;

	void Scene()
	{
		Make<GoogleAnalyticsV3>();
		progress = Make<GameProgress>("GameManager", p => { p._gold = Add<Gold>(p); p._isPlaneUnlocked = new bool[6]; });
		air = Make<GAircraft>("Airplane", a => { rb = Add<Rigidbody>(a, r => r.isKinematic = true); a.transform.position = Vector3.up * 50; });
		ach = Make<Achievements>(set: a => { a.proBools = new bool[3]; for (int i = 0; i < 20; i++) a.achievements.Add(new AchievementNames { name = "A" + i }); });
		Host.Step();
	}

	/// <summary>
	/// Across these tests 1 means earned and 2 claimed: a claim moves 1 to 2, and a preset 2 stays
	/// 2 through later events.
	/// </summary>
	static int State(int i) => PlayerPrefs.GetInt("AchievementA" + i);
	static int[] States(params int[] ids) => Array.ConvertAll(ids, State);
	static int Hits => GoogleAnalyticsV3.Hits.Count;

	void Fly(Vector3 pos, Vector3 v, float gear = 1f)
	{
		air.transform.position = pos; rb.velocity = v; air.inputGears_output = gear; Host.Step();
	}

	/// <summary>
	/// Money starts at 1000, so a test wanting another reward changes _info._money after Item
	/// returns and before Run lets the card act.
	/// </summary>
	static AchievementMenuItem Item(string title, Component parent) => Make<AchievementMenuItem>(title, i =>
	{
		i._info = Add<AchievementInfo>(i, f => { f._title = title; f._description = "Fly"; f._money = 1000; });
		i._image = Make<Image>(parent: i); i._title = Make<Text>(parent: i); i._description = Make<Text>(parent: i);
		i._progress = Make<Slider>(parent: i); i._money = Make<Text>(parent: i);
		i._claimButton = Make<Button>(parent: i, set: b => Add<Image>(b)); Make<Text>(parent: i._claimButton);
		Add<AchievementCard>(i);
	}, parent);

	static Text Label(AchievementMenuItem i) => i._claimButton.GetComponentInChildren<Text>();

	[Fact]
	public void First_win_is_claimable_and_its_card_pays_its_reward_once()
	{
		Scene();
		ach.OnLevelComplete();
		Equal(1, State(0));
		Contains("Achievement/Finished//-1", GoogleAnalyticsV3.Hits);
		var item = Item("A0", Make<AchievementTrigger>());
		item._info._money = 1500;
		Run(0.1f);
		True(item._claimButton.interactable);
		Host.Click(item._claimButton.gameObject);
		// The second click pays nothing more: gold ends at 1500, a single reward.
		Host.Click(item._claimButton.gameObject);
		Equal(1500, progress._gold.Amount);
		Equal("Claimed", Label(item).text);
		Equal(2, State(0));
	}

	[Fact]
	public void Missions_stars_and_aircraft_need_a_whole_plane_or_all()
	{
		Scene();
		for (int m = 21; m < 30; m++) PlayerPrefs.SetInt("MissionID" + m, 1); // plane 2: ids 21..30
		for (int s = 33; s < 62; s++) progress.UnlockStar(s / 3, s % 3); // plane 1: ids 11..20
		ach.OnLevelComplete();
		// Ids 0 and 1 are earned; 2 to 5 stay 0 because missions stop at 29 and the star loop ends
		// at s = 61, star (20, 1), leaving (20, 2) locked.
		Equal(new[] { 1, 1, 0, 0, 0, 0 }, States(0, 1, 2, 3, 4, 5));
		PlayerPrefs.SetInt("MissionID30", 1);
		progress.UnlockStar(20, 2);
		ach.OnLevelComplete();
		Equal(new[] { 1, 1, 0, 0 }, States(2, 3, 4, 5));
		for (int m = 1; m <= 50; m++) PlayerPrefs.SetInt("MissionID" + m, 1);
		// s from 3 to 152 gives s / 3 from 1 to 50 with every index 0 to 2, so all stars of ids 1
		// to 50 are unlocked.
		for (int s = 3; s < 153; s++) progress.UnlockStar(s / 3, s % 3);
		ach.OnLevelComplete();
		Equal(new[] { 1, 1 }, States(4, 5));
		ach.OnBuyAircraft();
		// With no other plane unlocked, buying sets 6 only; 7 waits until planes 1 to 4 are
		// unlocked as well.
		Equal(new[] { 1, 0 }, States(6, 7));
		for (int p = 1; p < 5; p++) progress.UnlockPlane(p);
		ach.OnBuyAircraft();
		Equal(1, State(7));
	}

	[Fact]
	public void Flight_speed_height_dive_low_and_gear_up_landings()
	{
		Scene();
		Fly(Vector3.up * 50, Vector3.right * 121);
		Fly(Vector3.up * 10001, Vector3.zero);
		// 121 along x at 50 m sets 12 and 10001 m sets 13; falling at 136 from 100001 m then sets
		// 14 and 17, and 4 m later sets 18.
		Equal(new[] { 1, 1, 0 }, States(12, 13, 14));
		Fly(Vector3.up * 100001, Vector3.down * 136);
		Equal(new[] { 1, 1, 0 }, States(14, 17, 18));
		Fly(Vector3.up * 4, Vector3.zero);
		Equal(1, State(18));
		Fly(Vector3.up * 150, Vector3.right * 50);
		Fly(Vector3.up * 150, Vector3.right * 50, 0f);
		Fly(Vector3.up * 10, Vector3.right * 50, 1f);
		Fly(Vector3.up * 10, Vector3.zero, 1f);
		// Stopping at 10 m with gear output 1 sets 9 but not 8; only the stop with gear output 0
		// sets 8.
		Equal(new[] { 0, 1 }, States(8, 9));
		Fly(Vector3.up * 10, Vector3.zero, 0f);
		Equal(1, State(8));
	}

	[Fact]
	public void Cargo_and_death_count_once_never_over_a_claimed_one()
	{
		PlayerPrefs.SetInt("AchievementA0", 2);
		PlayerPrefs.SetInt("AchievementA19", 2);
		PlayerPrefs.SetInt("AchievementA12", 1); // earned on an earlier run, not claimed
		Scene();
		Fly(Vector3.up * 50, Vector3.right * 121);
		ach.cargo = new GameObject("Cargo");
		ach.OnDrop();
		ach.cargo.transform.position = Vector3.forward * 999;
		ach.OnHitTarget();
		// At z 999 the target is missed; at 1000 it sets 16, and a repeat hit adds no second
		// analytics hit.
		Equal(0, State(16));
		ach.cargo.transform.position = Vector3.forward * 1000;
		ach.OnHitTarget();
		ach.OnHitTarget();
		Equal(1, State(16));
		Equal(1, Hits);
		ach.OnDeath();
		ach.OnLevelComplete();
		// Presets of 2 on 19 and 0 are kept; only 1 is newly set, with one more analytics hit.
		Equal(new[] { 2, 2, 1 }, States(19, 0, 1));
		Equal(2, Hits);
	}

	[Fact]
	public void Menu_shows_info_and_sets_claim_buttons_by_state()
	{
		Make<GoogleAnalyticsV3>();
		Make<Gold>();
		PlayerPrefs.SetInt("AchievementA1", 1);
		PlayerPrefs.SetInt("AchievementA2", 2);
		var trigger = Make<AchievementTrigger>();
		var items = new[] { Item("A0", trigger), Item("A1", trigger), Item("A2", trigger) };
		Equal(("A2", "Fly", "1,000"), (items[2]._title.text, items[2]._description.text, items[2]._money.text));
		Equal(Color.gray, items[2]._claimButton.GetComponent<Image>().color);
		Run(0.1f);
		Equal(new[] { false, true, false }, Array.ConvertAll(items, i => i._claimButton.interactable));
		Equal(new[] { 0f, 1f, 1f }, Array.ConvertAll(items, i => i._progress.value));
		Equal(new[] { "Claim", "Claim", "Claimed" }, Array.ConvertAll(items, i => Label(i).text));
		Equal(new[] { "Achievement/Claimed//-1" }, GoogleAnalyticsV3.Hits);
	}
}
