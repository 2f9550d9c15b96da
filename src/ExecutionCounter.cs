/*
 * Counts app launches in PlayerPrefs by adding one at each Start. PopupActivator and RateUsScreen
 * pick their popup from whether this count is odd or even.
 */
using UnityEngine;

public class ExecutionCounter : MonoBehaviour
{
    void Start()
    {
        int executionCount = PlayerPrefsHelper.GetExecutionCount();

        // At int.MaxValue the count restarts from 1, so the stored value becomes 2 instead of
        // overflowing.
        if (executionCount >= int.MaxValue)
        {
            executionCount = 1;
        }

        executionCount += 1;
        PlayerPrefsHelper.SetExecutionCount(executionCount);
    }
}
