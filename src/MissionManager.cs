/*
 * Activates the mission object at the GameManager's CurrentMission index in _missions, and skips a
 * null entry at that index.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{
	/// <summary>
	/// The missions.
	/// </summary>
	public GameObject[] _missions;

	public MissionMeta[] Meta;

	private void Start()
	{
		GameManager game = FindObjectOfType<GameManager>();
		GameObject chosenMission = _missions[game.CurrentMission];

		if (chosenMission != null)
		{
			chosenMission.SetActive(true);
		}
	}
}
