using UnityEngine;

/// <summary>
/// A win condition mobile on a countdown timer.
/// Supports the timer being triggered manually.
/// </summary>
public class TimeCondition : MissionCondition
{
	public TimerStarter _startTrigger;
	public TimerLabel _label;

	public int _timeLimitInSeconds = 60;

	private float _timeLimit = Mathf.Infinity;
	private float _timeStart;
	private float _elapsedTime;

	public int RemainingTime
	{
		get
		{
			return (int)(_timeLimit - _elapsedTime);
		}
	}

	/// <summary>
	/// Manually starts the timer for this mission
	/// Used when an event other than mission start should begin the countdown
	/// </summary>
	public void StartTimer()
	{
		_timeStart = Time.time;
		_timeLimit = _timeLimitInSeconds;

		_label.Timer = this;
		_label.gameObject.SetActive(true);
	}

	private void OnEnable()	
	{
		_startTrigger.StartReached += StartTimer;
	}

	private void OnDisable()	
	{
		_startTrigger.StartReached -= StartTimer;
	}

	private void Update()
	{
		_elapsedTime = Time.time - _timeStart;

		if (_elapsedTime >= _timeLimit)
		{
			IsConditionMet = true;
		}
	}
}
