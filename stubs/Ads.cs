// Stand-ins for the ad, marketing and analytics SDKs (GoogleMobileAds, MoPub, Chartboost,
// Upsight, GameAnalytics): no ad network behind them; they record and print what is asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }
    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class InterstitialAd { }

    public class BannerView
    {
        readonly string adUnitId;
        public bool isShowing;
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        /// <summary>
        /// Size and position are ignored here, whereas the real SDK uses them to size and place the
        /// banner.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position) => this.adUnitId = adUnitId;

        // Loads at once: an empty ad unit id fails.
        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
                AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
            else
                AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Show and Hide only flip isShowing and put nothing on screen, unlike the real banner,
        /// which appears and disappears.
        /// </summary>
        public void Show() => isShowing = true;
        public void Hide() => isShowing = false;
    }
}

public static class MoPubManager
{
    public enum INTERSTITIAL_STATES { NONE, LOADED, SHOWN }
    public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE;
}

public static class MoPubAndroid
{
    public static string requestedAdUnit, shownAdUnit;

    /// <summary>
    /// Marks the interstitial loaded at once and ignores the keywords, whereas the real SDK loads
    /// over the network and reports the outcome later.
    /// </summary>
    public static void requestInterstitialAd(string adUnitId, string keywords)
    {
        requestedAdUnit = adUnitId;
        MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADED;
    }

    public static void showInterstitialAd(string adUnitId)
    {
        if (MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED) return;
        shownAdUnit = adUnitId;
        MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.SHOWN;
        Debug.Log("MoPub shows " + adUnitId);
    }
}

public static class Chartboost
{
    static readonly HashSet<string> cached = new HashSet<string>();
    public static int shown;

    public static void cacheInterstitial(string location) => cached.Add(location);

    public static void showInterstitial(string location)
    {
        if (!cached.Remove(location)) return;
        shown++;
        Debug.Log("Chartboost shows " + location);
    }
}

public static class Upsight
{
    public static readonly List<string> requested = new List<string>();

    public static void sendContentRequest(string placement)
    {
        requested.Add(placement);
        Debug.Log("Upsight placement " + placement);
    }
}

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static readonly List<string> designEvents = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            designEvents.Add(eventName);
            Debug.Log("GA design event " + eventName);
        }
    }
}
