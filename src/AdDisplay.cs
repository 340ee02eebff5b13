/*
 * Loads a top-of-screen banner ad and an interstitial ad when the component starts, and lets other
 * code show the interstitial through ShowInterstitial. Each request method builds its ad object
 * from a unit id, loads it with an empty AdRequest, then calls MobileAds.Initialize with the app
 * id.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdDisplay : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;

    void Start()
    {
        RequestBanner();
        RequestInterstitial();
    }

    void RequestBanner()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        MobileAds.Initialize("ca-app-pub-0000000000000000~0000000000");
    }

    void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-0000000000000000/1111111111";
        // Any earlier interstitial is destroyed before the new one replaces it, so the field holds
        // only one live ad object.
        if(interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        MobileAds.Initialize("ca-app-pub-0000000000000000~0000000000");
    }

    public void ShowInterstitial()
    {
        // While the ad is still loading, the call does nothing and does not wait for it.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
