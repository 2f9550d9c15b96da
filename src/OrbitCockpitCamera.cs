/*
 * Lets a drag turn the cockpit view, then eases the view back to its starting local rotation at
 * 360° per second after the drag ends. The three public drag handlers set _targetRot, and Update
 * rotates toward it every frame.
 */
using UnityEngine;

public class OrbitCockpitCamera : MonoBehaviour
{
	private const float _maxDisplacementFactor = 0.5f;
	private const float _maxAngle = 179f;
	private const float _turnSpeed = 360;

	private float _maxDisplacement;
	
	private Vector2 _initialFingerPosition = Vector2.zero;
	private Quaternion _initialRot = Quaternion.identity;
	/// <summary>
	/// While a drag is active this equals the current rotation; otherwise it equals the start
	/// rotation.
	/// </summary>
	private Quaternion _targetRot = Quaternion.identity;

	void Start ()
	{
		_maxDisplacement = Screen.height * _maxDisplacementFactor;
		_initialRot = transform.localRotation;
		_targetRot = _initialRot;
	}
	
	void Update ()
	{
		transform.localRotation = Quaternion.RotateTowards (transform.localRotation, _targetRot, _turnSpeed * Time.deltaTime);
	}
	
	/// <summary>
	/// Each handler returns early while the object is inactive in the hierarchy, so an inactive
	/// cockpit ignores drags.
	/// </summary>
	public void OnBeginDrag ()
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}

		_initialFingerPosition = Input.mousePosition;
	}

	public void OnDrag ()
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}

		// With a screen height of 800 the range is ±400 px; moving 100 px up gives InverseLerp
		// 0.625, Lerp 44.75°, and a pitch of -44.75°, which tilts the view upward.
		Vector2 displacement = (Vector2)Input.mousePosition - _initialFingerPosition;
		displacement.x = Mathf.InverseLerp (-_maxDisplacement, _maxDisplacement, displacement.x);
		displacement.y = Mathf.InverseLerp (-_maxDisplacement, _maxDisplacement, displacement.y);
		
		displacement.x = Mathf.Lerp (-_maxAngle, _maxAngle, displacement.x);
		displacement.y = Mathf.Lerp (-_maxAngle, _maxAngle, displacement.y);

		transform.localRotation = _initialRot * Quaternion.Euler (-displacement.y, displacement.x, 0);

		// Matching the target to the new rotation stops Update from pulling the view back during
		// the drag.
		_targetRot = transform.localRotation;
	}
	
	public void OnEndDrag ()
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}

		_targetRot = _initialRot;
	}
}
