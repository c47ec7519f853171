/*
 * Manages Google Mobile Ads interstitial and banner ads through static state that every instance
 * shares, and skips ads unless the Purchase_No_Ads preference is 0. Enabling the component
 * requests an interstitial, and disabling it detaches the handlers and destroys that ad.
 * ShowInterstitial shows a loaded ad, then drops the reference and requests a new one. The ad
 * handlers and every path that shows nothing switch off the Loading_Manager's Black_Screen through
 * the static LM that Awake sets.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;



public class Ad : MonoBehaviour {

    private static string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private static string adBannerUnitId = "ca-app-pub-YYYYYYYYYYYYYYYY/YYYYYYYYYY";
    /// <summary>
    /// Null means no interstitial exists yet, which is the only case in which RequestInterstitial
    /// creates and loads one.
    /// </summary>
    public static InterstitialAd interstitial;
    public static BannerView bannerView;

    /// <summary>
    /// Inspector flag: when it is true and ads are still allowed, Awake creates the bottom banner
    /// and shows it.
    /// </summary>
    public bool BannerOnStart;

    public static Loading_Manager LM;

    // Use this for initialization
    void Awake() {
        LM = GetComponent<Loading_Manager>();

        // Purchase_No_Ads defaults to 0, so ads run until the preference holds some other value.
        if (PlayerPrefs.GetInt("Purchase_No_Ads", 0) == 0 && BannerOnStart)
        {
            RequestBanner();
            Show_Banner();
        }
    }

    private static void Interstitial_OnAdLoaded(object sender, EventArgs e)
    {

    }

    private static void Interstitial_OnAdClosed(object sender, EventArgs e)
    {
        // The ad is destroyed through the sender because ShowInterstitial has already cleared the
        // static reference by the time the ad closes.
        LM.Black_Screen.SetActive(false);
        ((InterstitialAd)sender).Destroy();
    }

    private static void Interstitial_OnAdOpening(object sender, EventArgs e)
    {
        LM.Black_Screen.SetActive(false);
    }
    /// <summary>
    /// Detaches the static handlers from the static interstitial and releases it, so the next
    /// enable requests a fresh one with its handlers.
    /// </summary>
    void OnDisable()
    {
        if (interstitial != null)
        {
            interstitial.OnAdOpening -= Interstitial_OnAdOpening;
            interstitial.OnAdClosed -= Interstitial_OnAdClosed;
            interstitial.OnAdLoaded -= Interstitial_OnAdLoaded;
            interstitial.Destroy();
            interstitial = null;
        }
    }

    void OnEnable() {

        if (PlayerPrefs.GetInt("Purchase_No_Ads", 0) == 0)
        {
            RequestInterstitial();
        }
    }

    // Returns an ad request with custom ad targeting.
    private static AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public static void RequestInterstitial() {

        print("Requesting Interestial");

        // Repeated calls while an ad exists do nothing, so an ad that is still loading is kept
        // rather than replaced.
        if (interstitial == null) {
            interstitial = new InterstitialAd(adUnitId);
            interstitial.OnAdOpening += Interstitial_OnAdOpening;
            interstitial.OnAdClosed += Interstitial_OnAdClosed;
            interstitial.OnAdLoaded += Interstitial_OnAdLoaded;

            interstitial.LoadAd(createAdRequest());
        }
    }

    public static void RequestBanner()
    {
        print("Requesting Banner");

        // Any earlier banner is destroyed before it is replaced, so repeated calls leave only one
        // view.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(adBannerUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
    }


    public static void HideBlackScreen()
    {
        LM.Black_Screen.SetActive(false);
    }
    public static void Show_Banner()
    {
        if (PlayerPrefs.GetInt("Purchase_No_Ads", 0) == 0)
        {
            print("Show_Banner() called");
            if (bannerView != null)
            {
                bannerView.Show();
            }
        }
        else {
            print("Banner will not be shown. No Ads is purchased");
        }
    }

    public static void Hide_Banner()
    {
        print("Hide_Banner() Called");

        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public static void ShowInterstitial()
    {
        // In the Windows editor the cover is lifted before any of the ad checks run.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            LM.Black_Screen.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Purchase_No_Ads", 0) == 0)
        {
            print("ShowInterestial() Called");

            if (interstitial != null)
            {
                // An ad that has not loaded yet is left to finish loading; only the cover is
                // removed.
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();

                    // The shown ad is destroyed when it closes and a fresh one requested at once, so
                    // a later call can find one loaded.
                    interstitial = null;
                    RequestInterstitial();
                }
                else
                {
                    LM.Black_Screen.SetActive(false);
                }
            }
            else
            {
                LM.Black_Screen.SetActive(false);
            }
        }
        else
        {
            LM.Black_Screen.SetActive(false);
            print("Interstitial ad will not be shown. Remove Ads is purchased");
        }
    }
}
