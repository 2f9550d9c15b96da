/*
 * Sets the claim button, button label and progress bar of each active child achievement item from
 * a state saved under "Achievement" plus the item's title text. State 1 means claimable, 0 means
 * not yet earned and 2 means already claimed. Any other value leaves the item as it is. The check
 * runs through Invoke 0.01 seconds after Awake, so child items enabled with the scene have already
 * run OnEnable, which writes the title text that the key is built from.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementTrigger : MonoBehaviour
{
    public AchievementMenuItem[] AchievementMenuItem;

    private void Awake () 
    {
        // Delayed rather than run now, so the children's title texts are filled in before the keys
        // are read.
        Invoke("StartAchievementTrigger", 0.01f);
    }

    void StartAchievementTrigger() {
        //This checks the status of the achievements when the game loads
        AchievementMenuItem = GetComponentsInChildren<AchievementMenuItem>();
        for (int i = 0; i < AchievementMenuItem.Length; i++) {
            //  ACHIEVEMENT CLAIMABLE
            if (PlayerPrefs.GetInt("Achievement" + AchievementMenuItem[i]._title.text) == 1) {
                AchievementMenuItem[i]._claimButton.GetComponentInChildren<Text>().text = "Claim";
                AchievementMenuItem[i]._claimButton.interactable = true;
                AchievementMenuItem[i]._progress.value = 1;
                // The analytics event is sent on every run that finds this item in the claimable
                // state.
                AnalyticEvents.AchievementClaimed(AchievementMenuItem[i]._title.text);
            }

            //  ACHIEVEMENT NOT CLAIMABLE
            if (PlayerPrefs.GetInt("Achievement" + AchievementMenuItem[i]._title.text) == 0) {
                AchievementMenuItem[i]._claimButton.GetComponentInChildren<Text>().text = "Claim";
                AchievementMenuItem[i]._claimButton.interactable = false;
                AchievementMenuItem[i]._progress.value = 0;
            }

            //  ACHIEVEMENT CLAIMED
            if (PlayerPrefs.GetInt("Achievement" + AchievementMenuItem[i]._title.text) == 2) {
                AchievementMenuItem[i]._claimButton.interactable = false;
                AchievementMenuItem[i]._progress.value = 1;
                AchievementMenuItem[i]._claimButton.GetComponentInChildren<Text>().text = "Claimed";
            }
        }
    }
}
