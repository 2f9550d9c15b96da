/*
 * Holds the rigidbody's rotation still after spawn by making its angular drag infinite, restores
 * the original drag after _timeToStabilize seconds, then removes this component.
 */
using UnityEngine;
using System.Collections;

public class SpawnStabilizer : MonoBehaviour
{
	[SerializeField]
	private float _timeToStabilize = 1;

	private IEnumerator Start ()
	{
		Rigidbody rb = GetComponent<Rigidbody> ();

		float angularDrag = rb.angularDrag;

		rb.angularDrag = Mathf.Infinity;

		yield return new WaitForSeconds (_timeToStabilize);

		rb.angularDrag = angularDrag;

		// Only this component is destroyed; the object and its rigidbody stay.
		Destroy (this);
	}
}
