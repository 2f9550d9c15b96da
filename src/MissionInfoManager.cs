/*
 * Holds the ordered list of missions and finds a mission's list position from its _id.
 */
using UnityEngine;

public class MissionInfoManager : MonoBehaviour
{
    public MissionInfo[] _missionInfos;

    public int GetMissionInfoIndex(int id)
    {
        for (int i = 0; i < _missionInfos.Length; i++)
        {
            if (_missionInfos[i]._id == id)
            {
                return i;
            }
        }

        // An id that is not found logs an error and returns 0, the first entry, instead of
        // failing.
        Debug.LogError("MissionInfo not found.");
        return 0;
    }
}
