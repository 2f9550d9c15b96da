/*
 * Mission detail screen. Each time it is enabled it makes its assigned MissionInfo the
 * GameManager's current mission. It then fills in the image, title, description, objectives,
 * prizes and empty-star overlays. AddMoneyEffect uses DOTween to count _totalPrize up from 0 to a
 * given amount over one second, playing the coin sound at intervals. The tween runs on unscaled
 * time, so it keeps counting while the game is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MissionInfoScreen : MonoBehaviour
{
    public MissionInfo _missionInfo;
    public Image _image;
    public Text _title;
    public Text _description;
    public Text _objective1;
    public Text _objective2;
    public Text _objective3;
    public Text _objective1Prize;
    public Text _objective2Prize;
    public Text _objective3Prize;
    public Text _totalPrize;
    public GameObject _star1Empty;
    public GameObject _star2Empty;
    public GameObject _star3Empty;

    void Start() {
        Gold gold = FindObjectOfType<Gold>();
    }

    private void OnEnable()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        // Opening the screen selects this mission, so a following PlayMission starts it.
        gameManager.CurrentMission = _missionInfo._id;
        gameManager.CurrentMissionInfo = _missionInfo;
        _image.sprite = _missionInfo._image;
        _title.text = _missionInfo._title;
        _objective1.text = _missionInfo._objective1;
        _objective2.text = _missionInfo._objective2;
        _objective3.text = _missionInfo._objective3;
        _objective1Prize.text = _missionInfo._objective1Prize.ToString();
        _objective2Prize.text = _missionInfo._objective2Prize.ToString();
        _objective3Prize.text = _missionInfo._objective3Prize.ToString();
        _description.text = _missionInfo._description;
        GameProgress progress = FindObjectOfType<GameManager>().GetProgress();
        // Star indexes 0 to 2 match objectives 1 to 3. An empty star shows only while that star is
        // locked.
        _star1Empty.SetActive(!progress.IsStarUnlocked(_missionInfo._id, 0));
        _star2Empty.SetActive(!progress.IsStarUnlocked(_missionInfo._id, 1));
        _star3Empty.SetActive(!progress.IsStarUnlocked(_missionInfo._id, 2));
    }

    private Tweener tweener;
    private float total;

    public void AddMoneyEffect(int amount)
    {
        // Killing a running tween first stops two animations writing total and the label at the
        // same time.
        if(tweener != null)
        {
            tweener.Kill();
        }

        // Tweens a float from 0 to amount over one second and stores each step in total. The label
        // ends on exactly amount.
        tweener = DOTween.To(x => 
        { 
            total = x;
        }, 0, amount, 1).SetUpdate(true).OnUpdate(() =>
        {
            // The label may be destroyed while the tween runs, so it is checked each update.
            if(_totalPrize != null)
            {
                // Mathf.Round sends .5 to the even number, so 2.5 shows 2.
                _totalPrize.text = Mathf.Round(total).ToString();
            }

			// Unscaled delta time keeps the sound timer running at time scale 0, matching
			// SetUpdate(true).
			soundDelay += Time.unscaledDeltaTime;

			// The timer resets after each sound, so at most about one coin sound plays per 0.1
			// seconds of real time.
			if (soundDelay > 0.1f)
			{
                if(audioSource != null)
                {
                    audioSource.PlayOneShot(cointSound);
                }
				soundDelay = 0;
			}
        });        
    }

    /// <summary>
    /// Holds unscaled seconds since the last coin sound and carries over between calls.
    /// </summary>
    private float soundDelay = 0;
    public AudioSource audioSource;
    public AudioClip cointSound;
}
