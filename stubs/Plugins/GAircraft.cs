// Stand-in for the flight-physics plug-in (GAircraft, GSLandingGearAux): control outputs and crash flag only, no aerodynamics.
using UnityEngine;

/// <summary>The aircraft's control outputs (0..1, or -1..1 for the surfaces) as Aircraft reads and writes them; the host moves the aircraft.</summary>
public class GAircraft : MonoBehaviour
{
	public float inputElevator_output;
	public float inputAilerons_output;
	public float inputRudder_output;
	public float inputThrottle_output;
	public float inputBrakes_output;
	/// <summary>1 = gears down (as LandingGearsToggle starts), 0 = up.</summary>
	public float inputGears_output = 1f;
	public bool isCrashed;
}

/// <summary>Marks a landing-gear collider: CrashDetector ignores collisions on it.</summary>
public class GSLandingGearAux : MonoBehaviour
{
}
