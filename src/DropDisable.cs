/*
 * Deactivates the active object named DropButton when this component starts.
 */
using UnityEngine;

public class DropDisable : MonoBehaviour
{
	private void Start()
	{
		GameObject.Find("DropButton").SetActive(false);
	}
}
