/*
 * Grants gold for watching rewarded video ads and limits how often the button appears. A click
 * asks VideoAdHandler to show an ad. On completion it adds _reward to Gold, counts the claim and
 * plays a coin sound. After the second claim the button hides and stores the current time. Every
 * 600 s it shows itself again once a day has passed since then.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel;

public class RewardedVideoButton : MonoBehaviour
{
        [SerializeField]
        private int _reward;
        
        private VideoAdHandler _videoAdHandler;
        public Gold _gold;
        public AudioSource AudioSource;
        public AudioClip cointSound;

    /// <summary>
    /// Static, so every instance shares one claim count; RewardedVideoTimer resets it to 0 when the
    /// UTC hour changes.
    /// </summary>
    public static int CLAIMED = 0;

    public void OnClick()
    {
        _videoAdHandler.ShowAdvertisement(OnVideoCompleted);
    }

    public void Awake()
    {
        InvokeRepeating("ReEnableClaimed", 600f, 600f);
        // Runs once right away so the button starts in the right visible or hidden state, and then
        // every 10 minutes.
        ReEnableClaimed();
        _videoAdHandler = Singleton<VideoAdHandler>.instance;
        _gold = FindObjectOfType<Gold>();
    }
    
    
    private void OnVideoCompleted()
    {

        _gold.Add(_reward);
        CheckClaimed();
        if (AudioSource != null)
        {
            AudioSource.PlayOneShot(cointSound);
        }
        Debug.Log("Rewarded video completed and claimed");
    }

    private void CheckClaimed()
    {
        CLAIMED++;
        // When CLAIMED reaches 2, the button hides and the current time is saved as a Windows file
        // time.
        if (CLAIMED >= 2)
        {
            gameObject.SetActive(false);
            long timeNow = System.DateTime.Now.ToFileTime();
            PlayerPrefs.SetString("freeCoinsDate", timeNow.ToString());
        }
        
    }

    private void ReEnableClaimed()
    {
        long lastDate;
        // A missing or unparsable value leaves lastDate at 0, so the button is shown.
        long.TryParse(PlayerPrefs.GetString("freeCoinsDate",string.Empty), out lastDate);

        // File times and TimeSpan ticks both count 100-nanosecond units, so adding TicksPerDay
        // means the button reappears only after more than 24 hours.
        if (lastDate + System.TimeSpan.TicksPerDay < System.DateTime.Now.ToFileTime())
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);
    }
}
