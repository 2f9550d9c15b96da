/*
 * When this starting scene begins, stops the screen from sleeping and loads the Menu scene at
 * once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMenu : MonoBehaviour
{
    private const string _sceneName = "Menu";

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SceneManager.LoadScene(_sceneName);
    }
}
