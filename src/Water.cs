/*
 * A dropped water object. One second after Start it enables its collider, and ten seconds later it
 * raises the CrashTrigger object's CargoTrigger event and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Water : MonoBehaviour
{
	
	// Use this for initialization
	private void Start()
	{
		StartCoroutine("DelayedDrop");
	}
	
	private IEnumerator DelayedDrop()
	{
		yield return new WaitForSeconds(1f);
		GetComponent<Collider>().enabled = true;
	    yield return new WaitForSeconds(10f);
	    FindObjectOfType<CrashTrigger>()
	        .GetComponent<CargoTrigger>()
	        .RaiseEvent();
        Destroy(this.gameObject);
	}
	
	private void OnDisable()
	{
		StopCoroutine("DelayedDrop");
	}
}
