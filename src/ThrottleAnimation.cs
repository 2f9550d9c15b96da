/*
 * Sweeps a throttle slider and a speed label back and forth through BaseAnimation. Enabling starts
 * a forward run of _animationTime seconds, and each restart reverses direction. UpdateValues maps
 * the value to the slider and to a 0–100 knot readout. Disabling stops the run and resets it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class ThrottleAnimation : BaseAnimation
{
    
    [SerializeField]
    [Header("The Animation time")]
    [Space]
    private float _animationTime = 3f;

    [Space]
    [SerializeField]
    private Slider _slider;
    [SerializeField]
    private Text _speedLabel;

    private bool _forward;
    private float _speed = 0;

    
    private void OnEnable()
    {
        StartAnimation(_animationTime);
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
        float value = _forward ? Progress : (1.0f - Progress);
        
        if (_slider != null)
        {
            _slider.value = value;
        }
        
        if (_speedLabel != null)
        {
            _speed = (value / 1f) * 100;
            // The custom format pads the number to three digits and rounds it, e.g. value 0.456
            // gives 45.6, shown as "046 knots".
            _speedLabel.text = _speed.ToString("000 knots");
        }
    }
}
