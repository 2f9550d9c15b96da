/*
 * An aircraft entering the trigger unlocks star 1 for the current mission, hides this object and
 * plays a notification.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if(other.GetComponentInParent<Aircraft>() == null)
			return;

		GameManager gm = FindObjectOfType<GameManager>();
		// Checked before unlocking so gold is paid only the first time.
		if(!gm.GetProgress().IsStarUnlocked(gm.CurrentMission, 1))
			gm.GetComponent<Gold>().Add(gm.CurrentMissionInfo._objective2Prize);
		
		gm.GetProgress().UnlockStar(gm.CurrentMission, 1);
		gameObject.SetActive(false);
		GameObject.Find("NotificationStar").GetComponent<AudioSource>().Play();		
	}
}
