/*
 * Raises WaypointReached and plays the NotificationWaypoint sound when a collider with an Aircraft
 * parent enters.
 */
using System;
using UnityEngine;

public class BadWaypoints : MonoBehaviour
{
	public event Action WaypointReached;

	public void OnTriggerEnter(Collider other)
	{
		OnTriggerEnterPolymorphic(other);
	}

	/// <summary>
	/// Subclasses can override this reaction and fire the event through RaiseEvent.
	/// </summary>
	protected virtual void OnTriggerEnterPolymorphic(Collider other)
	{
		if (other.GetComponentInParent<Aircraft>())
		{
			this.WaypointReached();
			GameObject.Find("NotificationWaypoint").GetComponent<AudioSource>().Play();
		}
	}

	protected void RaiseEvent()
	{
		this.WaypointReached();
	}
}
