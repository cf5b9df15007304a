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
		ShowAdmob.Instance.rewardBasedVideo.OnAdLoaded += HandleVideoLoaded;
		ShowAdmob.Instance.RequestRewardBasedVideo();
	}

	/// <summary>
	/// Answers one request, and only while a level is running.
	/// </summary>
	void HandleVideoLoaded(object sender, EventArgs args)
	{
		ShowAdmob.Instance.rewardBasedVideo.OnAdLoaded -= HandleVideoLoaded;
		if (MainScene.Instance != null)
			MainScene.Instance.isShowPopupUnityAds = true;
	}
}
