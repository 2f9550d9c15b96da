/*
 * Opens this app's store page, then saves that the game was rated and logs an analytics event.
 */
using UnityEngine;

public class RateUsButton : MonoBehaviour
{
    private const string _url = "market://details?id=";

    public void RateGame()
    {
        // Builds the link by appending the app's bundle identifier to the store prefix.
        Application.OpenURL(_url + Application.bundleIdentifier);
        FindObjectOfType<GameProgress>().SaveGameRating();
        AnalyticEvents.ClickedOnRateGame();

    }
}
