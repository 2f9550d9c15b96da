/*
 * Passes each slider value straight to the GAircraft's throttle input.
 */
using UnityEngine;
public class ThrottleSlider : MonoBehaviour
{

    public GAircraft aircraft;
    public void OnValueChanged(float value)
    {
        this.aircraft.inputThrottle_output = value;
    }
}
