using UnityEngine;

public class Navball : MonoBehaviour {
	public Transform airplane;
	private RectTransform rect;

	// Use this for initialization
	void Start () {
		rect = GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update () {
		// Copies only the plane's local roll; the ball's X and Y stay zero.
		rect.localEulerAngles = new Vector3(0, 0, airplane.localEulerAngles.z);
	}
}
