/*
 * Releases a cargo object from its joint, pushes it downward and makes it heavy, turns on its
 * collider after a short delay, and ten seconds later fires the CargoTrigger event.
 */
using UnityEngine;
using System.Collections;

public class Cargo : MonoBehaviour
{
	
	public void Drop ()
	{
		// Started by name so OnDisable can stop it with the same string.
		StartCoroutine ("DelayedDrop");
	}
	
	private IEnumerator DelayedDrop ()
	{
		// A break force of zero lets the joint break under any load at the next physics step.
		GetComponent<Joint> ().breakForce = 0;
		GetComponent<Rigidbody> ().AddForce (new Vector3 (0, -1, 0), ForceMode.VelocityChange);
		GetComponent<Rigidbody> ().mass = 1000;
		yield return new WaitForSeconds (0.2f);
		GetComponent<Collider> ().enabled = true;
		
		yield return new WaitForSeconds (10);

		// Throws if no CrashTrigger exists or it has no CargoTrigger component.
		FindObjectOfType<CrashTrigger> ().GetComponent<CargoTrigger> ().RaiseEvent ();
	}

	private void OnDisable ()
	{
		StopCoroutine ("DelayedDrop");
	}
}
