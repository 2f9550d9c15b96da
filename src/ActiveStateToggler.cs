/*
 * Flips the target's own active flag (activeSelf) each time ToggleActiveState is called, even
 * while a parent keeps it hidden.
 */
using UnityEngine;

public class ActiveStateToggler : MonoBehaviour
{
    public GameObject _target;

    public void ToggleActiveState()
    {
        _target.SetActive(!_target.activeSelf);
    }
}
