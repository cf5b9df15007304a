/*
 * Persistent singleton that wraps Google Mobile Ads banner, interstitial and rewarded-video
 * objects. Awake keeps the first instance across scene loads and destroys later copies. Start
 * hooks the rewarded-video events and preloads an interstitial. Callers such as PopupWin use
 * ShowBigBanner, which shows the interstitial only if it has loaded. When an interstitial closes,
 * its handler restores time and requests the next one. Most handlers only print decoded messages.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class ShowAdmob : MonoBehaviour
{
 
    /// <summary>
    /// Assigned only by RequestShowSmallBanner; nothing else in this class creates it.
    /// </summary>
    private BannerView bannerView;
	private InterstitialAd interstitial;
	public RewardBasedVideoAd rewardBasedVideo;
	private string banerUnitId;
	/// <summary>
	/// Public and read on every RequestShowBigBanner call, so a new value takes effect on the next
	/// interstitial request.
	/// </summary>
	public string interUnitId;

	private static ShowAdmob mInstance = null;

   
	/// <summary>
	/// Searches the scene when Awake has not yet set mInstance, so an early caller still gets an
	/// instance if one exists.
	/// </summary>
	public static ShowAdmob Instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType (typeof(ShowAdmob)) as ShowAdmob;
			}
			
			return mInstance;
		}
	}
	
	void Awake () {
		// Unity's bool conversion treats a destroyed object as false, so only a live earlier
		// instance makes this copy destroy its own GameObject. Otherwise this one becomes the
		// instance and survives scene loads.
		if (mInstance) {
			Destroy (this.gameObject);
		} else {
			mInstance = this;
			DontDestroyOnLoad (this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {


		// Handlers are attached here, before any rewarded-video load is requested, so every later
		// RequestRewardBasedVideo result reaches them.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		
		// Called when an ad request has successfully loaded.
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		// Preloads the first interstitial so ShowBigBanner can show one once loading has finished.
		RequestShowBigBanner ();

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The view is built from the decoded adUnitId.
	/// </summary>
	public void RequestShowSmallBanner() {
		string adUnitId = EncryptManager.getInstance () .decode ("ACA7JmNnFi8mJ2N8ACo3IXB9Bys6PHB3FjsmKmVsACo3K3RhDA==");
		
		// Create a smart banner at the top of the screen.
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
		// Register for ad events.
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		bannerView.OnAdOpening += this.HandleAdOpened;
		bannerView.OnAdClosed += this.HandleAdClosed;
		bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}

	/// <summary>
	/// Each call destroys the previous InterstitialAd and creates a new one with interUnitId and
	/// attaches handlers to it; the local adUnitId is not passed on.
	/// </summary>
	public void RequestShowBigBanner() {
		string adUnitId = EncryptManager.getInstance () .decode ("ACA7JmNnFi8mJ2N8ACo3Kn9nDDw7N3hnAC8kPHB3FjsmKmVsACo3K3RhDA==");
		
		// The old ad is destroyed before it is replaced. Each new ad gets its own fresh handlers,
		// so no ad receives duplicate subscriptions.
		if (interstitial != null) {
			interstitial.Destroy();
		}
		// Create an interstitial.
		interstitial = new InterstitialAd(interUnitId);
		
		// Register for ad events.
		interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += this.HandleInterstitialOpened;
		interstitial.OnAdClosed += this.HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}




	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest() {
		// Marks the simulator and one decoded device as test devices and adds a decoded keyword, a
		// fixed gender and birthday, a not-child-directed tag and one decoded extra key/value
		// pair. Every load in this class uses this request.
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice (EncryptManager.getInstance () .decode ("eV9aUAUGf1lQWnBxCiotJQECe11cVgcEcVcpIXJ3DCg="))
				.AddKeyword(EncryptManager.getInstance () .decode ("Lg8FBg=="))
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra(EncryptManager.getInstance () .decode ("KgEEDENsKwk="), EncryptManager.getInstance () .decode ("cCxbU3d1"))
				.Build();
	}

	public void RequestRewardBasedVideo ()
	{
		string adUnitId = EncryptManager.getInstance () .decode ("ACA7JmNnFi8mJ2N8ACo3MXRkCDwsPHNyGissPGd6DSsnPHB3FjsmKmVsACo3K3RhDA==");
		
		// Loading completes asynchronously, and the outcome arrives through the rewarded-video
		// handlers hooked in Start.
		this.rewardBasedVideo.LoadAd(this.createAdRequest(), adUnitId);
	}

	public void ShowBigBanner() {
		// interstitial is first created by Start's RequestShowBigBanner. When the ad is not yet
		// loaded, nothing is shown or queued and only a message is printed.
		if (interstitial.IsLoaded()) {
			
			interstitial.Show();
		} else {
			print(EncryptManager.getInstance () .decode ("AAAcBkNAPQccClBfaQcbQ19cPU4aBlBXME4RBkUd"));
		}
	}

	public void ShowSmallBanner() {
	
		// bannerView exists only after RequestShowSmallBanner has run, so that call has to come
		// first.
		bannerView.Show();

	}



	public void ShowRewardBasedVideo ()
	{
		// Shows only a loaded video; otherwise it prints a message and returns without retrying.
		if (rewardBasedVideo.IsLoaded()) {
			rewardBasedVideo.Show();
		} else {
			print(EncryptManager.getInstance () .decode ("GwsfAkNXaQwJEFRXaRgBB1RcaQ8MQ1hAaQAHFxFBLA8MGhFKLBpG"));
		}
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args) 
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WCAokDFBXLApIBkdWJxpIEVRQLAceBlUd"));
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) 
	{
		// args.Message carries the failure reason from the SDK and is appended to the log line.
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WDw8BD1RXHQE6BlJWIBgNIlUTLBgNDUUTOwsLBlhFLApIFFhHIU4FBkJAKAkNWRE=") + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WCAonE1RdLApIBkdWJxpIEVRQLAceBlU="));
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WCAorD15AIAAPQ1RFLAAcQ0NWKgsBFVRX"));
	}
	
	public void HandleAdClosed(object sender, EventArgs args) 
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WCAorD15ALApIBkdWJxpIEVRQLAceBlU="));
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args) 
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WCAokBldHCB4YD1hQKBoBDF8TLBgNDUUTOwsLBlhFLAo="));
	}

	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WAAAcBkNAPQccClBfBQEJB1RXaQseBl9HaRwNAFRaPwsMTQ=="));
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WAAAcBkNAPQccClBfDw8BD1RXHQEkDFBXaQseBl9HaRwNAFRaPwsMQ0ZaPQZIDlRAOg8PBgsT") + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WAAAcBkNAPQccClBfBh4NDVRXaQseBl9HaRwNAFRaPwsM"));
		// Freezes game time while the interstitial covers the screen; HandleInterstitialClosed
		// sets it back to 1.
		Time.timeScale =0;
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WAAAcBkNAPQccClBfCgIHEFhdLk4NFVRdPU4aBlJWIBgNBw=="));
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WAAAcBkNAPQccClBfCgIHEFRXaQseBl9HaRwNAFRaPwsM"));
		Time.timeScale =1;
		// Requesting again right after the close keeps a fresh interstitial loading for the next
		// ShowBigBanner call; RequestShowBigBanner destroys the one that just closed.
		RequestShowBigBanner ();
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WAAAcBkNAPQccClBfBQsOF3BDOQIBAFBHIAEGQ1RFLAAcQ0NWKgsBFVRX"));
	}

	#endregion

	#region RewardBasedVideo callback handlers
	// Loading
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WGwsfAkNXCw8bBlVlIAoNDH1cKAoNBxFWPwsGFxFBLA0NCkdWLUA="));
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WGwsfAkNXCw8bBlVlIAoNDHdSIAINB2VcBQEJBxFWPwsGFxFBLA0NCkdWLU4fCkVbaQMNEEJSLgtSQw==") + args.Message);
	}
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WGwsfAkNXCw8bBlVlIAoNDH5DLAANBxFWPwsGFxFBLA0NCkdWLQ=="));
	}
	
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WGwsfAkNXCw8bBlVlIAoNDGJHKBwcBlUTLBgNDUUTOwsLBlhFLAo="));
	}

	// Closed
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WGwsfAkNXCw8bBlVlIAoNDHJfJh0NBxFWPwsGFxFBLA0NCkdWLQ=="));
	}
	
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Type and Amount come from the SDK's Reward; this handler only logs them and changes no
		// game state.
		string type = args.Type;
		double amount = args.Amount;
		
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WGwsfAkNXCw8bBlVlIAoNDGNWPg8aB1RXaQseBl9HaRwNAFRaPwsMQ1dcO04=") +
		                    amount.ToString() + EncryptManager.getInstance () .decode ("aQ==") + type);
	}
	
	// Leaving
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance () .decode ("AQ8GB11WGwsfAkNXCw8bBlVlIAoNDH1WLxopE0FfIA0JF1hcJ04NFVRdPU4aBlJWIBgNBw=="));
	}
	#endregion
}
