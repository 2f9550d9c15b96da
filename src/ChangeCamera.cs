/*
 * Each call swaps the CameraFollow between the exterior and interior target and pivot pairs; the
 * first call selects the interior pair.
 */
using UnityEngine;

public class ChangeCamera : MonoBehaviour
{
	public CameraFollow _camera;
	public Transform _externalTarget;
	public Transform _externalPivot;
	public Transform _interiorTarget;
	public Transform _interiorPivot;

	private bool _interiorActive;

	public void Switch(){

		if(_interiorActive){
			_camera.Target = _externalTarget;
			_camera.Pivot = _externalPivot;
		}
		else{
			_camera.Target = _interiorTarget;
			_camera.Pivot = _interiorPivot;
		}

		_interiorActive = !_interiorActive;
	}
}
