/*
 * Sets the object's initial visibility from startActive; Switch toggles it.
 */
using UnityEngine;

public class PoliceLight : MonoBehaviour
{
	public bool startActive;

	private void Start()
	{
		base.gameObject.SetActive(startActive);
	}

	public void Switch()
	{
		base.gameObject.SetActive(!base.gameObject.activeSelf);
		Debug.Log("kut");
	}
}
