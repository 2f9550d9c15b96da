/*
 * Opens the configured url. When isRewarded, it also pays a one-time gold reward and records it in
 * GameProgress, so the button hides itself on later starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Facebook : MonoBehaviour
{
	public Text moneyText;

	public Gold gold;

	public bool isRewarded;

	public string url = "https://www.facebook.com/WelbeVel/";

	public int facebookGold = 2000;

	private void Start()
	{
		if (isRewarded)
		{
			gold = Object.FindObjectOfType<Gold>();
			if (Object.FindObjectOfType<GameManager>().GetProgress().GetSocialMediaLike())
			{
				base.gameObject.SetActive(false);
			}
			// Shows the reward amount, 2000 gold by default.
			moneyText.text = facebookGold.ToString();
		}
	}

	public void Like()
	{
		if (isRewarded)
		{
			gold.Add(facebookGold);
			base.gameObject.SetActive(false);
			Object.FindObjectOfType<GameManager>().GetProgress().SetSocialMediaLike();
			AnalyticEvents.ClickedOnFacebook();
		}
		// The link opens whether or not a reward was paid.
		Application.OpenURL(url);
	}
}
