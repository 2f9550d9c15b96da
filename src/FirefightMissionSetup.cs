using UnityEngine;

/// <summary>
/// This is a specialized script class for the Firefight mission.
/// It activates the Water Drop button.
/// </summary>
public class FirefightMissionSetup : MonoBehaviour {
	public GameObject _waterDropButton;

	private void Start()
	{
		_waterDropButton.SetActive (true);
	}
}
