using UnityEngine;

/// <summary>
/// Crash condition when condition is crashed. This is activated by <see cref="CrashTrigger"/>.
/// </summary>
public class ConditionCrash : MissionCondition
{
	/// <summary>
	/// The aircraft.
	/// </summary>

	
	public Aircraft _aircraft;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		if (_aircraft == null)
		{
			Debug.LogError("No aircraft");
			enabled = false;
		}
	}

	/// <summary>
	/// Updates the condition with the crash state of the aircraft.
	/// </summary>
	private void Update()
	{
		IsConditionMet = _aircraft.IsCrashed;
	}
}
