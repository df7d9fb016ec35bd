/*
 * Wraps the AdColony calls for video ads in static methods and mutes game audio while a video
 * plays. Awake keeps the object across scene loads, configures AdColony with the single zone in
 * video_ad_zoneid, and then assigns the four callbacks. The started and finished callbacks set
 * AudioListener.volume to 0 and back to 1.
 */
using UnityEngine;

public class CustomAdColonyManager : MonoBehaviour
{
   

    public const string video_ad_zoneid = "YOUR_ADCOLONY_ZONE_ID";

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        InitializeAdColony();
        AdColony.OnVideoStarted = OnVideoStarted;
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnV4VCResult = OnV4VCResult;
        AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
    }

    public void InitializeAdColony()
    {
        AdColony.Configure("version:1.0,store:google", "YOUR_ADCOLONY_APP_ID", new string[] { video_ad_zoneid });
    }

    public static bool IsVideoAvailable(string zone_id)
    {
        return AdColony.IsVideoAvailable(zone_id);
    }

    public static void ShowVideoAd(string zone_id)
    {
            AdColony.ShowVideoAd(zone_id);
    }

    public static bool IsV4VCAvailable(string zone_id)
    {
        return AdColony.IsV4VCAvailable(zone_id);
    }

    public static void ShowV4VC(bool popup_result, string zone_id)
    {
            AdColony.ShowV4VC(popup_result, zone_id);
    }

    private void OnVideoStarted()
    {
        AudioListener.volume = 0;
    }

    private void OnVideoFinished(bool adWasShown)
    {
        // Sets full volume whether or not the ad was shown, so any volume the game had before the
        // video is not restored.
        AudioListener.volume = 1;
    }

    private void OnV4VCResult(bool success, string name, int amount)
    {}

    private void OnAdAvailabilityChange(bool avail, string zoneId)
    {}
}
