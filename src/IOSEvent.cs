using UnityEngine;
using UnityEngine.Events;

public class IOSEvent : MonoBehaviour
{
    public UnityEvent OnIOS;

    private void Awake()
    {
#if UNITY_IPHONE || UNITY_STANDALONE_OSX
        OnIOS?.Invoke();
#endif
    }
}
