/*
 * Pulses a UI element by scaling its starting sizeDelta with a factor that swings between minPulse
 * and maxPulse, starting at 1 and shrinking first.
 */
using UnityEngine;

public class HouseAdPulsade : MonoBehaviour
{
	private Vector2 originalDimension;

	private bool dir;

	public float maxPulse = 1.05f;

	public float minPulse = 0.95f;

	public float pulseSpeed = 1f;

	private float pulse = 1f;

	private RectTransform button;

	private void Start()
	{
		button = base.GetComponent(typeof(RectTransform)) as RectTransform;
		originalDimension = button.sizeDelta;
	}

	private void LateUpdate()
	{
		if (dir)
		{
			// The rate is (max-min)*pulseSpeed per second, so each sweep takes 1/pulseSpeed
			// seconds. The defaults move 0.1 per second.
			pulse += Time.deltaTime * ((maxPulse - minPulse) * pulseSpeed);
			if (pulse > maxPulse)
			{
				// Overshoot is reflected back, e.g. 1.06 becomes 1.04, keeping the factor in
				// range.
				pulse = maxPulse - (pulse - maxPulse);
				dir = false;
			}
		}
		else
		{
			pulse -= Time.deltaTime * ((maxPulse - minPulse) * pulseSpeed);
			if (pulse < minPulse)
			{
				pulse = minPulse + (minPulse - pulse);
				dir = true;
			}
		}
		button.sizeDelta = new Vector2(originalDimension.x * pulse, originalDimension.y * pulse);
	}
}
