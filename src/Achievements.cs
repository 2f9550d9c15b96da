/*
 * Tracks player achievements. Start loads each entry's saved state from PlayerPrefs. The public
 * On... methods award entries for game events, and Update awards them for flight conditions on the
 * object named "Airplane". Every award sets achievementState to 1 and goes through
 * SetAchievementCompleted, which saves it and reports an analytics event. Entries are addressed by
 * fixed list index, so the list must hold at least 20 entries in that order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One inspector-configured achievement. Its name forms the PlayerPrefs key "Achievement"+name, and
/// achievementState stays 0 until the achievement is earned.
/// </summary>
[System.Serializable]
public class AchievementNames
{
	public string name;

	public string description;

	public int achievementState;

	public int reward;
}
[System.Serializable]
public class LevelList
{
public List<int> levels;
public List<int> stars;
public List<int> reStars;
}
public class Achievements : MonoBehaviour
{
	public List<LevelList> campaigns;

	public List<AchievementNames> achievements;

	[Header("")]
	private GameObject aircraft;

	private GAircraft _Aircraft;

	private Rigidbody rb;

	public GameObject cargo;

	private Vector3 dropPos;

	private GameProgress gameProgress;

	public int levelAmount = 50;

	private int starAmount;

	private bool isIngame;

	private int score;

	/// <summary>
	/// Step flags shared by achievements 8 and 9 in Update; the array needs at least three entries.
	/// </summary>
	public bool[] proBools;

	[Header("Achievement parameters")]
	public float reachSpeed = 120f;

	public float reachHeight = 10000f;

	public float reachGforce = 4f;

	public float reachLowHeight = 5f;

	public float reachKarman = 100000f;

	public float dropDistance = 1000f;

	public float diveSpeed = 135f;

	/// <summary>
	/// Saved states load before the aircraft lookup, so they are current even in scenes without an
	/// aircraft. In such scenes isIngame stays false and Update does nothing.
	/// </summary>
	private void Start()
	{
		gameProgress = GameObject.Find("GameManager").GetComponent<GameProgress>();
		Compare();
		aircraft = GameObject.Find("Airplane");
		if (aircraft == null)
		{
			return;
		}
		_Aircraft = aircraft.GetComponent<GAircraft>();
		rb = aircraft.GetComponent<Rigidbody>();
		starAmount = levelAmount * 3;
		isIngame = true;
	}

	/// <summary>
	/// A missing key reads as 0, so an achievement that was never saved counts as not earned.
	/// </summary>
	private void Compare()
	{
		for (int i = 0; i < achievements.Count; i++)
		{
			achievements[i].achievementState = PlayerPrefs.GetInt("Achievement" + achievements[i].name);
		}
	}

	/// <summary>
	/// Achievements 0 and 1 are granted on the first call. The rest depend on saved progress,
	/// tallied in the score field, which is reset after each check.
	/// </summary>
	public void OnLevelComplete()
	{
		Debug.Log("Achievements.OnLevelComplete()");
		if (achievements[0].achievementState == 0)
		{
			achievements[0].achievementState = 1;
			SetAchievementCompleted(0);
		}
		if (achievements[1].achievementState == 0)
		{
			achievements[1].achievementState = 1;
			SetAchievementCompleted(1);
		}
		// Achievement 2 needs some block of ten consecutive "MissionID" values to sum to 10, e.g.
		// MissionID11 to MissionID20 for plane 1.
		if (achievements[2].achievementState == 0)
		{
			for (int mission = 0; mission < 10; mission++)
			{
				score += PlayerPrefs.GetInt("MissionID" + (mission + 1));
			}
			if (score == 10)
			{
				achievements[2].achievementState = 1;
				SetAchievementCompleted(2);
			}
			score = 0;
			for (int plane = 0; plane < 5; plane++)
			{
				for (int mission = 0; mission < 10; mission++)
				{
					score += PlayerPrefs.GetInt("MissionID" + (mission + plane * 10 + 1));
				}
				if (score == 10)
				{
					achievements[2].achievementState = 1;
					SetAchievementCompleted(2);
				}
				score = 0;
			}
		}
		// Achievement 3 needs all 30 stars of one ten-mission block, three per mission, read from
		// GameProgress.
		if (achievements[3].achievementState == 0)
		{
			for (int plane = 0; plane < 5; plane++)
			{
				for (int mission = 0; mission < 10; mission++)
				{
					score += gameProgress.IsStarUnlocked(mission + plane * 10 + 1, 0) ? 1 : 0;
					score += gameProgress.IsStarUnlocked(mission + plane * 10 + 1, 1) ? 1 : 0;
					score += gameProgress.IsStarUnlocked(mission + plane * 10 + 1, 2) ? 1 : 0;
				}
				if (score == 30)
				{
					achievements[3].achievementState = 1;
					SetAchievementCompleted(3);
				}
				score = 0;
			}
		}
		if (achievements[4].achievementState == 0)
		{
			for (int mission = 0; mission < 50; mission++)
			{
				score += PlayerPrefs.GetInt("MissionID" + (mission + 1));
			}
			if (score == 50)
			{
				achievements[4].achievementState = 1;
				SetAchievementCompleted(4);
			}
			score = 0;
		}
		// Achievement 5 is the last check, so returning early skips nothing. It needs all 150
		// stars of missions 1 to 50.
		if (achievements[5].achievementState != 0)
		{
			return;
		}
		for (int mission = 0; mission < 50; mission++)
		{
			score += gameProgress.IsStarUnlocked(mission + 1, 0) ? 1 : 0;
			score += gameProgress.IsStarUnlocked(mission + 1, 1) ? 1 : 0;
			score += gameProgress.IsStarUnlocked(mission + 1, 2) ? 1 : 0;
		}
		if (score == 150)
		{
			achievements[5].achievementState = 1;
			SetAchievementCompleted(5);
		}
		score = 0;
	}

	/// <summary>
	/// Achievement 6 comes with the first purchase. Achievement 7 comes once exactly five unlock
	/// entries are true, counting plane 0, which GameProgress always marks unlocked.
	/// </summary>
	public void OnBuyAircraft()
	{
		Debug.Log("Achievements.OnBuyAircraft()");
		if (achievements[6].achievementState == 0)
		{
			achievements[6].achievementState = 1;
			SetAchievementCompleted(6);
		}
		if (achievements[7].achievementState != 0)
		{
			return;
		}
		foreach (bool unlocked in gameProgress._isPlaneUnlocked)
		{
			if (unlocked)
			{
				score++;
			}
		}
		if (score == 5)
		{
			achievements[7].achievementState = 1;
			SetAchievementCompleted(7);
		}
		score = 0;
	}

	private void Update()
	{
		if (!isIngame)
		{
			return;
		}
		// Achievement 8 is a sequence: climb above y 100, see gear output 0, then come to rest
		// (speed at most 0.1) with gear output still 0. The else-if chain advances one step per
		// frame at most.
		if (achievements[8].achievementState == 0)
		{
			if (!proBools[0] && aircraft.transform.position.y > 100f)
			{
				proBools[0] = true;
			}
			else if (!proBools[1] && proBools[0] && _Aircraft.inputGears_output == 0f)
			{
				proBools[1] = true;
			}
			else if (proBools[1] && Vector3.Distance(Vector3.zero, rb.velocity) <= 0.1f && _Aircraft.inputGears_output == 0f)
			{
				achievements[8].achievementState = 1;
				SetAchievementCompleted(8);
			}
		}
		// Achievement 9 reuses the same flags, so steps already passed count here. It adds a step
		// where gear output returns to 1 before the aircraft stops.
		if (achievements[9].achievementState == 0)
		{
			if (!proBools[0] && aircraft.transform.position.y > 100f)
			{
				proBools[0] = true;
			}
			else if (!proBools[1] && proBools[0] && _Aircraft.inputGears_output == 0f)
			{
				proBools[1] = true;
			}
			else if (!proBools[2] && proBools[1] && _Aircraft.inputGears_output == 1f)
			{
				proBools[2] = true;
			}
			else if (proBools[2] && Vector3.Distance(Vector3.zero, rb.velocity) <= 0.1f)
			{
				achievements[9].achievementState = 1;
				SetAchievementCompleted(9);
			}
		}
		if (achievements[12].achievementState == 0 && Vector3.Distance(Vector3.zero, rb.velocity) >= reachSpeed)
		{
			achievements[12].achievementState = 1;
			SetAchievementCompleted(12);
		}
		if (achievements[13].achievementState == 0 && aircraft.transform.position.y >= reachHeight)
		{
			achievements[13].achievementState = 1;
			SetAchievementCompleted(13);
		}
		if (achievements[14].achievementState == 0 && aircraft.transform.position.y >= reachKarman)
		{
			achievements[14].achievementState = 1;
			SetAchievementCompleted(14);
		}
		// A negative y velocity means descending; with diveSpeed 135, a vertical velocity of -140
		// qualifies.
		if (achievements[17].achievementState == 0 && rb.velocity.y <= -diveSpeed)
		{
			achievements[17].achievementState = 1;
			SetAchievementCompleted(17);
		}
		if (achievements[18].achievementState == 0 && aircraft.transform.position.y <= reachLowHeight)
		{
			achievements[18].achievementState = 1;
			SetAchievementCompleted(18);
		}
	}

	/// <summary>
	/// Stores the cargo's position at release, the point OnHitTarget measures from.
	/// </summary>
	public void OnDrop()
	{
		dropPos = cargo.transform.position;
		Debug.Log("Achievements.OnDrop()" + dropPos);
	}

	/// <summary>
	/// Awards 16 when the cargo has travelled at least dropDistance in a straight line. For
	/// example, a drop at (0,500,0) and a hit at (800,0,700) gives about 1175, over 1000.
	/// Exceptions are logged rather than thrown.
	/// </summary>
	public void OnHitTarget()
	{
		try
		{
			if (achievements[16].achievementState == 0 && Vector3.Distance(dropPos, cargo.transform.position) >= dropDistance)
			{
				achievements[16].achievementState = 1;
				SetAchievementCompleted(16);
			}
			Debug.Log("Achievements.OnHitTarget()" + Vector3.Distance(dropPos, cargo.transform.position));
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex.ToString());
		}
	}

	public void OnDeath()
	{
		Debug.Log("Achievements.OnDeath()");
		if (achievements[19].achievementState == 0)
		{
			achievements[19].achievementState = 1;
			SetAchievementCompleted(19);
		}
	}

	/// <summary>
	/// Only the entry at achievementnr is written: 1 is saved and analytics are sent unless the
	/// stored value is already 2.
	/// </summary>
	private void SetAchievementCompleted(int achievementnr)
	{
		Debug.Log("Achievements.SetAchievementCompleted()");
		for (int i = 0; i < 20; i++)
		{
			if (PlayerPrefs.GetInt("Achievement" + achievements[i].name) != 2 && i == achievementnr)
			{
				PlayerPrefs.SetInt("Achievement" + achievements[i].name, 1);
				AnalyticEvents.AchievementFinished(achievements[achievementnr].name);
			}
		}
	}
}
