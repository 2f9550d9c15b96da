/*
 * Hides the banner ad through the AdmobAd singleton when the scene starts.
 */
using UnityEngine;

public class DisableBannerAd : MonoBehaviour
{
	private void Start()
	{
		AdmobAd.Instance().HideBannerAd();
	}
}
