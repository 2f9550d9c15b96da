/*
 * Destroys its object once the particle system and its child systems are no longer alive.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	private void Update()
	{
		if (!GetComponent<ParticleSystem>().IsAlive(true))
		{
			Object.Destroy(base.gameObject);
		}
	}
}
