/*
 * When enabled, hides its own object if the GameProgress found in the scene reports that ads are
 * disabled.
 */
using UnityEngine;

public class AdsDisabler : MonoBehaviour
{
    private void OnEnable()
    {
        GameProgress progress = FindObjectOfType<GameProgress>();
        if (progress.AreAdsDisabled())
        {
            gameObject.SetActive(false);
        }
    }
}
