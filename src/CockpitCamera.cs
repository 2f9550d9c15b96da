/*
 * Toggles the exterior camera object and the current plane's cockpit object; _cockpits is indexed
 * by GameManager.CurrentPlane, so its order must match the plane order.
 */
using UnityEngine;

public class CockpitCamera : MonoBehaviour
{
	public GameObject[] _cockpits;
	public GameObject _exteriorCamera;
	public PlaneSelector _planeSelector;

	public void SwitchCamera ()
	{
		_exteriorCamera.SetActive (!_exteriorCamera.activeSelf);

		int currentPlane = FindObjectOfType<GameManager> ().CurrentPlane;

		_cockpits [currentPlane].SetActive (!_cockpits [currentPlane].activeSelf);
	}
}
