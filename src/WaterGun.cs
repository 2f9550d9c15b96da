/*
 * Spawns a copy of _water at this object's position and rotation.
 */
using UnityEngine;

public class WaterGun : MonoBehaviour {

	public GameObject _water;

	public void DropWater()
	{
		Instantiate (_water, transform.position, transform.rotation);
	}
}
