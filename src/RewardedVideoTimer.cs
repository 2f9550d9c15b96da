/*
 * Survives scene loads and, about every _checkTimeAfterSeconds (60 by default), compares the
 * current UTC hour with the hour stored in PlayerPrefs. When the two differ, it resets
 * RewardedVideoButton's shared claim count to 0. It then stores the current hour either way.
 */
using UnityEngine;

public class RewardedVideoTimer : MonoBehaviour
{
    private const string TIME_KEY = "CHECK_TIME_HOUR_KEY";

    [SerializeField] 
    private float _checkTimeAfterSeconds = 60;

    private float counter = 0;
    private int _lastCurrentHour;
    
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        _lastCurrentHour = GetLastHour();
    }

    private void Update()
    {
        counter += Time.deltaTime;

        if (counter > _checkTimeAfterSeconds)
        {
            counter = 0;
            CheckTime();
        }
    }

    private void CheckTime()
    {
        _lastCurrentHour = GetLastHour();
        var currentTimeHour = System.DateTime.UtcNow.Hour;

        // E.g. stored 13 and now 14 resets the count. On a first run the stored value defaults to
        // 0, so any hour other than midnight resets it.
        if (currentTimeHour != _lastCurrentHour)
        {
            ReEnableClaimed();
        }
        
        SetCurrentHour(currentTimeHour);
    }

    private void ReEnableClaimed()
    {
        RewardedVideoButton.CLAIMED = 0;
    }

    private int GetLastHour()
    {
        return PlayerPrefs.GetInt(TIME_KEY, 0);
    }

    private void SetCurrentHour(int hour)
    {
        PlayerPrefs.SetInt(TIME_KEY, hour);
    }
}
