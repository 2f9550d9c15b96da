using UnityEngine;
using System.Collections;

/// <summary>
/// This is a specialized script for the DropCargo mission which sets up
/// the parts of the mission that are not handled by either another script
/// or in the Editor.
///
/// This script enables the visual model of the cargo that the player
/// has to drop and deliver. This is only on for the Dropcargo mission.
/// </summary>

public class DropCargoMissionSetup : MonoBehaviour {
	public GameObject _cargo;

	private IEnumerator Start()
	{	
		// A wait to setup of the aircraft is done first
		yield return new WaitForSeconds(1);
		if(_cargo!=null)
			_cargo.SetActive (true);
		
	}
}
