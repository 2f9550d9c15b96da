/*
 * Uses the Rigidbody's drag as a brake: while braking is allowed, each physics step copies the
 * brake input straight into drag. The same step casts a ray straight down and allows braking only
 * when ground lies within _distanceThreshold. If the object has no Rigidbody, the component does
 * nothing.
 */
using UnityEngine;

public class BrakeController : MonoBehaviour
{
    [SerializeField]
    private bool _debugging;
    
    [SerializeField]
    private float _distanceThreshold = 8.0f;
    [SerializeField]
    private bool _isAllowedToBrake;
	
    private float _brakeInput;
    private Rigidbody _rigidBody;
	
    /// <summary>
    /// True only when the input is exactly 1; any partial value such as 0.5 still sets drag but
    /// does not count as braking.
    /// </summary>
    public bool IsBraking
    {
        get { return _brakeInput == 1.0f; }
    }
    
    public bool IsAllowedToBrake
    {
        get { return _isAllowedToBrake; }
    }
    
    public void SetBrakeInput(float input)
    {
        _brakeInput = input;
    }

    public void SetAllowedToBrake(bool allowed)
    {
        _isAllowedToBrake = allowed;
    }

    private void Awake()
    {
        _rigidBody = GetComponent<Rigidbody>();
    }
    
    private void FixedUpdate()
    {
        if (_rigidBody == null)
            return;
		
        // The brake is applied before the ground check, so a change in ground distance takes
        // effect on the next physics step.
        HandleBrake();
        CheckGround();
    }
	
    private void HandleBrake()
    {
        if (!_isAllowedToBrake)
            return;
		
        _rigidBody.drag = _brakeInput;
    }

    private void CheckGround()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -Vector3.up, out hit))
        {
            // With the default threshold of 8, a hit 7.9 units below allows braking and 8 does
            // not. If the ray hits nothing, the previous permission stays as it is.
            _isAllowedToBrake = hit.distance < _distanceThreshold;

            if (_debugging)
                Debug.DrawLine(transform.position, hit.point, Color.cyan);
        }
    }
}
