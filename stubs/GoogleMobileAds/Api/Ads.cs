// Stand-in for the mobile ad SDK: a banner view and an interstitial that print what they do.
// Nothing is fetched, shown to a person or paid for.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        readonly string adUnitId;
        public bool shown;

        public BannerView(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd() { Console.WriteLine("[ads] banner " + adUnitId + " loaded"); }
        public void Show() { shown = true; Console.WriteLine("[ads] banner shown"); }
        public void Hide() { shown = false; Console.WriteLine("[ads] banner hidden"); }
        public void Destroy() { shown = false; Console.WriteLine("[ads] banner destroyed"); }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public bool shown;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd() { loaded = true; Console.WriteLine("[ads] interstitial " + adUnitId + " loaded"); }
        public bool IsLoaded() { return loaded; }
        public void Show() { shown = true; Console.WriteLine("[ads] interstitial shown"); }
        public void Destroy() { loaded = false; shown = false; Console.WriteLine("[ads] interstitial destroyed"); }
    }
}
