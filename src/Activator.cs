/*
 * Turns on the assigned target object when this component starts.
 */
using UnityEngine;

public class Activator : MonoBehaviour
{
	public GameObject _target;

	private void Start()
	{
		_target.SetActive(true);
	}
}
