using UnityEngine;

public class StarParticles : MonoBehaviour
{
    private Transform _target;

	// Use this for initialization
	private void Start()
	{
        GameObject player = GameObject.FindWithTag("Player");
		if (player == null)
		{
			// This class expects the player reference to be set thus throw an error.
			Debug.LogError("No player.");
			enabled = false;
		}
		else
		{
		    _target = player.transform;
        }
	}
    
	// Update is called once per frame
	private void Update()
	{
        transform.LookAt(_target);
	}
}
