using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main mission class all missions are deringing of. 
/// Running mission with multiple <see cref="MissionCondition"/> and win and lose screens.
/// </summary>
public class Mission : MonoBehaviour
{
	/// <summary>
	/// The player.
	/// </summary>
	public GameObject _player;
	/// <summary>
	/// The spawn point.
	/// </summary>
	public Transform _spawnPoint;
	/// <summary>
	/// The win screen.
	/// </summary>
	public MissionInfoScreen _winScreen;
	/// <summary>
	/// The lose screen.
	/// </summary>
	public MissionInfoScreen _loseScreen;

	public bool rateMe = false;
    
    public event EventHandler<LandmarkMessageEvent> OnAddLandMark;
    public event EventHandler<LandmarkMessageEvent> OnRemoveLandMark;
    
    public void AddLandMark(string ID, Vector3 position, MissionType type)
    {
        LandmarkMessageEvent newMessage = new LandmarkMessageEvent();
        newMessage.MarkID = ID;
        newMessage.Objective = type;
        newMessage.Position = position;

        if (OnAddLandMark != null)
        {
            Debug.Log("Dispatching landmark");
            OnAddLandMark(this, newMessage);
        }
    }

    public void RemoveLandMark(string ID)
    {
        LandmarkMessageEvent newMessage = new LandmarkMessageEvent();
        newMessage.MarkID = ID;

        if (OnRemoveLandMark != null)
        {
            Debug.Log("Dispatching landmark removal");
            OnRemoveLandMark(this, newMessage);
        }
    }

	/// <summary>
	/// Raises when the mission is enabled.
	/// </summary>
	private void OnEnable()
	{
		Subscribe();

		/*
		 * Aircraft positioning
		 * This is a place where aircraft is putted into position.
		 * It uses same method as aircrafht crash in order to avoid reference errors
		 */
		Rigidbody rb = _player.GetComponent<Rigidbody>();
		rb.MovePosition(_spawnPoint.position);
		rb.MoveRotation(_spawnPoint.rotation);
	}

	/// <summary>
	/// Raises when mission is disabled.
	/// </summary>
	private void OnDisable()
	{
		Unsubscribe();
	}

	/// <summary>
	/// Subscribe to each <see cref="MissionCondition"/>.
	/// </summary>
	private void Subscribe()
	{
		MissionCondition[] conditions = GetComponents<MissionCondition>();

		foreach (MissionCondition condition in conditions)
		{
			if (condition.Type == MissionCondition.ConditionType.WIN)
			{
				condition.ConditionStatusChanged += Win;
			}
			else if (condition.Type == MissionCondition.ConditionType.LOSE)
			{
				condition.ConditionStatusChanged += Lose;
			}
		}
	}

	/// <summary>
	/// Unsubscribe from each <see cref="MissionCondition"/>.
	/// </summary>
	private void Unsubscribe()
	{
		MissionCondition[] conditions = GetComponents<MissionCondition>();
		
		foreach (MissionCondition condition in conditions)
		{
			if (condition.Type == MissionCondition.ConditionType.WIN)
			{
				condition.ConditionStatusChanged -= Win;
			}
			else if (condition.Type == MissionCondition.ConditionType.LOSE)
			{
				condition.ConditionStatusChanged -= Lose;
			}
		}
	}

	/// <summary>
	/// Win the specified win.
	/// </summary>
	/// <param name="win">If set to <c>true</c> win.</param>
	public void Win(bool win)
	{
		EndMission(true);
	}

	/// <summary>
	/// Lose the specified lose.
	/// </summary>
	/// <param name="lose">If set to <c>true</c> lose.</param>
	public void Lose(bool lose)
	{
		EndMission(false);
	}

	/// <summary>
	/// Ends the mission.
	/// </summary>
	/// <param name="win">If set to <c>true</c> win.</param>
	private void EndMission(bool win)
	{
		// Pause the game.
		GameManager gameManager = FindObjectOfType<GameManager>();
		gameManager.PauseGame();

		MissionInfoScreen fadeScreen;
		// Disable unnecessary components and chose appropriate screen.
		if (win)
		{
			if (PlayerPrefs.GetInt("MissionCountPlayed") != 2) {
				PlayerPrefs.SetInt ("MissionCountPlayed", PlayerPrefs.GetInt ("MissionCountPlayed") + 1);
				if (PlayerPrefs.GetInt ("MissionCountPlayed") == 2) {
					GameObject.Find ("BigHouseAd").GetComponent<helper> ().vgha.SetActive (true);
					GameObject.Find ("BigHouseAd").GetComponent<helper> ().vgha.GetComponent<vg_interstitial>().ShowBanner();
				}
			}

			fadeScreen = _winScreen;
			PlayerPrefs.SetInt("MissionID" + gameManager.CurrentMission, 1);
			gameManager.GetProgress().UnlockStar(gameManager.CurrentMission, 0);

			if (!gameManager.DidRestart)
			{
				gameManager.GetProgress().UnlockStar(gameManager.CurrentMission, 2);
			}

			// Adds gold to players score.
			gameManager.GetComponent<Gold>().Add(gameManager.CurrentMissionInfo._objective1Prize
			                                     + gameManager.CurrentMissionInfo._objective3Prize);

			gameManager.Victories += 1;

			int money = 0;
			if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 0))
			{
				money += gameManager.CurrentMissionInfo._objective1Prize;
			}

			if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 1))
			{
				money += gameManager.CurrentMissionInfo._objective2Prize;
			}

			if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 2))
			{
				money += gameManager.CurrentMissionInfo._objective3Prize;
			}
			fadeScreen.AddMoneyEffect(money);

            GameObject.Find("AchievementManager").GetComponent<Achievements>().OnLevelComplete();
		}
		else
		{
			fadeScreen = _loseScreen;
			// Play a small gun down sound
			SoundManager soundManager = _player.GetComponentInChildren<SoundManager>();
			
			if (soundManager != null)
			{
				soundManager.Death(false);
			}

		}

		// Send game design statistics end mission event.
		string missionTitle = gameManager.CurrentMissionInfo._title;
		AnalyticEvents.Mission(missionTitle, MissionAction.Ended, win ? MissionResult.WIN : MissionResult.FAIL);

		// Set mission information on the parent object of chosen screen.
		fadeScreen._missionInfo = gameManager.CurrentMissionInfo;
		fadeScreen.gameObject.SetActive(true);
		gameObject.SetActive(false);

		if (rateMe == true)
		{
			GameObject.Find ("RatemeHandler").GetComponent<WelbeVel.Rateme.RatemeHandler> ().ShowNow ();
		}

	}

	/// <summary>
	/// Used for failed nework connection.
	/// </summary>
	/// <returns>The restart.</returns>
	private IEnumerator Restart()
	{
		yield return new WaitForSeconds(5f);
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}
}
