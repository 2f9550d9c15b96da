// Stand-in for Unity Standard Assets' AutoCam camera rig: a behaviour CameraTouch disables while the player drags.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public class AutoCam : MonoBehaviour
	{
	}
}
