using System;
using UnityEngine;

/// <summary>
/// </summary>
public class DropCargoCondition : MissionCondition
{
	/// <summary>
	/// The cargo load triggers - all in the scene. One will be selected based on the corresponding cargo amount specified in the inspector
	/// </summary>
	public CargoTrigger[] _triggers;

	private int _hits;
	public int _targetAmount = 1;

	//odd hack, we need an ID for each cargo
	private static int ConditionCount = 0;
	private int _conditionID;
	private Mission Parent;


	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		Parent = GetComponent<Mission>();
		_conditionID = ConditionCount++;

		int index = 0;
		foreach (CargoTrigger trigger in _triggers)
		{
			index++;

			if (Parent != null && this.Type == ConditionType.WIN)
				Parent.AddLandMark("DropOff" + _conditionID + "_"+ index, trigger.transform.position, MissionType.Drop);
		}
	}

	private void OnEnable()
	{
		foreach (CargoTrigger trigger in _triggers)
		{
			trigger.CargoReceived += OnCargoReceived;
		}
	}

	/// <summary>
	/// Releases subscription
	/// </summary>
	private void OnDisable()
	{
		foreach (CargoTrigger trigger in _triggers)
		{
			trigger.CargoReceived -= OnCargoReceived;
		}
	}

	/// <summary>
	/// Raises the cargo received event.
	/// </summary>
	/// <param name="trigger">The trigger that received the cargo.</param>
	private void OnCargoReceived(CargoTrigger trigger)
	{
		_hits += 1;

		if (_hits >= _targetAmount)
		{
			IsConditionMet = true;
		}
			

		UpdateIndicator();

        GameObject.Find("AchievementManager").GetComponent<Achievements>().OnHitTarget();

		if (Parent != null && this.Type == ConditionType.WIN)
			Parent.AddLandMark("DropOff"  + _conditionID + "_"+ trigger.ID, trigger.transform.position, MissionType.Drop);
	}

	/// <summary>
	/// Updates the cargo amount on the indicator in the top right of the screen based on the delivered amount
	/// </summary>
	private void UpdateIndicator()
	{
		WaterIndicator indi = GetComponent<WaterIndicator>();
		if (indi != null)
			indi.SpendCharge();
	}
}
