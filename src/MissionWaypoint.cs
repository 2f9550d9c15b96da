using UnityEngine;
using System;

/// <summary>
/// Checkpoints used along with <see cref="ConditionWaypoints"/> The main mission win/lose condition is to check if aircraft goes 
/// through the waypoints.
/// </summary>
public class MissionWaypoint : MonoBehaviour {

	/// <summary>
	/// Raised when the corresponding waypoint is reached.
	/// </summary>
	public event Action WaypointReached;

	/// <summary>
	/// Raised when the GameObject's collider enters the checkpoint trigger.
	/// Used to determine if the aircraft has reached the waypoint
	/// </summary>
	/// <param name="other">Other.</param>
	public void OnTriggerEnter(Collider other)
	{
		OnTriggerEnterPolymorphic(other);
	}

	protected virtual void OnTriggerEnterPolymorphic(Collider other)
	{
		if (other.GetComponentInParent<Aircraft>() != null) 
		{
			WaypointReached();
			GameObject.Find ("NotificationWaypoint").GetComponent<AudioSource> ().Play ();
		}
	}
	
	protected void RaiseEvent()
	{
		WaypointReached();		
	}
}
