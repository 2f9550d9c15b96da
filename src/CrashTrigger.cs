/*
 * When a collider under an Aircraft enters, marks it crashed, then calls the death sound on
 * "Visual models" and the death achievement on "AchievementManager".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CrashTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		Aircraft aircraft = other.GetComponentInParent<Aircraft>();
		if (aircraft == null)
		{
			return;
		}
		aircraft.IsCrashed = true;
		GameObject.Find ("Visual models").GetComponentInChildren<SoundManager> ().Death(true);
		GameObject.Find ("AchievementManager").GetComponent<Achievements>().OnDeath ();
	}
}
