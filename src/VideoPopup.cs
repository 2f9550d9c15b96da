/*
 * Shows the video popup the first time any VideoPopup starts in the app session. The static flag
 * then blocks every later showing, in any scene.
 */
using UnityEngine;

public class VideoPopup : MonoBehaviour
{
    public GameObject _videoPopup;
    private static bool _once = false;

    private void Start()
    {
        if (!_once)
        {
            _videoPopup.SetActive(true);
            _once = true;
        }
    }
}
