/*
 * Plays the gear animation whenever the aircraft's gear output changes. It raises the Animator's
 * Deploying flag and clears it after a timed coroutine, firing OnAnimationStarted and
 * OnAnimationDone at those points.
 */
using System.Collections;
using UnityEngine;

public class GearAnimation : MonoBehaviour
{
	public GAircraft _aircraft;

	public Animator animator;

	public float wasDeployed;

	public float deployed;

	public float deployTime;

	public GameObject wheels;

	public event System.Action OnAnimationDone;

	public event System.Action OnAnimationStarted;

	private void Start()
	{
		_aircraft = GetComponentInParent<GAircraft>();
		animator = GetComponent<Animator>();
		wasDeployed = _aircraft.inputGears_output;
	}

	private void Update()
	{
		// A change made while Deploying is true is picked up after the flag clears, as long as the
		// output still differs from wasDeployed.
		if (_aircraft.inputGears_output != wasDeployed && !animator.GetBool("Deploying"))
		{
			animator.SetBool("Deploying", true);
			AnimationStarted();
			wasDeployed = _aircraft.inputGears_output;
			StartCoroutine(Reset());
		}
	}

	private IEnumerator Reset()
	{
		// Waits three seconds less than deployTime, e.g. 1 second for a deployTime of 4.
		yield return new WaitForSeconds(deployTime - 3f);
		animator.SetBool("Deploying", false);
		AnimationDone();
	}

	private void AnimationStarted()
	{
		this.OnAnimationStarted?.Invoke();
	}

	private void AnimationDone()
	{
		this.OnAnimationDone?.Invoke();
	}
}
