/*
 * Shows an interstitial through AdsHandler, which chooses AdMob or Unity Ads, and guards it with a
 * timeout. Show starts the timer, asks AdsHandler for the ad type and routes that network's close
 * and failure callbacks to OnClose and OnError. Whichever comes first of close, failure or timeout
 * stops the timer and raises OnCloseCallBack, or OnFailCallBack instead after a failure. A timeout
 * on AdMob disables the ad, and the next Show re-enables it before loading.
 */
using UnityEngine;


public class ShowMediatedAdOnLoad : MonoBehaviour , IShowAd {


    bool refFound = false;
    AdType adType;


    bool error = false;

    bool firstRun = true;

    bool timeoutRunning = false;
    float timeoutTimer = 0f;
    float timeoutLength;
    public float timeoutLengthAndriod;
    public float timeoutLengthIos;

    float GetTimeOutLength()
    {
        return timeoutLengthAndriod;

    }

    void Update()
    {
        if (!timeoutRunning)
            return; 
        
        // Unscaled time keeps the timeout counting even when Time.timeScale is slowed or zero.
        timeoutTimer += Time.unscaledDeltaTime;

        // With a length of 5, the timer passes 5 after about five real seconds and Timeout fires
        // once, since it stops the timer itself.
        if (timeoutTimer > GetTimeOutLength())
        {
            Timeout();
            timeoutRunning = false;
            timeoutTimer = 0f;
        }
        
    }
			

    #region IShowAd implementation


    bool isPreLoad = false;

    public void Show()
    {
        timeoutRunning = true;
        timeoutTimer = 0f;
        error = false;
        // adType still holds the type from the previous Show here, so an AdMob ad disabled by an
        // earlier timeout is enabled again before the next load.
        if (adType == AdType.AdMob)
        {
            AdmobAd.Instance().EnableAd();
        }
        adType = AdsHandler.Instance.LoadAd();

        Debug.Log("Adding Ad callbacks");

        switch (adType)
        {
            case AdType.AdMob:
                AdmobAdAgent.OnDismissScreenInterstitial += OnClose;
                AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnError; 
                AdmobAdAgent.OnReceiveAdInterstitial += OnReceive;
                break;
            case AdType.UnityAds:
                // Unity Ads callbacks are assigned rather than added, so they replace any handlers
                // AdsHandler held, and OnClose leaves them in place.
                AdsHandler.Instance.onContinue = OnClose;
                AdsHandler.Instance.handleFailed = OnFail;
                break;
            default:
                break;
        }
    }

    void OnFail()
    {
        OnError();
    }

    void OnError(string err = "")
    {
        // error stays set until the next Show, so the OnClose call below skips OnCloseCallBack.
        error = true;
        OnFailCallBack();
        OnClose();
    }
    void OnClose()
    {
        Debug.Log("OnClose Initiated"); 

        timeoutRunning = false;
        timeoutTimer = 0f; 

        switch (adType)
        {
            case AdType.AdMob:
                AdmobAdAgent.OnDismissScreenInterstitial -= OnClose;
                AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnError; 
                AdmobAdAgent.OnReceiveAdInterstitial -= OnReceive;
                break;
            case AdType.UnityAds:

                break;
            default:
                break;
        }
        if (!error)
        {
            Debug.Log("OnCloseCallBack Initiating");
            OnCloseCallBack();
        }
    }

    public void Timeout()
    {
        timeoutRunning = false;
        timeoutTimer = 0f;

        Debug.Log("Ad time out");


        switch (adType)
        {
            case AdType.AdMob:
                AdmobAd.Instance().DisableAd();
                break;
            case AdType.UnityAds:

                break;
            default:
                break;
        }
        // Timeout goes through OnClose without setting error, so a timed-out ad reports as closed,
        // not failed.
        OnClose();
    }

    public event System.Action OnFailCallBack;

    public event System.Action OnCloseCallBack;
    #endregion

    #region IShowAd implementation

    ///<summary>
    /// Preload the ad to be ready to be shown
    /// </summary>
    public void Preload()
    {
        
    }

    private void OnReceive()
    {
        
    }

    public void ClearFailCallBack()
    {
        // Removes every subscriber, not only the caller's own handler.
        OnFailCallBack = null;
    }

    public void ClearCloseCallBack()
    {
        OnCloseCallBack = null;
    }

	public void InvokeClose ()
	{
		// Raises the close event directly, without stopping the timer or removing AdMob
		// subscriptions.
		OnCloseCallBack ();
	}
	#endregion


}
