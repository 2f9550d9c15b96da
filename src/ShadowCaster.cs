/*
 * Places a shadow for the current plane by raycasting from a follow point each frame and putting
 * the shadow just above the hit. Start enables the model for GameManager's plane index.
 */
using UnityEngine;

public class ShadowCaster : MonoBehaviour
{
	public GameObject aircraft;

	public GameObject shadowCasterLoc;

	public GameObject lightDirection;

	public GameObject shadow;

	public GameObject[] shadows;

	public int shadowDistance = 5000;

	private int curPlane;

	private void Start()
	{
		aircraft = GameObject.Find("Airplane");
		lightDirection = GameObject.Find("LightDirection");
		curPlane = GameObject.Find("GameManager").GetComponent<GameManager>().CurrentPlane;
		shadows[curPlane].SetActive(true);
	}

	private void Update()
	{
		base.transform.position = shadowCasterLoc.transform.position;
		// The light object's world position is passed as the ray direction. When nothing is hit
		// within shadowDistance, hitInfo.point stays at the zero vector.
		Physics.Raycast(base.transform.position, lightDirection.transform.position, out var hitInfo, shadowDistance);
		shadows[curPlane].transform.localEulerAngles = new Vector3(0f, aircraft.transform.eulerAngles.y, 0f);
		shadow.transform.position = new Vector3(hitInfo.point.x, hitInfo.point.y + 0.25f, hitInfo.point.z);
		// More than 100 units from the caster, the shadow's local offset shrinks by 10% this frame
		// and the model takes the aircraft's full rotation.
		if (Vector3.Distance(shadow.transform.position, base.transform.position) > 100f)
		{
			shadow.transform.localPosition = shadow.transform.localPosition * 0.9f;
			shadows[curPlane].transform.localEulerAngles = aircraft.transform.eulerAngles;
		}
	}
}
