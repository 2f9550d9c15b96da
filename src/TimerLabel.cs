using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Timer label.
/// Display remaining time on a label on the screen.
/// To achieve that access a <see cref="TimeCondition"/> component from the current mission game object.
/// </summary>
public class TimerLabel : MonoBehaviour
{
	private const int secondsPerMinute = 60;
	private const string _minutesFormat = "00:";
	private const string _secondsFormat = "00";

	private TimeCondition _timer;
	private Text _label;

	public TimeCondition Timer
	{
		set
		{
			_timer = value;
		}
	}

	private void OnEnable()
	{
		//disable if no time condition is set
		if (_timer == null)
		{
			Debug.LogError("No TimeCondition");
			gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	private void Start()
	{
		_label = GetComponent<Text>();
	}

	// Update is called once per frame
	private void Update()
	{
		_label.text = Format(_timer.RemainingTime);
		if (_timer.RemainingTime < 10)
                _label.color = new Color32(211, 0, 0, 255);
    }

    /// <summary>
    /// Formats time to string.
    /// </summary>
    /// <returns>The result in mm:ss format.</returns>
    /// <param name="seconds">Amount of time in seconds.</param>
    private string Format(int seconds)
	{
		int minutes = seconds / secondsPerMinute;
		int secs = seconds % secondsPerMinute;

		return minutes.ToString(_minutesFormat) + secs.ToString(_secondsFormat); 
	}
}
