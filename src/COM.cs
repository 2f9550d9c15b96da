/*
 * Sets the rigidbody's center of mass once, on the first LateUpdate, from comObj when it is
 * assigned or else from com.
 */
using UnityEngine;

public class COM : MonoBehaviour
{
	public Vector3 com;

	public GameObject comObj;

	private bool firstUpdate = true;

	private void LateUpdate()
	{
		if (firstUpdate)
		{
			if (comObj != null)
			{
				// centerOfMass is in rigidbody local space, which matches comObj's localPosition
				// when comObj is a direct child.
				GetComponent<Rigidbody>().centerOfMass = comObj.transform.localPosition;
			}
			else
			{
				GetComponent<Rigidbody>().centerOfMass = com;
			}
			Debug.Log(GetComponent<Rigidbody>().centerOfMass);
			firstUpdate = false;
		}
	}
}
