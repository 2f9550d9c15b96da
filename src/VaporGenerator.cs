/*
 * Fades a vapor trail material in with speed. Below trailStart the trail is invisible, above
 * trailFull it is fully opaque, and in between alpha rises linearly. The cached colour is changed
 * only in alpha and written back to trailMat every frame, so every renderer sharing that material
 * changes too.
 */
using UnityEngine;

public class VaporGenerator : MonoBehaviour
{
    public float trailStart = 150.0f;
    public float trailFull = 250.0f;
    public Material trailMat;
    private Color material;
    private Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        material = trailMat.color;
    }

    // Update is called once per frame
    void Update()
    {
        // The distance from the origin to the velocity vector is the speed in units per second.
        if (Vector3.Distance(Vector3.zero, rb.velocity) > trailFull)
        {
            material.a = 1.0f;
            trailMat.color = material;
        } else if (Vector3.Distance(Vector3.zero, rb.velocity) > trailStart)
        {
            // With the defaults 150 and 250, a speed of 200 gives (1/100) × 50 = 0.5 alpha.
            material.a = (1.0f / (trailFull - trailStart)) * (Vector3.Distance(Vector3.zero, rb.velocity) - trailStart);
            trailMat.color = material;
        } else
        {
            material.a = 0.0f;
            trailMat.color = material;
        }
    }
}
