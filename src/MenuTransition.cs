/*
 * Switches screens by hiding From and showing To. Either one may be left null to only hide or only
 * show.
 */
using UnityEngine;

public class MenuTransition : MonoBehaviour
{
    public GameObject From;
    public GameObject To;

    public void Go()
    {
        if (From != null)
        {
            From.SetActive(false);
        }
        if (To != null)
        {
            To.SetActive(true);
        }
    }
}
