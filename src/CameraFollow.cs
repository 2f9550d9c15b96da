using UnityEngine;

/// <summary>
/// Each frame moves the camera to Pivot and aims it at Target; while a drag is active, the drag
/// rotation then replaces that aim for the frame.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	private const float _maxDisplacementFactor = 0.5f;
	private const float _maxAngle = 180f;
	private const float _maxVAngle = 90f;

	public Transform Target;
	public Transform Pivot;

	private float _maxDisplacement;
	private bool _dragging;
	private Vector2 _startPos = Vector2.zero;
	private Quaternion _initialRot = Quaternion.identity;

	void Start ()
	{
		// Read once, so the drag range does not follow later changes to screen size.
		_maxDisplacement = Screen.height * _maxDisplacementFactor;
	}
		
	void Update ()
	{
		transform.position = Pivot.position;
		transform.LookAt (Target, Vector3.up);

		if (_dragging) {
			_OnDrag ();
		}
	}

	/// <summary>
	/// Stores the drag-start pointer and rotation that _OnDrag measures from; OnEndDrag only clears
	/// the flag.
	/// </summary>
	public void OnBeginDrag ()
	{
		_startPos = Input.mousePosition;
		_initialRot = transform.rotation;
		_dragging = true;
	}

	public void OnEndDrag ()
	{
		_dragging = false;
	}

	/// <summary>
	/// Half the screen height maps to ±180°: with a screen height of 1000, a drag 250 px right
	/// gives InverseLerp 0.75 and Lerp 90° of yaw. Beyond the limit InverseLerp clamps, and
	/// vertical angles are then clamped to ±90°.
	/// </summary>
	void _OnDrag ()
	{
		Vector2 displacement = (Vector2)Input.mousePosition - _startPos;
		displacement.x = Mathf.InverseLerp (-_maxDisplacement, _maxDisplacement, displacement.x);
		displacement.y = Mathf.InverseLerp (-_maxDisplacement, _maxDisplacement, displacement.y);

		displacement.x = Mathf.Lerp (-_maxAngle, _maxAngle, displacement.x);
		displacement.y = Mathf.Lerp (-_maxAngle, _maxAngle, displacement.y);
		displacement.y = Mathf.Clamp (displacement.y, -_maxVAngle, _maxVAngle);

		// Rebuilt from the drag-start rotation each frame rather than accumulated; yaw about local
		// up is applied before pitch about local right.
		transform.rotation = _initialRot;
		transform.rotation *= Quaternion.AngleAxis (displacement.x, Vector3.up);
		transform.rotation *= Quaternion.AngleAxis (-displacement.y, Vector3.right);
	}
}
