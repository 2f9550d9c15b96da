/*
 * Shows one achievement's claim button and pays its reward. Awake finds the shared Gold, the child
 * Button and the sibling AchievementMenuItem. A click adds the item's money to Gold and stores 2
 * under "Achievement" plus the title text, which Awake later reads to restore the claimed look.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementCard : MonoBehaviour
{
    public AchievementMenuItem AchievementMenuItem;
    private Button _button;
    public Gold Gold;
    // Use this for initialization
    void Awake()
    {
        Gold = FindObjectOfType<Gold>();
        _button = GetComponentInChildren<Button>();
        AchievementMenuItem = GetComponent<AchievementMenuItem>();

        // The saved key is built from the title label's text, so changing a title loses its stored
        // claim.
        if (PlayerPrefs.GetInt("Achievement" + AchievementMenuItem._title.text) == 2)
        {
            _button.GetComponent<Image>().color = Color.gray;
            _button.GetComponentInChildren<Text>().text = "Claimed";
            _button.GetComponentInChildren<Text>().fontSize = 45;
            AchievementMenuItem._progress.value = 1.0f;
        }
    }

    /// <summary>
    /// Awake runs before OnEnable, so _button is already set when the listener is attached.
    /// </summary>
    private void OnEnable()
    {
        _button.onClick.AddListener(OnClick);
    }

    private void OnDisable()
    {
        _button.onClick.RemoveListener(OnClick);
    }

    private void OnClick()
    {
        Debug.Log("werkt==============================================");
        Gold.Add(AchievementMenuItem._info._money);
        _button.interactable = false;
        _button.GetComponentInChildren<Text>().text = "Claimed";
        _button.GetComponentInChildren<Text>().fontSize = 45;
        PlayerPrefs.SetInt("Achievement" + AchievementMenuItem._title.text, 2);
        Debug.Log("Title: " + AchievementMenuItem._title.text);
    }
}
