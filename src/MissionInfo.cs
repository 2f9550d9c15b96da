/*
 * Data for one mission: an id, display text, an image, three objective descriptions and the gold
 * prize for each. The string fields start empty instead of null.
 */
using UnityEngine;

public class MissionInfo : MonoBehaviour
{
    /// <summary>
    /// GetMissionInfoIndex matches on this id, and the GameProgress star checks take it as the
    /// mission key.
    /// </summary>
    public int _id;
    public string _title = string.Empty;
    public Sprite _image;
    public string _objective1 = string.Empty;
    public string _objective2 = string.Empty;
    public string _objective3 = string.Empty;
    public int _objective1Prize;
    public int _objective2Prize;
    public int _objective3Prize;
    public string _description = string.Empty;
}
