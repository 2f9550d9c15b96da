/*
 * Fills one mission button from its MissionInfo: the image, the title, the sum of the three
 * objective prizes, and an "off" star overlay for each star that GameProgress reports as still
 * locked. UpdateButton runs on enable. MissionButtonsArea also calls it after assigning a
 * different mission. ShowMissionInfoScreen opens the shared detail screen for this mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour
{
    public MissionInfo _missionInfo;
    public Image _image;
    public Text _title;
    public Text _money;
    public GameObject _star1off;
    public GameObject _star2off;
    public GameObject _star3off;
    public MissionInfoScreen _missionInfoScreen;

    private void OnEnable()
    {
        UpdateButton();
    }

    public void UpdateButton()
    {
        _image.sprite = _missionInfo._image;
        _title.text = _missionInfo._title;
        // The prize total is printed without Gold.Format, so prizes of 1000, 200 and 300 show
        // "1500".
        _money.text = (_missionInfo._objective1Prize + _missionInfo._objective2Prize + _missionInfo._objective3Prize).ToString();
        GameProgress progress = FindObjectOfType<GameManager>().GetProgress();
        // Star indexes 0 to 2 match objectives 1 to 3. An unlocked star hides its off overlay.
        bool one = progress.IsStarUnlocked(_missionInfo._id, 0);
        bool two = progress.IsStarUnlocked(_missionInfo._id, 1);
        bool three = progress.IsStarUnlocked(_missionInfo._id, 2);
        _star1off.SetActive(!one);
        _star2off.SetActive(!two);
        _star3off.SetActive(!three);
    }

    public void ShowMissionInfoScreen()
    {
        // The mission is assigned before activation because MissionInfoScreen reads it in
        // OnEnable.
        _missionInfoScreen._missionInfo = _missionInfo;
        _missionInfoScreen.gameObject.SetActive(true);
    }
}
