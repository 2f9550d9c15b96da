/*
 * Passes trigger hits to the parent's BadWaypoints, or else to a parent BadWaypoint, which passes
 * them further up.
 */
using UnityEngine;

public class BadWaypoint : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		if (base.transform.parent.GetComponent<BadWaypoints>())
		{
			base.transform.parent.GetComponent<BadWaypoints>().OnTriggerEnter(other);
		}
		else
		{
			base.transform.parent.GetComponent<BadWaypoint>().OnTriggerEnter(other);
		}
	}
}
