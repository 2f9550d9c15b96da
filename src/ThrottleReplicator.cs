using UnityEngine;

public class ThrottleReplicator : MonoBehaviour
{
    public float throttle;
    private GAircraft aircraft;
    // Start is called before the first frame update
    void Start()
    {
        aircraft = GetComponentInParent<GAircraft>();
    }

    // Update is called once per frame
    void Update()
    {
        if (throttle != aircraft.inputThrottle_output)
        {
            throttle += (aircraft.inputThrottle_output - throttle) * Time.deltaTime * 0.2f;
            Mathf.Clamp(throttle, 0.0f, 1.0f);
        }
    }
}
