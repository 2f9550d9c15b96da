/*
 * Drives engine and gear sounds from the ThrottleReplicator on the same object. LateUpdate sets
 * engine pitch and volume from throttle, scaled by the saved Sound volume. Inside switches between
 * cockpit and exterior sources, Gear starts a timed gear sequence, and Death stops everything
 * once.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource engineInside;

	public AudioSource engineIdle;

	public AudioSource engineFull;

	public AudioSource gearStart;

	public AudioSource gearMiddle;

	public AudioSource gearEnd;

	public AudioSource crash;

	public AudioSource crashWater;

	public AudioSource checkPoint;

	private ThrottleReplicator throttle;

	public float gearTime = 3f;

	private float deployTime;

	private bool gear;

	/// <summary>
	/// Selects the propeller curve in LateUpdate; otherwise the crossfade curve is used.
	/// </summary>
	public bool prop;

	private bool inside;

	private bool isAlive = true;

	private void Start()
	{
		throttle = GetComponent<ThrottleReplicator>();
		engineFull.enabled = true;
		engineIdle.enabled = true;
	}

	private void LateUpdate()
	{
		if (inside)
		{
			// At throttle 1, cockpit pitch is 1.5 and volume 1 before the Sound scale.
			engineInside.pitch = 0.75f + throttle.throttle * 0.75f;
			engineInside.volume = (0.5f + throttle.throttle * 0.5f) * PlayerPrefs.GetFloat("Sound");
		}
		else if (prop)
		{
			// Both sources rise with throttle; at throttle 1, idle pitch is 1.2 and full pitch
			// 1.0, both at volume 1.
			engineIdle.pitch = 1f + throttle.throttle * 0.2f;
			engineIdle.volume = (0.8f + throttle.throttle * 0.2f) * PlayerPrefs.GetFloat("Sound");
			engineFull.pitch = 0.5f + throttle.throttle * 0.5f;
			engineFull.volume = (0.5f + throttle.throttle * 0.5f) * PlayerPrefs.GetFloat("Sound");
		}
		else
		{
			// The sources crossfade. At throttle 0, idle plays at volume 0.75 and full at 0.25; at
			// throttle 1, idle drops to pitch 0.5 and volume 0.25, while full reaches pitch 1.25
			// and volume 0.75.
			engineIdle.pitch = 1f - throttle.throttle * 0.5f;
			engineIdle.volume = (0.75f - throttle.throttle * 0.5f) * PlayerPrefs.GetFloat("Sound");
			engineFull.pitch = 0.5f + throttle.throttle * 0.75f;
			engineFull.volume = (0.25f + throttle.throttle * 0.5f) * PlayerPrefs.GetFloat("Sound");
		}
		if (gear)
		{
			// The middle loop starts one second after Gear.
			if (Time.time >= deployTime + 1f && !gearMiddle.isPlaying)
			{
				gearMiddle.Play();
			}
			// This block runs in one frame. It lowers gearMiddle by one frame's step, stops it
			// only if its pitch fell below zero, plays gearEnd and clears gear.
			if (Time.time >= deployTime + gearTime)
			{
				if (inside)
				{
					gearMiddle.volume -= 0.1f * Time.deltaTime * PlayerPrefs.GetFloat("Sound");
				}
				else
				{
					gearMiddle.volume -= 1f * Time.deltaTime * PlayerPrefs.GetFloat("Sound");
				}
				gearMiddle.pitch -= 1f * Time.deltaTime;
				if (gearMiddle.pitch < 0f)
				{
					gearMiddle.Stop();
				}
				gearEnd.Play();
				gear = false;
			}
		}
	}

	/// <summary>
	/// The mode flag flips even when the object is inactive, but sources swap only while it is
	/// active. Gear sounds drop to 0.1 inside and return to 1 outside.
	/// </summary>
	public void Inside()
	{
		inside = !inside;
		if (base.gameObject.active)
		{
			if (inside)
			{
				engineFull.enabled = false;
				engineIdle.enabled = false;
				engineInside.enabled = true;
				gearStart.volume = 0.1f;
				gearMiddle.volume = 0.1f;
				gearEnd.volume = 0.1f;
			}
			else
			{
				engineFull.enabled = true;
				engineIdle.enabled = true;
				engineInside.enabled = false;
				gearStart.volume = 1f;
				gearMiddle.volume = 1f;
				gearEnd.volume = 1f;
			}
		}
	}

	public void Gear()
	{
		gearStart.Play();
		gear = true;
		deployTime = Time.time;
	}

	/// <summary>
	/// For water deaths, crashWater plays alongside crash; isAlive keeps later calls from
	/// replaying.
	/// </summary>
	public void Death(bool water = false)
	{
		if (isAlive)
		{
			isAlive = false;
			if (water)
			{
				crashWater.Play();
			}
			crash.Play();
			engineFull.Stop();
			engineIdle.Stop();
			engineInside.Stop();
			gearStart.Stop();
			gearMiddle.Stop();
			gearEnd.Stop();
		}
	}

	public void CheckPoint()
	{
	}
}
