/*
 * Keeps a light off for delay seconds, then lerps its intensity from the starting value to
 * finalIntensity over duration seconds, optionally destroying the object afterwards.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class CFX_LightIntensityFade : MonoBehaviour
{
	public float delay;

	public float finalIntensity;

	public float duration = 1f;

	private float baseIntensity;

	public bool autodestruct;

	private float lifetime;

	private void Start()
	{
		baseIntensity = GetComponent<Light>().intensity;
		if (delay > 0f)
		{
			GetComponent<Light>().enabled = false;
		}
	}

	private void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			if (delay <= 0f)
			{
				GetComponent<Light>().enabled = true;
			}
		}
		else if (lifetime / duration < 1f)
		{
			// Progress is lifetime/duration; 0.5 s into a 1 s fade from 2 to 0 gives intensity 1.
			GetComponent<Light>().intensity = Mathf.Lerp(baseIntensity, finalIntensity, lifetime / duration);
			lifetime += Time.deltaTime;
		}
		else if (autodestruct)
		{
			Object.Destroy(base.gameObject);
		}
	}
}
