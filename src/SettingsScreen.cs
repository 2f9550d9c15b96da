/*
 * Switches between tilt and joystick steering, keeping only one enabled at a time, then returns to
 * the pause screen.
 */
using UnityEngine;

public class SettingsScreen : MonoBehaviour
{
	public TiltControls _tiltControl;
	public GameObject _joystick;
	public GameObject _pauseScreen;
	
	public void SetTiltControl () {
		_joystick.SetActive (false);
		_tiltControl.enabled = true;
		GoBackToPauseScreen ();
	}
	
	public void SetJoystickControl () {
		_tiltControl.enabled = false;
		_joystick.SetActive (true);
		GoBackToPauseScreen ();
	}

	private void GoBackToPauseScreen () {
		gameObject.SetActive (false);
		_pauseScreen.SetActive (true);
	}
}
