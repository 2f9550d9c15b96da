/*
 * Treats a collision whose first contact is on a landing-gear part as touching the ground and any
 * other collision as a crash.
 */
using UnityEngine;

public class CrashDetector : MonoBehaviour
{
	private Aircraft _aircraft;
	
	void Start ()
	{
		_aircraft = GetComponent<Aircraft> ();
	}

	void OnCollisionEnter (Collision collision)
	{
		// Only the first contact point is checked.
		if (collision.contacts [0].thisCollider.GetComponent<GSLandingGearAux> () == null) {
			_aircraft.IsCrashed = true;		
		} else {
			_aircraft.IsGrounded = true;
		}

	}

	/// <summary>
	/// Any collision ending clears the grounded flag, whatever part it touched.
	/// </summary>
	void OnCollisionExit ()
	{
		_aircraft.IsGrounded = false;
	}
}
