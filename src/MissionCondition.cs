using System;
using UnityEngine;

/// <summary>
/// The mission condition interface used in <see cref="Mission"/> in the inspector and adding
/// functionality to the mission.
/// </summary>
public abstract class MissionCondition : MonoBehaviour
{
	/// <summary>
	/// Types of condition.
	/// </summary>
	public enum ConditionType
	{
		SECONDARY,
		WIN,
		LOSE
	}

	/// <summary>
	/// The type of the condition.
	/// </summary>
	public ConditionType Type;
	
	/// <summary>
	/// Raised when condition is met.
	/// </summary>
	public event Action<bool> ConditionStatusChanged;

	/// <summary>
	/// Gets a value indicating whether this instance is condition met.
	/// </summary>
	/// <value><c>true</c> if this instance is condition met; otherwise, <c>false</c>.</value>
	public bool IsConditionMet
	{
		get
		{
			return _isConditionMet;
		}
		protected set
		{
			// Don't dispatch an event if the status isn't changing.
			if (_isConditionMet == value) return;

			_isConditionMet = value;
			ConditionStatusChanged(_isConditionMet);
		}
	}
	/// <summary>
	/// Backing field for the event that can be invoked.
	/// </summary>
	private bool _isConditionMet;
}
