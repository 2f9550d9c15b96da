/*
 * Runs a UnityEvent whenever the Escape key is released, but only while IsEnabled is set. With
 * _automaticEnableDisable on, IsEnabled follows the component's enable and disable. Subclasses
 * change the response by overriding BackButtonPressed.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackButtonHandler : MonoBehaviour
{
    [SerializeField]
    private bool _automaticEnableDisable;
    public bool IsEnabled;
    public UnityEvent DoThisWhenBackButtonPressed;
    
    public void SetEnabledState(bool isEnabled)
    {
        IsEnabled = isEnabled;
    }
    
    protected virtual void BackButtonPressed()
    {
        DoThisWhenBackButtonPressed.Invoke();
    }

    private void OnEnable()
    {
        if (_automaticEnableDisable)
            SetEnabledState(true);
    }

    private void OnDisable()
    {
        if (_automaticEnableDisable)
            SetEnabledState(false);
    }

    private void Update()
    {
        // This gate can also be switched through SetEnabledState while the component stays
        // enabled.
        if (!IsEnabled) return;

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackButtonPressed();
        }
    }
}
