/*
 * Removes the rate-me panel immediately and records now as its last display time.
 */
using UnityEngine;

namespace WelbeVel.Rateme
{
    public class DestroyRateme : MonoBehaviour
    {
        public GameObject Root;

        public void Destroy()
        {
            DestroyImmediate(Root);
            Singleton<RatemeHandler>.instance.SetNextDisplay();
        }
    }
}
