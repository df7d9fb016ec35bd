using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Wraps the AdMob banner shown at the bottom of the screen during play and on the map.
/// </summary>
public class CustomAdmob : MonoBehaviour
{
    public static CustomAdmob Instance;

    public string bannerAdUnitId = "YOUR_ADMOB_BANNER_ID";
    public BannerView banner1;

    void Awake()
    {
        Instance = this;
    }

    public void CreateBannerBottomCenter()
    {
        banner1 = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
        banner1.LoadAd(new AdRequest.Builder().Build());
        banner1.Show();
    }

    public void B1Show()
    {
        banner1.Show();
    }

    public void B1Hide()
    {
        banner1.Hide();
    }
}
