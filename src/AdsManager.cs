using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Makes a new banner, loaded and hidden, and a new interstitial in every scene. The scripts show
/// and hide them; Retry and Title destroy them before the next scene makes new ones.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static BannerView bannerView;
    public static InterstitialAd interstitial;
    public static bool interstitialLoaded;

    public string bannerAdUnitId = "BANNER_AD_UNIT_ID";
    public string interstitialAdUnitId = "INTERSTITIAL_AD_UNIT_ID";

    void Awake()
    {
        bannerView = new BannerView(bannerAdUnitId);
        bannerView.LoadAd();
        bannerView.Hide();

        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd();
    }
}
