/*
 * Holds one achievement's display data: an image, a title, a description, a gold reward and a
 * progress value.
 */
using UnityEngine;

public class AchievementInfo : MonoBehaviour
{
    public Sprite _image;
    public string _title;
    public string _description;
    public int _money;
    public float _progress;
}
