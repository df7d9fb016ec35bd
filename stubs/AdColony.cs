// Stand-in for the AdColony video ad SDK: no ad service here. A zone given to Configure has a
// video; showing one prints it between OnVideoStarted and OnVideoFinished.
using System;
using System.Collections.Generic;

public static class AdColony
{
    public delegate void VideoStartedDelegate();
    public delegate void VideoFinishedDelegate(bool adWasShown);
    public delegate void V4VCResultDelegate(bool success, string name, int amount);
    public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

    public static VideoStartedDelegate OnVideoStarted;
    public static VideoFinishedDelegate OnVideoFinished;
    public static V4VCResultDelegate OnV4VCResult;
    public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

    static readonly HashSet<string> s_Zones = new HashSet<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        foreach (string zone in zoneIds)
        {
            if (s_Zones.Add(zone)) OnAdAvailabilityChange?.Invoke(true, zone);
        }
    }

    public static bool IsVideoAvailable(string zoneId) { return s_Zones.Contains(zoneId); }
    public static bool IsV4VCAvailable(string zoneId) { return s_Zones.Contains(zoneId); }

    public static bool ShowVideoAd(string zoneId)
    {
        if (!IsVideoAvailable(zoneId)) return false;
        OnVideoStarted?.Invoke();
        Console.WriteLine("AdColony video in zone " + zoneId + " plays (sound " + UnityEngine.AudioListener.volume + ")");
        OnVideoFinished?.Invoke(true);
        return true;
    }

    public static bool ShowV4VC(bool popupResult, string zoneId)
    {
        if (!ShowVideoAd(zoneId)) return false;
        OnV4VCResult?.Invoke(true, "reward", 1);
        return true;
    }
}
