using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen joystick controller.
/// </summary>
public class Joystick : MonoBehaviour
{
	public Aircraft _aircraft;

	/// <summary>
	/// The maximum distance from the joystick center position at which control saturation is achieved.
	/// </summary>
	private float _maxDistance;

	/// <summary>
	/// The center position of the joystick. From here we calculate the distance.
	/// </summary>
	private Vector2 _center = Vector2.zero;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		if (_aircraft == null)
		{
			Debug.LogError("No aircraft.");
			enabled = false;

			return;
		}

		Vector3[] corners = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(corners);

		Vector2 distance = Vector2.zero;
		//calculate the world width of joystick and calculate the middle of it 
		distance.x = Mathf.Abs(corners[0].x - corners[2].x);
		//calculate the world height of joystick and calculate the middle of it
		distance.y = Mathf.Abs(corners[0].y - corners[1].y);
		_maxDistance = Mathf.Min(distance.x, distance.y);
		_maxDistance *= 0.5f;
	}

	/// <summary>
	/// Raises the begin drag event. Here we save the center position of the joystick.
	/// </summary>
	/// <param name="data">Data.</param>
	public void OnBeginDrag(BaseEventData data)
	{
		_center = ((PointerEventData)data).position;
	}

	/// <summary>
	/// Raises the drag event. Here we calculate the controls based on distance from the center "button".
	/// </summary>
	/// <param name="data">Data.</param>
	public void OnDrag(BaseEventData data)
	{
		Vector2 distance = ((PointerEventData)data).position - _center;

		_aircraft.Rudder = Mathf.InverseLerp(-_maxDistance, _maxDistance, distance.x);
		_aircraft.Elevator = Mathf.InverseLerp(_maxDistance, -_maxDistance, distance.y);
	}
	public void OnEndDrag()
	{
		_aircraft.Rudder = 0.5f;
		_aircraft.Elevator = 0.5f;
	}
}
