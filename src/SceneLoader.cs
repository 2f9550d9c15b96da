/*
 * Loads the scene named in the Inspector directly, without the LoadingScreen that GameManager
 * uses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public string SceneName = string.Empty;
    public void LoadScene()
    {
        SceneManager.LoadScene(SceneName);
    }
}
