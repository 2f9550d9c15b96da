/*
 * Shows the rate-us screen or the video popup when the scene starts. If the game is not rated,
 * three or more victories show rate-us and reset the victory count. Otherwise an even launch count
 * shows rate-us and an odd one shows the video popup. The static _poupShown flag keeps its value
 * across scene loads, so after a popup the launch-count rules stay silent. The victory rule can
 * still show rate-us again.
 */
using UnityEngine;

public class PopupActivator : MonoBehaviour
{
    private const int _showScreenEveryXVictories = 3;
    public GameObject _rateUsScreen;
    public GameObject _videoPopup;
    private static bool _poupShown = false;

    void Start()
    {
        ShowRateUsPopup();
        ShowVideoPopup();
    }

    private void ShowRateUsPopup()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        GameProgress progress = gameManager.GetComponent<GameProgress>();

        if (progress.IsGameRated())
        {
            return;
        }

        // Victories of 3 show rate-us and save 0, so the next showing needs three more.
        if (gameManager.Victories >= _showScreenEveryXVictories)
        {
            gameManager.Victories = 0;
            _rateUsScreen.SetActive(true);
            _poupShown = true;
            return;
        }

        int executionCount = PlayerPrefsHelper.GetExecutionCount();

        // Launch 4 shows rate-us here. Launch 5 falls through to the video popup.
        if (!_poupShown && executionCount % 2 == 0)
        {
            _rateUsScreen.SetActive(true);
            _poupShown = true;
        }
    }

    private void ShowVideoPopup()
    {
        int executionCount = PlayerPrefsHelper.GetExecutionCount();

        // Also runs when the game is rated, because the rating check only guards the rate-us
        // popup.
        if (!_poupShown && executionCount % 2 == 1)
        {
            _videoPopup.SetActive(true);
            _poupShown = true;
        }
    }
}
