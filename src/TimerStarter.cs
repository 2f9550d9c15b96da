/*
 * Raises StartReached when a collider under an Aircraft enters the trigger.
 */
using System;
using UnityEngine;

public class TimerStarter : MonoBehaviour
{

	public event Action StartReached;

	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponentInParent<Aircraft>() != null) 
		{
			StartReached();
		}
	}
}
