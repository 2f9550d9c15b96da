/*
 * Button hooks that forward play, restart and next-mission requests to the GameManager found in
 * the scene, which then loads the game or menu scene.
 */
using UnityEngine;

public class PlayMissionButton : MonoBehaviour
{
    public void PlayMission()
    {
        FindObjectOfType<GameManager>().PlayMission();
    }

    public void RestartMission()
    {
        FindObjectOfType<GameManager>().RestartMission();
    }

    public void NextMission()
    {
        FindObjectOfType<GameManager>().NextMission();
    }
}
