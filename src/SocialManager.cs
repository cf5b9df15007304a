using System;
using UnityEngine;

/// <summary>
/// Offers a life for a rewarded video: the offer becomes available once ShowAdmob's video has
/// loaded.
/// </summary>
public class SocialManager
{
	private static SocialManager instance;

	public static SocialManager Instance {
		get {
			if (instance == null)
				instance = new SocialManager();
			return instance;
		}
	}

	public void RequestUnityAds()
	{
		ShowAdmob.Instance.rewardBasedVideo.OnAdLoaded -= HandleVideoLoaded;
		ShowAdmob.Instance.rewardBasedVideo.OnAdLoaded += HandleVideoLoaded;
		ShowAdmob.Instance.RequestRewardBasedVideo();
	}

	void HandleVideoLoaded(object sender, EventArgs args)
	{
		MainScene.Instance.isShowPopupUnityAds = true;
	}
}
