using UnityEngine;

public class rateMeHelper : MonoBehaviour
{
    public GameObject secondScreen;
    // Start is called before the first frame update
    void Start()
    {
        secondScreen.SetActive(false);
    }

    public void goToSecondScreen()
    {
        secondScreen.SetActive(true);
        gameObject.SetActive(false);
    }
}
