/*
 * Offers a bonus of 20% of the prizes for the current mission's unlocked stars in exchange for
 * watching a video ad. On click it adds up the prizes of the objectives whose stars GameProgress
 * reports as unlocked. If nothing is unlocked, the button hides itself without showing an ad.
 * After the ad, the mission info screen animates the total plus the bonus. Only the bonus is added
 * to Gold, and the button hides.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VideoAdRewardButton : MonoBehaviour, IPointerClickHandler
{
    public MissionInfoScreen missionInfoScreen;
    private GameManager gameManager;
    private Gold gold;
    private MissionInfo CurrentMissionInfo;
    public void OnPointerClick(PointerEventData eventData)
    {
        gameManager = FindObjectOfType<GameManager>();
        gold = FindObjectOfType<Gold>();

        CurrentMissionInfo = gameManager.CurrentMissionInfo;
        int totalMoney = 0;
        // Stars 0 to 2 pay objective prizes 1 to 3. With stars 0 and 2 unlocked and prizes 100,
        // 200 and 300, the total is 400.
        if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 0))
        {
            totalMoney += gameManager.CurrentMissionInfo._objective1Prize;
        }
        if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 1))
        {
            totalMoney += gameManager.CurrentMissionInfo._objective2Prize;
        }
        if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 2))
        {
            totalMoney += gameManager.CurrentMissionInfo._objective3Prize;
        }

        // With no unlocked star there is nothing to boost, so no ad is shown.
        if(totalMoney == 0) { gameObject.SetActive(false); return; }

        VideoAdHandler.instance.ShowAdvertisement(() =>
        {
            // The bonus is 20% rounded to the nearest whole number, so 400 gives 80 and 62 gives
            // 12.
            int addtionalMoney = Mathf.RoundToInt(totalMoney * 0.2f);

            // The animation shows 480 for a total of 400, but gold grows only by the 80 bonus.
            missionInfoScreen.AddMoneyEffect(totalMoney + addtionalMoney);
            gold.Add(addtionalMoney);
            gameObject.SetActive(false);
        });
    }
}
