/*
 * Button hook that returns to the menu scene through the GameManager found in the scene.
 */
using UnityEngine;

public class GoToHangarButton : MonoBehaviour
{
    public void GoToHangar()
    {
        FindObjectOfType<GameManager>().GoToHangar();
    }
}
