/*
 * Links the game to the Chartboost SDK. A component that persists across scenes subscribes
 * handlers to the SDK's static events, and static helpers cache and show interstitials and
 * rewarded videos by location name. The handlers set the global audio listener volume to zero when
 * an interstitial or rewarded video is about to appear, and set it back to one when the ad goes
 * away. The Has and ShowVideoReward helpers also request a cache when nothing is ready and return
 * false, so a later call can succeed.
 */
using UnityEngine;
using ChartboostSDK;

public class CustomChartboost : MonoBehaviour
{
	/// <summary>
	/// CacheAll caches this location as an interstitial at startup.
	/// </summary>
	public static string VIDEO_INTERSTITIAL = "interstitial_video_android";


    /// <summary>
    /// Can be read without an instance. It turns true in didDisplayInterstitial and is cleared only
    /// in didDismissInterstitial.
    /// </summary>
    public static bool isInterstitialVisible;

    /// <summary>
    /// Subscribes to all ChartboostSDK events
    /// </summary>
    void OnEnable()
	{
		// Ad Events
		ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		// The SDK events are static, so each += here has a matching -= in OnDisable. Without it, a
		// disabled or destroyed component would keep receiving callbacks.
		ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
		ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
		ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		
		ChartboostSDK.Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		ChartboostSDK.Chartboost.didDismissMoreApps += didDismissMoreApps;
		ChartboostSDK.Chartboost.didCloseMoreApps += didCloseMoreApps;
		ChartboostSDK.Chartboost.didClickMoreApps += didClickMoreApps;
		ChartboostSDK.Chartboost.didCacheMoreApps += didCacheMoreApps;
		ChartboostSDK.Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		ChartboostSDK.Chartboost.didDisplayMoreApps += didDisplayMoreApps;
		
		ChartboostSDK.Chartboost.didFailToRecordClick += didFailToRecordClick;
		
		ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
		
		ChartboostSDK.Chartboost.didCacheInPlay += didCacheInPlay;
		ChartboostSDK.Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
		
		ChartboostSDK.Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
	}
	
	
	/// <summary>
	/// Unsubscribes from all ChartboostSDK events
	/// </summary>
	void OnDisable()
	{
		// Remove event handlers
		ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		// Mirrors OnEnable one for one. A handler left attached here would be added a second time
		// on re-enable and then fire twice.
		ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
		ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
		ChartboostSDK.Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		
		ChartboostSDK.Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		ChartboostSDK.Chartboost.didDismissMoreApps -= didDismissMoreApps;
		ChartboostSDK.Chartboost.didCloseMoreApps -= didCloseMoreApps;
		ChartboostSDK.Chartboost.didClickMoreApps -= didClickMoreApps;
		ChartboostSDK.Chartboost.didCacheMoreApps -= didCacheMoreApps;
		ChartboostSDK.Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
		ChartboostSDK.Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
		
		ChartboostSDK.Chartboost.didFailToRecordClick -= didFailToRecordClick;
		
		ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		ChartboostSDK.Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		ChartboostSDK.Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		
		ChartboostSDK.Chartboost.didCacheInPlay -= didCacheInPlay;
		ChartboostSDK.Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
		
		ChartboostSDK.Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
	}

    void Start()
    {
        // Keeps this object, and with it the event subscriptions, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        // Starts fetching the default interstitial so it may already be cached when it is first
        // shown.
        CacheAll();
    }


    private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
	}
	
	private void didDismissInterstitial(CBLocation location)
	{
        isInterstitialVisible = false;
        // AudioListener.volume is global, so this restores all the audio that
        // shouldDisplayInterstitial silenced. It sets 1 no matter what the volume was before.
        AudioListener.volume = 1;
	}
	
	private void didCloseInterstitial(CBLocation location)
	{
        // Restores the volume but leaves isInterstitialVisible unchanged.
        AudioListener.volume = 1;
	}
	
	private void didClickInterstitial(CBLocation location)
	{
	}
	
	private void didCacheInterstitial(CBLocation location)
	{
        
	}
	
	private bool shouldDisplayInterstitial(CBLocation location)
	{
        // Returning true lets the SDK show the ad. The volume stays at 0 until the dismiss or
        // close handler sets it back.
        AudioListener.volume = 0;
        return true;
	}
	
	private void didDisplayInterstitial(CBLocation location)
	{
        isInterstitialVisible = true;
	}
	
	private void didFailToLoadMoreApps(CBLocation location, CBImpressionError error)
	{
	}
	
	private void didDismissMoreApps(CBLocation location)
	{
	}
	
	private void didCloseMoreApps(CBLocation location)
	{
	}
	
	private void didClickMoreApps(CBLocation location)
	{
	}
	
	private void didCacheMoreApps(CBLocation location)
	{
	}
	
	private bool shouldDisplayMoreApps(CBLocation location)
	{
		// Allows the more-apps page to show and does not change the audio.
		return true;
	}
	
	private void didDisplayMoreApps(CBLocation location)
	{
	}
	
	private void didFailToRecordClick(CBLocation location, CBClickError error)
	{
	}
	
	private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
	}
	
	private void didDismissRewardedVideo(CBLocation location)
	{
        // For rewarded videos, only this handler restores the volume lowered in
        // shouldDisplayRewardedVideo.
        AudioListener.volume = 1;
	}
	
	private void didCloseRewardedVideo(CBLocation location)
	{
	}
	
	private void didClickRewardedVideo(CBLocation location)
	{
	}
	
	private void didCacheRewardedVideo(CBLocation location)
	{
	}
	
	private bool shouldDisplayRewardedVideo(CBLocation location)
	{
        // Silences all audio before the rewarded video and lets it show.
        AudioListener.volume = 0;
        return true;
	}
	
	private void didCompleteRewardedVideo(CBLocation location, int reward)
	{
	}
	
	private void didDisplayRewardedVideo(CBLocation location)
	{
	}
	
	private void didCacheInPlay(CBLocation location)
	{
	}
	
	private void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
	{
	}
	
	private void didPauseClickForConfirmation()
	{
	}

    
    public static void CacheAll()
    {

        // Uses the interstitial cache call, so this location is prepared as an interstitial and
        // not as a rewarded video.
        Chartboost.cacheInterstitial(CBLocation.locationFromName(VIDEO_INTERSTITIAL));
    }


    public static void CacheInterstitial(string location)
    {
        Chartboost.cacheInterstitial(CBLocation.locationFromName(location));
    }
    /// <summary>
    /// Makes the same SDK cache request as CacheInterstitial.
    /// </summary>
    public static void CacheVideoInterstitial(string location)
    {
        Chartboost.cacheInterstitial(CBLocation.locationFromName(location));
    }
    public static void CacheVideoReward(string location)
	{
        Chartboost.cacheRewardedVideo(CBLocation.locationFromName(location));
	}

    /// <summary>
    /// Shows the ad without first checking that one is cached, unlike ShowVideoReward.
    /// </summary>
    public static void ShowInterstitial(string location)
    {
        Chartboost.showInterstitial(CBLocation.locationFromName(location));
    }
    public static void ShowVideoInterstitial(string location)
    {
        Chartboost.showInterstitial(CBLocation.locationFromName(location));
    }
    /// <summary>
    /// Returns true only when a cached rewarded video was found and shown. Otherwise it requests
    /// one and returns false. For example, a call made before didCacheRewardedVideo has fired for
    /// this location returns false and starts a fetch, and a call after that event can return true.
    /// </summary>
    public static bool ShowVideoReward(string location)
	{
        if (Chartboost.hasRewardedVideo(CBLocation.locationFromName(location)))
        {
            Chartboost.showRewardedVideo(CBLocation.locationFromName(location));
            return true;
        }
        else {
            CacheVideoReward(location);
            return false;
        }

    }

    /// <summary>
    /// Also has a side effect: a false result queues a cache request, so polling this method keeps
    /// asking the SDK to fetch.
    /// </summary>
    public static bool HasVideoReward(string location)
    {
        if (Chartboost.hasRewardedVideo(CBLocation.locationFromName(location)))
        {

            return true;
        }
        else
        {
            CacheVideoReward(location);
            return false;
        }

    }

    /// <summary>
    /// Same pattern as HasVideoReward, but falls back to CacheInterstitial.
    /// </summary>
    public static bool HasInterstitial(string location)
    {
        if (Chartboost.hasInterstitial(CBLocation.locationFromName(location)))
        {

            return true;
        }
        else
        {
            CacheInterstitial(location);
            return false;
        }

    }
    /// <summary>
    /// Same as HasInterstitial, but falls back to CacheVideoInterstitial, which makes the same SDK
    /// call.
    /// </summary>
    public static bool HasVideoInterstitial(string location)
    {
        if (Chartboost.hasInterstitial(CBLocation.locationFromName(location)))
        {

            return true;
        }
        else
        {
            CacheVideoInterstitial(location);
            return false;
        }

    }

    public static void trackInAppAppleStorePurchaseEvent(string receipt, string productTitle, string productDescription, string productPrice, string productCurrency, string productIdentifier)
    {
    }
    /// <summary>
    /// Passes the Google Play purchase details to the SDK unchanged.
    /// </summary>
    public static void trackInAppGooglePlayPurchaseEvent(string title, string description, string price, string currency, string productID, string purchaseData, string purchaseSignature)
    {
        Chartboost.trackInAppGooglePlayPurchaseEvent(title, description, price, currency, productID, purchaseData, purchaseSignature);
    }
}
