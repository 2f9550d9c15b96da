/*
 * On each physics step, the wheel's local rotation becomes pure yaw scaled by correction, plus 180
 * degrees when the read-back yaw lies between 100 and 250.
 */
using UnityEngine;

public class FrontWheelCorrection : MonoBehaviour
{
	public float correction = -0.5f;

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		// With the default -0.5, a yaw of 40 becomes -20; pitch and roll are cleared.
		base.transform.localEulerAngles = new Vector3(0f, base.transform.localEulerAngles.y * correction, 0f);
		if (base.transform.localEulerAngles.y > 100f && base.transform.localEulerAngles.y < 250f)
		{
			base.transform.localEulerAngles = new Vector3(0f, base.transform.localEulerAngles.y + 180f, 0f);
		}
	}
}
