// Stand-in for the AdMob banner SDK: no ad service here. The banner prints when it shows or hides.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }
    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly string m_AdUnitId;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { m_AdUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { }
        public void Show() { Console.WriteLine("banner " + m_AdUnitId + " shown"); }
        public void Hide() { Console.WriteLine("banner " + m_AdUnitId + " hidden"); }
    }
}
