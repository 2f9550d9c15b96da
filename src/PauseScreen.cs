/*
 * Button handlers for the pause screen: resume unpauses and hides it, settings swaps it for the
 * settings screen, and the last two hand off to the GameManager.
 */
using UnityEngine;

public class PauseScreen : MonoBehaviour
{
	public GameObject _settingsScreen;
	
	public void ResumeGame () {
		FindObjectOfType<GameManager> ().UnpauseGame();
		gameObject.SetActive (false);
	}
	
	public void GoToSettings () {
		// The game stays paused while settings are open, because only ResumeGame unpauses it.
		gameObject.SetActive (false);
		_settingsScreen.SetActive (true);
	}
	
	public void RestartMission () {
		FindObjectOfType<GameManager> ().RestartMission ();
	}

	public void GoToHangar () {
		FindObjectOfType<GameManager> ().GoToHangar ();
	}

}
