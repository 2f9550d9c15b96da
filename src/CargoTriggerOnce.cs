/*
 * On the first Cargo entering, raises CargoReceived and then deactivates itself, so later cargo
 * gets no response.
 */
using UnityEngine;
public class CargoTriggerOnce : CargoTrigger
{

	protected override void OnTriggerEnterPolymorphic(Collider other)
	{
		if (other.GetComponent<Cargo>() != null)
		{
			RaiseEvent();

			gameObject.SetActive(false);
		}
	}
}
