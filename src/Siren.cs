/*
 * Toggles its own object's active state.
 */
using UnityEngine;

public class Siren : MonoBehaviour
{
	public void Toggle()
	{
		base.gameObject.SetActive(!base.gameObject.active);
	}
}
