/*
 * Hides its own object when any collider under an Aircraft enters.
 */
using UnityEngine;

public class CargoDissapear : MonoBehaviour
{
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponentInParent<Aircraft>() == null)
		{
			return;
		}
		this.gameObject.SetActive(false);
	}
}
