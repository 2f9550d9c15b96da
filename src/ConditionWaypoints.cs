using UnityEngine;
using System.Collections.Generic;

public class ConditionWaypoints : MissionCondition
{
	/// <summary>
	/// The collection of waypoints to navigate.
	/// </summary>
	public List<MissionWaypoint> Waypoints;
	/// <summary>
	/// The current waypoint.
	/// </summary>
	private int _currentWaypoint;
	//odd hack we need something to keep track off, we just keep a condition ID for all landmarks
	private static int ConditionCount = 0;
	private int _conditionID;
	private Mission Parent;

	public event System.Action<LandmarkMessageEvent> OnNext;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		_conditionID = ConditionCount++;

		// Because previously there was a placeholder mission, we need to define a parent of a waypoint.
		// Warning: Hacky!
        Parent = transform.GetComponent<Mission>();

		if (Waypoints.Count > 0)
		{
			Waypoints[_currentWaypoint].WaypointReached += OnWaypointReached;
			Waypoints[_currentWaypoint].gameObject.SetActive(true);

            if (Parent != null) Parent.AddLandMark("Waypoint_" + (_conditionID) + "_" + _currentWaypoint, Waypoints[_currentWaypoint].transform.position, MissionType.CheckPoint);
		}
		else
		{
			Debug.LogError("Waypoint list empty.");
		}
	}

	/// <summary>
	/// Raises the event when the aircraft entered the waypoint.
	/// </summary>
	private void OnWaypointReached()
	{
		// Clean up the old waypoint.
		Waypoints[_currentWaypoint].WaypointReached -= OnWaypointReached;
		Waypoints[_currentWaypoint].gameObject.SetActive(false);

        if (Parent != null) Parent.RemoveLandMark("Waypoint_" + (_conditionID) + "_" + _currentWaypoint);


		_currentWaypoint++;

		//Activate the next waypoint or declare mission over.
		if (_currentWaypoint >= Waypoints.Count)
		{
			IsConditionMet = true;
		}
		else
		{
			Waypoints[_currentWaypoint].WaypointReached += OnWaypointReached;
			Waypoints[_currentWaypoint].gameObject.SetActive(true);

            if (Parent != null) Parent.AddLandMark("Waypoint_" + (_conditionID) + "_" + _currentWaypoint, Waypoints[_currentWaypoint].transform.position, MissionType.CheckPoint);
		}
	}
}
