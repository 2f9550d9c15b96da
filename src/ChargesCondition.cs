/*
 * Tallies charge hits and misses as OnHit and OnMiss are called.
 */
using UnityEngine;

public class ChargesCondition : MonoBehaviour
{	
	public GameObject[] _fires;
	
	public int _charges = 3;
	public int _objectives = 2;
	
	private int _misses;
	private int _hits;

	public void OnHit()
	{
		_hits += 1;

		if (_hits >= _objectives)
		{
		}
		
	}
	public void OnMiss()
	{
		_misses += 1;
		// With the defaults, 3 charges minus 2 objectives leaves 1 spare, so this first passes on
		// the second miss.
		if (_misses > _charges - _objectives)
		{
		}
		
	}
}
