using System;
using UnityEngine;
using WelbeVel;

/// <summary>
/// Plays rewarded videos through the ad mediation and rewards only a video watched to the end.
/// </summary>
public class VideoAdHandler : Singleton<VideoAdHandler>
{
	public void ShowAdvertisement(Action onWatched)
	{
		AdsHandler.Instance.ShowRewardedVideo(watched =>
		{
			if (!watched)
			{
				Debug.Log("Rewarded video not watched to the end");
				return;
			}

			if (onWatched != null)
			{
				onWatched();
			}
		});
	}
}
