using UnityEngine;

public class PauseButton : MonoBehaviour
{
	public GameObject _pauseScreen;

	public PauseButton ()
	{
	}
	
	public void Pause () {
 		FindObjectOfType<GameManager> ().PauseGame();
		_pauseScreen.SetActive (true);
	}
}
