/*
 * Reports cargo drops. A Cargo collider entering raises CargoReceived with this trigger and hides
 * the cargo, and RaiseEvent raises the same event from code.
 */
using System;
using UnityEngine;
public class CargoTrigger : MonoBehaviour
{
	public event Action<CargoTrigger> CargoReceived;

	public int ID;

	private void OnTriggerEnter(Collider other)
	{
		OnTriggerEnterPolymorphic(other);
	}

	protected virtual void OnTriggerEnterPolymorphic(Collider other)
	{
		if (other.GetComponent<Cargo>() != null)
		{
			CargoReceived(this);
			other.gameObject.SetActive(false);
		}
	}

	public void RaiseEvent()
	{
		CargoReceived(this);
	}
}
