/*
 * At Start, fills its Text with the description of the GameManager's current mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Text label = GetComponent<Text>();
		GameManager manager = FindObjectOfType<GameManager>();
		
		label.text = manager.CurrentMissionInfo._description;
	}
}
