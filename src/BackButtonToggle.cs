/*
 * Adds a second event that fires on every other back press, alongside the base event that fires on
 * every press.
 */
using UnityEngine.Events;

public class BackButtonToggle : BackButtonHandler
{
    public UnityEvent DoThisWhenToggled;

    /// <summary>
    /// Starts true, so the first press flips it to false; DoThisWhenToggled then fires on the 2nd,
    /// 4th and later even-numbered presses.
    /// </summary>
    private bool _isToggled = true;
    
    protected override void BackButtonPressed()
    {
        base.BackButtonPressed();
        _isToggled = !_isToggled;
        
        if (_isToggled)
            DoThisWhenToggled.Invoke();
    }
}
