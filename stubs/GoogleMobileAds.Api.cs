// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no network; an ad is loaded at
// once, and a banner or interstitial prints what the device would show.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public static class MobileAds
    {
        /// <summary>
        /// An empty body here, while the plug-in's call starts the Mobile Ads SDK.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine($"banner {adUnitId} {size} at the {position}");
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine($"interstitial {adUnitId}");
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
