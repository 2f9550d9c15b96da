/*
 * Pauses the game through the GameManager and shows the pause screen.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
	public GameObject _pauseScreen;

	public void Pause () {
 		FindObjectOfType<GameManager> ().PauseGame();
		_pauseScreen.SetActive (true);
	}
}
