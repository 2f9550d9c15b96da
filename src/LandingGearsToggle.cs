using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Landing gears toggle. Turn the landing gears on/off and change the sprite on the interface to reflect the change.
/// Can also be set to blink automatically when the wheels are required to be lowered but haven't yet been.
/// Will only blink automatically while left to its own devices (not touched by the player).
/// </summary>
public class LandingGearsToggle : MonoBehaviour
{
	private const float _blinkStart = 2f;
	private const float _blinkDuration = 0.5f;

	[SerializeField]
	private Aircraft _aircraft;

	[SerializeField]
	private GameObject _highlight;
	
	public event Action<bool> OnStateChanged;

	private bool isDown = true;
	private Toggle _toggle;
	private IEnumerator _blinkCoroutine;
	private bool _blinking;

	private void Start()
	{
		_toggle = GetComponent<Toggle>();
	}

	public void ToggleLandingGears(bool toggle)
	{
		if (toggle)
		{
			_aircraft.LandingGears = 1f;

			_highlight.SetActive(true);
		}
		else
		{
			_aircraft.LandingGears = 0f;
			_highlight.SetActive(false);
		}

		StateChanged(toggle);
	}

	private void StateChanged(bool state)
	{
		if (OnStateChanged != null)
		{
			OnStateChanged(state);
		}
	}

	private void Update()
	{
		if (_toggle.isOn && _toggle.interactable && !_aircraft.IsGrounded)
		{
				if (!_blinking)
				{
					_blinking = true;
					
					_blinkCoroutine = Blink();
					StartCoroutine(_blinkCoroutine);
				}
		}
		else
		{
				if (_blinking)
				{
					_blinking = false;
					StopCoroutine(_blinkCoroutine);

					//show highlight if toggled
					_highlight.SetActive(_toggle.isOn);
				}
		}
	}

	private IEnumerator Blink()
	{
		yield return new WaitForSeconds(_blinkStart);

		while (true)
		{
			yield return new WaitForSeconds(_blinkDuration);

			_highlight.SetActive(!_highlight.activeSelf);
		}
	}
}
