/*
 * Treats a waypoint as reached once the aircraft slows inside it. Entering stores the aircraft's
 * Rigidbody, and OnTriggerStay checks its speed. The next Update then raises WaypointReached and
 * plays the notification.
 */
using UnityEngine;
public class LandWaypoint : MissionWaypoint
{
	private float _speedThreshold = 5f;
	private float _sqrSpeedThreshold;

	private bool _pleaseUnityDontCrash;

	private Rigidbody _rigidbody;

	private void Start()
	{
		// Squared once so sqrMagnitude can be compared without a square root: 5 gives 25.
		_sqrSpeedThreshold = _speedThreshold * _speedThreshold;
	}

	private void OnTriggerStay(Collider other)
	{
		if (_rigidbody != null)
		{
			float sqrSpeed = _rigidbody.velocity.sqrMagnitude;
			if (sqrSpeed < _sqrSpeedThreshold)
			{
				// Clearing the Rigidbody stops later stays from setting the flag again, so one
				// stop raises one event.
				_rigidbody = null;
				_pleaseUnityDontCrash = true;
			}
		}
	}

	private void Update()
	{
		if (_pleaseUnityDontCrash)
		{
			_pleaseUnityDontCrash = false;
			RaiseEvent();
			GameObject.Find ("NotificationWaypoint").GetComponent<AudioSource> ().Play ();
		}
	}

	protected override void OnTriggerEnterPolymorphic(Collider other)
	{
		Aircraft aircraft = other.GetComponentInParent<Aircraft>();

		if (aircraft != null)
		{
			_rigidbody = aircraft.GetComponent<Rigidbody>();
		}
	}
}
