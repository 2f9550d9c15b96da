/*
 * Gives other scripts plain properties over the GAircraft component's input fields and crash flag,
 * so they can read and set the controls without touching GAircraft directly. The grounded flag is
 * the one value kept on this component itself, and CrashDetector sets it from collisions.
 */
using UnityEngine;

public class Aircraft : MonoBehaviour
{
	private GAircraft _aircraft;
	private bool _grounded;

	void Start ()
	{
		_aircraft = GetComponent<GAircraft> ();

		// A missing GAircraft is only logged, so every property except IsGrounded throws a
		// NullReferenceException when it is used.
		if (_aircraft == null) {
			Debug.LogError ("No aircraft.");
		}
	}

	public float Elevator {
		get { return _aircraft.inputElevator_output; }
		set { _aircraft.inputElevator_output = value; }
	}

	public float Ailerons {
		get { return _aircraft.inputAilerons_output; }
		set { _aircraft.inputAilerons_output = value; }
	}

	public float Rudder {
		get { return _aircraft.inputRudder_output; }
		set { _aircraft.inputRudder_output = value; }
	}

	public float Throttle {
		get { return _aircraft.inputThrottle_output; }
		set { _aircraft.inputThrottle_output = value; }
	}

	public bool IsCrashed {
		get { return _aircraft.isCrashed; }
		set { _aircraft.isCrashed = value; }
	}

	public float Brakes {
		get { return _aircraft.inputBrakes_output; }
		set { _aircraft.inputBrakes_output = value; }
	}

	public float LandingGears {
		get { return _aircraft.inputGears_output; }
		set { _aircraft.inputGears_output = value; }
	}

	/// <summary>
	/// Stored here rather than on GAircraft, so GAircraft never sees this value.
	/// </summary>
	public bool IsGrounded {
		get { return _grounded; }
		set { _grounded = value; }
	}
}
