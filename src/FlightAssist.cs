/*
 * Adds torque each physics step, while throttle is at least 0.1, that turns the aircraft in the
 * direction it is banked and pushes its roll back toward level. Both torques weaken as pitch moves
 * away from level and vanish at 60°.
 */
using UnityEngine;

public class FlightAssist : MonoBehaviour
{
	private const float _turnAssistStrength = 2000f;
	private const float _autoLevelStrength = 3000f;
	private const float _minThrottle = 0.1f;
	private const float _pitchLimit = 60f;
	private const float _rollLimit = 90f;

	private Aircraft _aircraft;
	private Rigidbody _rigidbody;

	void Start ()
	{
		_aircraft = GetComponent<Aircraft> ();
		_rigidbody = GetComponent<Rigidbody> ();
	}
	
	void FixedUpdate ()
	{
		if (_aircraft.Throttle < _minThrottle) {
			return;
		}

		// 0° of pitch gives 1, 30° gives 0.5, and 60° or more gives 0.
		float pitchStrength = CenterAngle (transform.localRotation.eulerAngles.x);
		pitchStrength = Mathf.Abs (pitchStrength);
		pitchStrength = Mathf.InverseLerp (_pitchLimit, 0, pitchStrength);
		
		// Roll is clamped to ±90° and scaled to -1..1 with its sign reversed, so 45° becomes -0.5;
		// the same value drives the yaw.
		float rollStrength = CenterAngle (transform.localRotation.eulerAngles.z);
		rollStrength = Mathf.Clamp (rollStrength, -_rollLimit, _rollLimit);
		rollStrength /= -_rollLimit;

		float yawStrength = rollStrength;
		
		// Yaw torque acts about world up and the levelling torque about the aircraft's forward
		// axis; in FixedUpdate, Time.deltaTime is the fixed step.
		_rigidbody.AddTorque (Vector3.up * pitchStrength * yawStrength * _turnAssistStrength * Time.deltaTime, ForceMode.Acceleration);
		_rigidbody.AddTorque (transform.forward * pitchStrength * rollStrength * _autoLevelStrength * Time.deltaTime, ForceMode.Acceleration);
	}

	/// <summary>
	/// Maps Euler angles in 0..360 to -180..180, so 350 becomes -10.
	/// </summary>
	private float CenterAngle (float angle)
	{
		if (angle > 180) {
			angle -= 360;
		}
		return angle;
	}
}
