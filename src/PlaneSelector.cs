/*
 * Keeps only the plane at the GameManager's CurrentPlane index active and deactivates every other
 * listed plane.
 */
using UnityEngine;

public class PlaneSelector : MonoBehaviour
{
	
	public GameObject[] _planes;

	private void Start()
	{
		GameManager game = FindObjectOfType<GameManager>();

		foreach (GameObject plane in _planes)
		{
			if (plane != _planes[game.CurrentPlane])
			{
				plane.SetActive(false);
			}
			else
			{
				plane.SetActive(true);
			}
		}
	}
}
