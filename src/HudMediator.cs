/*
 * Connects the flight HUD to game state, analytics and ads. Start finds GameManager and
 * TutorialManager and throws if either is missing. It then shows the tutorial if needed, logs a
 * free-flight or mission start, and shows or hides the banner. It links the landing-gear toggle to
 * the brake button's visibility. One second later, Delayed looks up the GearAnimation, which then
 * locks the toggle while the gear animates. OnDisable removes these subscriptions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HudMediator : MonoBehaviour
{
    [SerializeField]
    private BrakesButton _brakeButton;

    [SerializeField]
    private LandingGearsToggle _landingGearsToggle;

    private GearAnimation _gearAnimation;
    private Toggle _toggle;

    private GameManager _gameManager;
    private TutorialManager _tutorialManager;
    
    public void TutorialStarted()
    {
        AnalyticEvents.Tutorial(MissionAction.Started);
    }

    /// <summary>
    /// Uses the managers found in Start, so it must not be called before Start has run.
    /// </summary>
    public void TutorialCompleted()
    {
        AnalyticEvents.Tutorial(MissionAction.Ended);
        _gameManager.TutorialCompleted = true;
        _tutorialManager.Hide();
    }

    private void OnDisable()
    {
        _landingGearsToggle.OnStateChanged -= OnLandingGearStateChanged;

        if (_gearAnimation != null)
        {
            _gearAnimation.OnAnimationDone -= OnLandingGearAnimationDone;
            _gearAnimation.OnAnimationStarted -= OnLandingGearAnimationStarted;
        }
    }
    
    private void Start()
    {
        _gameManager = FindObjectOfType<GameManager>();
        _tutorialManager = FindObjectOfType<TutorialManager>();

        if (_gameManager == null)
            throw new NullReferenceException("_gameManager");
            
        if (_tutorialManager == null)
            throw new NullReferenceException("_tutorialManager");
        
        if (!_gameManager.TutorialCompleted)
            _tutorialManager.Show();

        // Mission 0 stands for free flight; higher numbers are logged as missions only when their
        // info exists.
        if (_gameManager.CurrentMission == 0)
            AnalyticEvents.FreeFlight(MissionAction.Started);

        if (_gameManager.CurrentMission > 0 && _gameManager.CurrentMissionInfo != null)
        {
            string missionName = _gameManager.CurrentMissionInfo._title;
            AnalyticEvents.Mission(missionName, MissionAction.Started);
        }
        
        _toggle = _landingGearsToggle.GetComponent<Toggle>();
        _landingGearsToggle.OnStateChanged += OnLandingGearStateChanged;
        // The lookup is delayed by one second and called by name, so renaming Delayed stops it
        // from running.
        Invoke("Delayed", 1f);
        ShowBanner();
    }

    /// <summary>
    /// The banner is loaded when ads are enabled in PlayerPrefs and hidden when they are disabled.
    /// </summary>
    void  ShowBanner()
    {
        if (!PlayerPrefsHelper.AreAdsDisabled())
        {
            AdmobAd.Instance ().LoadBannerAd (AdmobAd.BannerAdType.SMART_BANNER, AdmobAd.AdLayout.BOTTOM);
        }

        if (PlayerPrefsHelper.AreAdsDisabled())
        {
            AdmobAd.Instance().HideBannerAd();
        }
    }

    private void Delayed()
    {
        if (_gearAnimation == null)
        {
            _gearAnimation = FindObjectOfType<GearAnimation>();
        }
        
        if (_gearAnimation != null)
        {
            _gearAnimation.OnAnimationDone += OnLandingGearAnimationDone;
            _gearAnimation.OnAnimationStarted += OnLandingGearAnimationStarted;
        }
    }

    /// <summary>
    /// _toggle is assigned in Start before Delayed subscribes these handlers, so it is set whenever
    /// they fire.
    /// </summary>
    private void OnLandingGearAnimationStarted()
    {
        _toggle.interactable = false;
    }

    private void OnLandingGearAnimationDone()
    {
        _toggle.interactable = true;
    }
    
    private void OnLandingGearStateChanged(bool state)
    {
        // The brake button is shown only while the landing-gear toggle reports true.
        _brakeButton.gameObject.SetActive(state); 
    }
}
