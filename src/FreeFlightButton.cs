/*
 * Starts the mission number set in the Inspector through the scene's GameManager when clicked.
 */
using UnityEngine;

public class FreeFlightButton : MonoBehaviour
{
    public int mission;

    public void OnClick()
    {
        FindObjectOfType<GameManager>().PlayFreeFlight(mission);
    }
}
