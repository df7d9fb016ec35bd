// Stand-in for the Chartboost ad SDK: no ad service here. Caching makes a location ready; showing
// a ready ad asks the shouldDisplay handler, prints the ad, and the ad closes at once.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public enum CBImpressionError { NoAdFound }
    public enum CBClickError { Internal }

    public class CBLocation
    {
        static readonly Dictionary<string, CBLocation> s_Locations = new Dictionary<string, CBLocation>();
        readonly string m_Name;
        CBLocation(string name) { m_Name = name; }

        public static CBLocation locationFromName(string name)
        {
            if (!s_Locations.TryGetValue(name, out CBLocation location)) s_Locations[name] = location = new CBLocation(name);
            return location;
        }

        public override string ToString() { return m_Name; }
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo, didFailToLoadInPlay;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
        public static event Action<CBLocation> didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
        public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo, didCacheInPlay;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayMoreApps, shouldDisplayRewardedVideo;
        public static event Action<CBLocation, CBClickError> didFailToRecordClick;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action didPauseClickForConfirmation;

        static readonly HashSet<CBLocation> s_Interstitials = new HashSet<CBLocation>();
        static readonly HashSet<CBLocation> s_RewardedVideos = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location)
        {
            s_Interstitials.Add(location);
            didCacheInterstitial?.Invoke(location);
        }

        public static bool hasInterstitial(CBLocation location) { return s_Interstitials.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (!Show("interstitial", s_Interstitials, location, didFailToLoadInterstitial, shouldDisplayInterstitial)) return;
            didDisplayInterstitial?.Invoke(location);
            didDismissInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            s_RewardedVideos.Add(location);
            didCacheRewardedVideo?.Invoke(location);
        }

        public static bool hasRewardedVideo(CBLocation location) { return s_RewardedVideos.Contains(location); }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!Show("rewarded video", s_RewardedVideos, location, didFailToLoadRewardedVideo, shouldDisplayRewardedVideo)) return;
            didDisplayRewardedVideo?.Invoke(location);
            didCompleteRewardedVideo?.Invoke(location, 1);
            didDismissRewardedVideo?.Invoke(location);
            didCloseRewardedVideo?.Invoke(location);
        }

        // Uses up the cached ad and prints it, unless none is cached or the game says no.
        static bool Show(string kind, HashSet<CBLocation> cached, CBLocation location, Action<CBLocation, CBImpressionError> didFailToLoad, Func<CBLocation, bool> shouldDisplay)
        {
            if (!cached.Remove(location))
            {
                didFailToLoad?.Invoke(location, CBImpressionError.NoAdFound);
                return false;
            }
            if (shouldDisplay != null && !shouldDisplay(location)) return false;
            Console.WriteLine("Chartboost " + kind + " at " + location + " plays (sound " + UnityEngine.AudioListener.volume + ")");
            return true;
        }

        public static void trackInAppGooglePlayPurchaseEvent(string title, string description, string price, string currency, string productID, string purchaseData, string purchaseSignature)
        {
            Console.WriteLine("Chartboost purchase event: " + productID + " " + price + " " + currency);
        }
    }
}
