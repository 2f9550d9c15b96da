/*
 * Cycles a brake indicator image's opacity and the landing-gear toggle's interactivity through
 * BaseAnimation. Enabling starts a run of _animationTime seconds moving forward. Each restart
 * reverses direction, so with Loop set the value goes 0→1, then 1→0, and so on. Disabling stops
 * the run and resets it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class LGBAnimation : BaseAnimation
{
    [SerializeField]
    [Header("The Animation time")]
    [Space]
    private float _animationTime = 3f;

    [SerializeField]
    private Image _brakeOnImage;
    
    [SerializeField]
    private Toggle _landingGearsToggle;

    private bool _forward;
    private float _speed = 0;
    
    private void OnEnable()
    {
        StartAnimation(_animationTime);
        // Set after StartAnimation but still in time, because the coroutine yields before its
        // first UpdateValues call.
        _forward = true;
    }

    private void OnDisable()
    {
        StopAnimation();
        ResetAnimation();
    }

    protected override void onRestart()
    {
        base.onRestart();
        _forward = !_forward;
    }

    protected override void UpdateValues()
    {
        // Forward runs use Progress as it is; reverse runs use 1 − Progress. For example, Progress
        // 0.25 gives 0.75.
        float value = _forward ? Progress : (1.0f - Progress);
        
        if (_brakeOnImage != null)
        {
            Color color = _brakeOnImage.color;
            color.a = value;
            _brakeOnImage.color = color;
        }
        
        if (_landingGearsToggle != null)
        {
            // The toggle unlocks above 0.9 and locks below 0.1. Between those values it keeps its
            // last state, so it does not flicker near one threshold.
            if (value > .9f)
            {
                _landingGearsToggle.interactable = true; 
            }

            if (value < .1f)
            {
                _landingGearsToggle.interactable = false;
            }

        }
    }
    
}
