/*
 * On click, plays a video ad through VideoAdHandler and, in the ad's callback, starts the current
 * mission as a fresh play instead of a restart.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RestartVideoAdButton : MonoBehaviour, IPointerClickHandler
{
    private GameManager gameManager;

    private void OnEnable()
    {
        // The GameManager is looked up on each enable and is used later by the ad callback.
        gameManager = FindObjectOfType<GameManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        VideoAdHandler.instance.ShowAdvertisement(() =>
        {
            // PlayMission clears DidRestart too, so the mission loads as a normal play either way.
            gameManager.DidRestart = false;
            gameManager.PlayMission();
        });
    }
}
