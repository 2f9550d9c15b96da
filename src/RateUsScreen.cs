/*
 * Shows the rate-us screen at Start unless the game is rated. Three or more victories show it and
 * reset the count to 0; otherwise it appears on even launch counts. It keeps no shown flag, so it
 * can appear on every start where these conditions hold.
 */
using UnityEngine;

public class RateUsScreen : MonoBehaviour
{
    private const int _showScreenEveryXVictories = 3;
    public GameObject _rateUsScreen;

    void Start()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        GameProgress progress = gameManager.GetComponent<GameProgress>();

        if (progress.IsGameRated())
        {
            return;
        }

        if(gameManager.Victories >= _showScreenEveryXVictories)
        {
            gameManager.Victories = 0;
            _rateUsScreen.SetActive(true);
            return;
        }

        int executionCount = PlayerPrefsHelper.GetExecutionCount();

        // Launch 6 shows the screen, launch 7 does not.
        if (executionCount % 2 == 0)
        {

            _rateUsScreen.SetActive(true);
        }
    }
}
