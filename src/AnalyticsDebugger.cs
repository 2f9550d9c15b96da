/*
 * Turns on AnalyticsManager debugging as soon as this component's object wakes.
 */
using UnityEngine;

public class AnalyticsDebugger : MonoBehaviour
{
        private void Awake()
        {
                AnalyticsManager.SetDebugging(true);
        }
}
