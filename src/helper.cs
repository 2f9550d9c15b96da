using UnityEngine;

public class helper : MonoBehaviour
{
    public static helper instance;
    public GameObject vgha;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);    
    }
}
