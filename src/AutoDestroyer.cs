/*
 * Ten seconds after being enabled, raises the event of the CargoTrigger on the CrashTrigger
 * object; disabling cancels the wait.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyer : MonoBehaviour
{
    private const float _time = 10f;

    private void OnEnable()
    {
        StartCoroutine("SelfDestruct");
    }

    private void OnDisable()
    {
        StopCoroutine("SelfDestruct");
    }

    private IEnumerator SelfDestruct()
    {
        yield return new WaitForSeconds(_time);
        
		FindObjectOfType<CrashTrigger>()
			.GetComponent<CargoTrigger>()
			.RaiseEvent();
    }
}
