/*
 * Runs the rate-me panel. At Start it numbers the stars under StarRoot in child order and links
 * each back to this handler, then shows the rate, never and later buttons as RatemeHandler's flags
 * say. Hover fills stars from the first up to the hovered one; a click on any star closes the
 * panel and opens the store page, while the never button closes it and stores the disabled flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelbeVel.Rateme
{
    public class StarHandler : MonoBehaviour
    {
        public GameObject StarRoot;
        public DestroyRateme DestroyHandler;
        public Sprite SelectedSprite, UnselectedSprite;
        public GameObject RateButton,NeverButton,LaterButton;

        void Start()
        {
			for (int i = 0; i < StarRoot.transform.childCount; i++)
			{
				var starButton = StarRoot.transform.GetChild (i).GetComponent<StarButton>();
				starButton.ID = i;
				starButton.Handler = this;
			}
			if (Singleton<RatemeHandler>.instance != null)
			{
				RateButton.SetActive (Singleton<RatemeHandler>.instance.ShowRateButton);
                NeverButton.SetActive(Singleton<RatemeHandler>.instance.ShowNeverButton);
			    LaterButton.SetActive(Singleton<RatemeHandler>.instance.ShowMaybeButton);
			}
        }

		public void StarClicked()
		{
			DestroyHandler.Destroy ();
			if (Singleton<RatemeHandler>.instance != null)
			{
				Singleton<RatemeHandler>.instance.ShowGamePage ();
			}

		}

        public void NeverClicked()
        {
            DestroyHandler.Destroy ();
            if (Singleton<RatemeHandler>.instance != null)
            {
                Singleton<RatemeHandler>.instance.DisableRateme();
            }
        }

		public void HoverStar(int id)
		{
			// Hovering star 2 sets children 0, 1 and 2 to SelectedSprite; leaving it resets the
			// same range.
			for (int i = 0; i < id + 1; i++)
			{
				StarRoot.transform.GetChild (i).GetComponent<Image> ().sprite = SelectedSprite;
			}
		}

		public void HoverExitStar(int id)
		{
			for (int i = 0; i < id + 1; i++)
			{
				StarRoot.transform.GetChild (i).GetComponent<Image> ().sprite = UnselectedSprite;
			}
		}
    }
}
