// Stand-in for the Google Mobile Ads package (GoogleMobileAds.Api): a plain ad service that loads
// at once and prints what a device would show. No network; not Google's code.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            // Loads and raises OnAdLoaded at once, where the real SDK loads over the network and
            // raises it later.
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Console.WriteLine("Interstitial ad shows (" + adUnitId + ")");
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // Closes at once, where a real ad closes only when the user dismisses it.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; this.position = position; }
        public void LoadAd(AdRequest request) { Console.WriteLine("Banner ad loads (" + adUnitId + ")"); }
        public void Show() { Console.WriteLine("Banner ad shows at " + position); }
        public void Hide() { Console.WriteLine("Banner ad hides"); }
        public void Destroy() { Console.WriteLine("Banner ad is removed"); }
    }
}
