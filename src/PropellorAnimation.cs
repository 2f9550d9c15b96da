/*
 * Spins the propeller objects every frame at a rate set by the throttle read from a sibling
 * ThrottleReplicator, turning the right and left sets in opposite directions.
 */
using UnityEngine;

public class PropellorAnimation : MonoBehaviour
{

    public GameObject[] leftPropellors;
    public GameObject[] rightPropellors;
    private float throttle;
    private ThrottleReplicator throttleReplicator;

    // Use this for initialization
    void Start()
    {
        // The component is looked up once here and read in every Update.
        throttleReplicator = GetComponent<ThrottleReplicator>();
    }

    // Update is called once per frame
    void Update()
    {
        throttle = throttleReplicator.throttle;
        foreach (GameObject propellor in rightPropellors)
        {
            // Rate is throttle*2000+1000 degrees per second, so zero throttle still idles at 1000;
            // throttle 0.5 gives 2000. The deltaTime scaling keeps it frame-rate independent.
            propellor.transform.localEulerAngles = new Vector3(propellor.transform.localEulerAngles.x, propellor.transform.localEulerAngles.y, propellor.transform.localEulerAngles.z + throttle * Time.deltaTime * 2000 + 1000 * Time.deltaTime);
        }
        foreach (GameObject propellor in leftPropellors)
        {
            // Mirrors the right-side rate with subtraction, so left propellers counter-rotate.
            propellor.transform.localEulerAngles = new Vector3(propellor.transform.localEulerAngles.x, propellor.transform.localEulerAngles.y, propellor.transform.localEulerAngles.z - throttle * Time.deltaTime * 2000 - 1000 * Time.deltaTime);
        }
    }
}
