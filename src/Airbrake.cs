/*
 * Sets the rigidbody's linear drag every physics step from the aircraft's throttle, adding a fixed
 * extra amount while the landing gear input is above half.
 */
using UnityEngine;

public class Airbrake : MonoBehaviour
{
	
	private const float _maxDrag = 0.04f;
	private const float _gearsDrag = 0.03f;
	
	private Rigidbody _rigidbody;
	private Aircraft _aircraft;
	private float _minDrag = 0.01f; 

	void Start ()
	{
		_rigidbody = GetComponent<Rigidbody> ();
		_aircraft = GetComponent<Aircraft> ();
	}
	
	void FixedUpdate ()
	{
		// Lerp runs from high drag at zero throttle to low drag at full throttle; a throttle of
		// 0.5 gives 0.025.
		_rigidbody.drag = Mathf.Lerp (_maxDrag, _minDrag, _aircraft.Throttle);

		if (_aircraft.LandingGears > 0.5f) {
			_rigidbody.drag += _gearsDrag;
		}
	}
}
