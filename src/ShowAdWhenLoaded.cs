/*
 * Wraps AdMob interstitials behind IShowAd. Awake hands this object to AdmobAdAgent, and Start
 * initializes AdmobAd once and begins a load. Show subscribes to the dismiss and failure events
 * and then either requests a load or shows an ad that Preload already received. The first dismiss
 * or failure unsubscribes all four handlers and raises OnCloseCallBack, or OnFailCallBack when the
 * ad failed.
 */
using UnityEngine;


public class ShowAdWhenLoaded : MonoBehaviour , IShowAd {


    bool refFound = false;

    void Awake()
    {
        AdmobAdAgent.RetainGameObject(ref refFound, gameObject, null);
        AdmobAd.Instance();

    }
    bool error = false;

    bool firstRun = true;

    void Start()
    {
        if (firstRun)
        {
            AdmobAd.Instance().Init("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
            AdmobAd.Instance().LoadInterstitialAd(true);
            firstRun = false;
        }
    }
    #region IShowAd implementation
    bool isPreLoad = false;

    public void Show()
    {
        error = false;
        AdmobAdAgent.OnDismissScreen += OnClose;
        AdmobAdAgent.OnDismissScreenInterstitial += OnClose; 
        AdmobAdAgent.OnFailedToReceiveAd += OnError;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnError;

        // isPreLoad is set only by OnReceive after a Preload, so without one this requests a fresh
        // load instead of showing; clearing it afterwards makes each preload serve a single Show.
        if (!isPreLoad)
        {
            AdmobAd.Instance().LoadInterstitialAd();
        }
        else
        {
            AdmobAd.Instance().ShowInterstitialAd(); 
        }

        isPreLoad = false;
    }

    void OnError(string err = "")
    {
        // error is set before OnClose runs, so a failure raises OnFailCallBack and never
        // OnCloseCallBack.
        error = true;
        OnFailCallBack();
        OnClose();
    }

    void OnClose()
    {
        // Every handler Show added is removed here, so each Show reacts to one outcome and the
        // next Show subscribes again without duplicates.
        AdmobAdAgent.OnDismissScreen -= OnClose;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnClose;

        AdmobAdAgent.OnFailedToReceiveAd -= OnError;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnError;

        if (!error)
        {
            OnCloseCallBack();
        }
    }

    public event System.Action OnFailCallBack;

    public event System.Action OnCloseCallBack;

    bool HasInternetConnection()
    {

        System.Net.WebClient webClient = null;
        System.IO.Stream stream = null;
        try
        {
            webClient = new System.Net.WebClient();
            stream = webClient.OpenRead("http://www.google.com");
            Debug.Log("Internet Available");
            return true;
        }
        catch (System.Net.WebException Exc)
        {
            Debug.Log(Exc);
            return false;
        }
        finally
        {
            if (webClient != null)
            {
                webClient.Dispose();
            }

            if (stream != null)
            {
                stream.Dispose();
            }
        }
    }
    #endregion

    #region IShowAd implementation

    ///<summary>
    /// Preload the ad to be ready to be shown
    /// </summary>
    public void Preload()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
        // OnReceive removes itself, so one Preload sets isPreLoad at most once.
        AdmobAdAgent.OnReceiveAdInterstitial += OnReceive;
    }

    private void OnReceive()
    {
        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceive;
        isPreLoad = true;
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

    public void InvokeClose()
    {

    }
	#endregion


}
