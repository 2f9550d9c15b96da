/*
 * Shows one achievement in the menu by copying its AchievementInfo fields into the UI controls
 * each time the item is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementMenuItem : MonoBehaviour
{
    public AchievementInfo _info;
    public Image _image;
    public Text _title;
    public Text _description;
    public Slider _progress;
    public Text _money;
    public Button _claimButton;

    private void OnEnable()
    {
        _image.sprite = _info._image;
        _title.text = _info._title;
        _description.text = _info._description;
        _progress.value = _info._progress;
        // The reward text goes through Gold.Format, so 12500 shows as "12,500".
        _money.text = Gold.Format(_info._money);
    }
}
