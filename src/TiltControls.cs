using UnityEngine;

/// <summary>
/// Used to control the aircraft via accelerometer.
/// </summary>
public class TiltControls : MonoBehaviour
{
	/// <summary>
	/// The hard limit of the accelerometer.
	/// -60 to 60 is the hard limit
	/// </summary>
	private const float _hardLimit = 60f;

	private Aircraft _aircraft;

	private float _xSpeed;	// Speed of the change in attitude for X axis
	private float _zySpeed; // Speed of the change in attitude for Y axis

	/// <summary>
	/// The center offset.
	/// </summary>
	private Vector2 _offsetZY = Vector2.zero;

	/// <summary>
	/// The time it takes to respond to attitude changes
	/// </summary>
	private float _turnTime = 0.1f;

	/// <summary>
	/// The max speed.
	/// </summary>
	private float _maxSpeed = 5f;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		_aircraft = GetComponent<Aircraft>();
		Calibrate();
	}

	/// <summary>
	/// Every physics frame, update the attitude of the aircraft
	/// </summary>
	private void FixedUpdate()
	{
		Vector3 accel = Input.acceleration;

		float horizontal = ProcessHorizontalTurn(accel.x);
		float vertical = ProcessVerticalTurn(accel.z, accel.y);

		horizontal = Mathf.InverseLerp(-_hardLimit, _hardLimit, horizontal);
		vertical = Mathf.InverseLerp(-_hardLimit, _hardLimit, vertical);

		_aircraft.Ailerons = Mathf.SmoothDamp(_aircraft.Ailerons, horizontal, ref _xSpeed, _turnTime, _maxSpeed);
		_aircraft.Elevator = Mathf.SmoothDamp(_aircraft.Elevator, vertical, ref _zySpeed, _turnTime, _maxSpeed);
	}

	/// <summary>
	/// Converts x accelerometer input to angle
	/// </summary>
	/// <returns>The horizontal turn.</returns>
	/// <param name="x">The X coordinate.</param>
	private float ProcessHorizontalTurn(float x)
	{
		x = Mathf.Clamp(x, -1f, 1f);
		x = Mathf.Acos(x) * Mathf.Rad2Deg;

		return 90f - x;
	}

	/// <summary>
	/// Converts yz accelerometer input to angle
	/// http://en.wikipedia.org/wiki/Dot_product#Geometric_definition
	/// </summary>
	/// <returns>The vertical turn.</returns>
	/// <param name="z">The Z coordinate.</param>
	/// <param name="y">The Y coordinate.</param>
	private float ProcessVerticalTurn(float z, float y)
	{
		float angle = Vector2.Angle(_offsetZY, new Vector2(z, y));
		angle -= 90f;

		return angle;
	}

	/// <summary>
	/// Calibrate the device orientation.
	/// </summary>
	private void Calibrate()
	{
		Vector3 accel = Input.acceleration;
		_offsetZY = new Vector2(accel.y, -accel.z);
	}
}
