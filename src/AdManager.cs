/*
 * Wraps several ad SDKs in static calls that the game uses to load and show banners and
 * full-screen ads. RequestAdmobBanner builds a new banner and subscribes the handlers of a fresh
 * AdManager instance to it, and HandleAdLoaded calls showAdmob, so a banner appears as soon as it
 * loads. The interstitial methods named after AdMob hand off to the MoPub methods: requests choose
 * video or interstitial from the play count, and shows go through the shared MoPub load state.
 * Most public entry points first check PreferenceManager.AdsRemoved, and many swallow any
 * exception the SDK throws.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager
{
	#region Constants
	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
    public const string TAPJOY_RECONNECT_ID="YOUR_TAPJOY_RECONNECT_ID";

	public const string FB_LIKE = "https://www.facebook.com";

	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";

	public const string HeyzapSDK_PublisherID = "YOUR_HEYZAP_PUBLISHER_ID";

	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	//PLayHaven placements
	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMELAUNCH_ADS = "ads_game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_LEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
	public const string PH_MAINMENU = "main_menu";
	public const string PH_MOPUB = "mopub_ads";

	public const string PH_MOREGAMES = "more_games";
	public const string PH_GANGWARSPROMO = "gangwars_promo";
	public const string PH_GANGWARSLEADERBOARDPROMO = "gangwars_leaderboard_promo";
	public const string PH_INAPPOPEN = "iap_open";
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	public const int PLATFORM = P_ANDROID;

	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
	#endregion

	#region Globals
	public static bool isRateUsShowing;
	public static bool Islaunched = false;
	public static bool TAPJOY_INIT;
	public static BannerView bannerView;
	public static InterstitialAd interstitial;
	#endregion

    #region Fix Method
    public static bool isBannerLoaded,areAdsInitialized;
	public static bool isExitPressed;
	public static bool showInterstatialWhenLoaded;
	#endregion

	/// <summary>
	/// Searches for the object tagged "UpsightManager" on every access, with no caching. If that
	/// object is not in the current scene, FindGameObjectWithTag returns null and the GetComponent
	/// call throws.
	/// </summary>
	public static UpsightAdmanager upSightAdmanager
	{
		get{ return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();}
	}

	#region PH

	#endregion

	#region AdMob
	/// <summary>
	/// Each call replaces the static bannerView with a new view. This method does not check
	/// AdsRemoved, which loadBanner does before calling it. Because HandleAdLoaded shows the
	/// banner, a successful load makes it visible with no further call.
	/// </summary>
	public static void RequestAdmobBanner()
	{
		bannerView = new BannerView(AdMob_BannerAd, AdSize.Banner, AdPosition.Bottom);
		// The instance only supplies the instance-method event handlers; the class keeps all its
		// state in static fields.
		AdManager handler = new AdManager();
		bannerView.AdLoaded += handler.HandleAdLoaded;
		bannerView.AdFailedToLoad += handler.HandleAdFailedToLoad;
		bannerView.AdOpened += handler.HandleAdOpened;
		bannerView.AdClosing += handler.HandleAdClosing;
		bannerView.AdClosed += handler.HandleAdClosed;
		bannerView.AdLeftApplication += handler.HandleAdLeftApplication;
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	public static void ShowAdmobBanner()
	{
		if (bannerView != null)
		{
			// Display the banner at the bottom on the screen.
			bannerView.Show();
		}
	}

	public static void HideAdmobBanner()
	{
		if (bannerView != null)
		{
			// Hide the banner on the screen.
			bannerView.Hide();
		}
	}

	/// <summary>
	/// Chooses the ad type from the play count. A count of 6 is above 1 and divisible by 3, so a
	/// video loads; 4 loads an interstitial; 0 or 1 sends no request.
	/// </summary>
	public static void RequestAdMobInterstitial()
	{
		if(PreferenceManager.AdsRemoved)return;

		int tempVal = PreferenceManager.NumberOfTimesGameIsPlayed;

		if (tempVal > 1 && tempVal % 3 == 0) {
			Debug.Log("Mopub load video request");
			LoadMopubVideo();
		} else if (tempVal > 1 && tempVal % 3 != 0) {
			LoadMopubInterstitial();
			Debug.Log("Mopub load full request");
		} else {
			Debug.Log("Mopub No request sent");
		}
	}

	/// <summary>
	/// Hands off to ShowMopubInterstitial, which shows only when the shared MoPub state is LOADED.
	/// </summary>
	public static void ShowAdmonInterstitial()
	{
		if (PreferenceManager.AdsRemoved) {
			return;
		}
		ShowMopubInterstitial ();
	}
	#endregion

	#region ChartBoost
	/// <summary>
	/// Caching is not gated on AdsRemoved; showing is.
	/// </summary>
	public static void cacheChartBoost()
	{
		Chartboost.cacheInterstitial("Default");
	}

	public static void showChartBoost()
	{
		if (!PreferenceManager.AdsRemoved)
			Chartboost.showInterstitial("Default");
	}
	#endregion
	#region Others
	/// <summary>
	/// Gates the banner request on AdsRemoved and discards any exception from the SDK.
	/// </summary>
	public static void loadBanner(){
		if (!PreferenceManager.AdsRemoved) {
			try {
				RequestAdmobBanner ();
			} catch {
			}
		}
	}
	public static void showAdmob(){
		if (!PreferenceManager.AdsRemoved) {
			try {
				ShowAdmobBanner ();
			} catch {
			}
		}
	}

	/// <summary>
	/// Has no AdsRemoved check, so the banner can still be hidden after ads are removed. The log
	/// line runs even when no banner exists.
	/// </summary>
	public static void hideAdmob(){
		try {
			HideAdmobBanner ();
			Debug.Log ("Banner is now Hide");
		} catch {
		}
	}
	#endregion

	#region Upsight
	/// <summary>
	/// The tag is a placement name such as the PH_ constants above, sent to the component found by
	/// upSightAdmanager.
	/// </summary>
	public static void ShowPHContent (string tag)
	{
		upSightAdmanager.SendContentRequest (tag);
	}
	#endregion

	#region Mopub ads
	/// <summary>
	/// MoPubManager.INTERSTITIAL_AD_STATE is checked by both the interstitial and the video
	/// methods. While either ad is loaded, no new request of either kind is sent.
	/// </summary>
	public static void LoadMopubInterstitial(){
		if (!PreferenceManager.AdsRemoved) {
			try {
				if (MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED) {
					Debug.Log ("Mopub Interstitial is now loading");
					MoPubAndroid.requestInterstitialAd (MP_AllInterstitial, string.Empty);
				} else {
					Debug.Log ("Mopub Interstitial is already loaded");
				}
			} catch {
			}
		}
		
	}
	
	/// <summary>
	/// When the state is anything but LOADED, the method only logs that state.
	/// </summary>
	public static void ShowMopubInterstitial(){
		if (!PreferenceManager.AdsRemoved) {
			Debug.Log ("Mopub full show");
			try {
				if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED) {
					Debug.Log ("Mopub Interstitial is now Showing");
					MoPubAndroid.showInterstitialAd (MP_AllInterstitial);
				} else {
					Debug.Log ("Mopub Interstitial not loaded : " + MoPubManager.INTERSTITIAL_AD_STATE.ToString ());
				}
			} catch {
			}
		}
		
	}


	/// <summary>
	/// Uses the same interstitial request call as LoadMopubInterstitial but with the video unit id,
	/// and it is blocked by the same shared state.
	/// </summary>
	public static void LoadMopubVideo(){
		if (!PreferenceManager.AdsRemoved) {
			try {
				if (MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED) {
					Debug.Log ("Mopub Video is now loading");
					MoPubAndroid.requestInterstitialAd (MP_VIDEO, string.Empty);
				} else {
					Debug.Log ("Mopub Video is already loaded");
				}
			} catch {
			}
		}
		
	}
	
	public static void ShowMopubVideo(){
		if (!PreferenceManager.AdsRemoved) {
			Debug.Log ("Mopub video show");
			try {
				if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED) {
					Debug.Log ("Mopub video is now Showing");
					MoPubAndroid.showInterstitialAd (MP_VIDEO);
				} else {
					Debug.Log ("Mopub video not loaded : " + MoPubManager.INTERSTITIAL_AD_STATE.ToString ());
				}
			} catch {
			}
		}
		
	}

	#region Callbacks
	/// <summary>
	/// Showing goes through showAdmob, which checks AdsRemoved again before displaying.
	/// </summary>
	public void HandleAdLoaded (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdLoaded event received.");
		showAdmob ();
	}

	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log ("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdOpened event received");
	}

	void HandleAdClosing (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdClosing event received");
	}

	public void HandleAdClosed (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdLeftApplication event received");
	}

	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log ("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialLeftApplication event received");
	}
	#endregion
	#endregion
}
