/*
 * Creates and loads a Google Mobile Ads banner and interstitial and keeps them in public fields,
 * so other scripts can show or destroy them through the static AddController.adds reference. Each
 * Request call builds a new ad object and replaces the field, and the Destroy methods act on
 * whatever the field holds, so a Request call must come first.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Ad_Setup : MonoBehaviour
{
    public BannerView bannerView;
    public InterstitialAd interstitial;
    // Use this for initialization
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RequestBanner()
    {

        string bannerId = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";
        // SmartBanner sizes the banner to the screen width, and it is anchored to the bottom edge.
        this.bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);
       AdRequest request = new AdRequest.Builder().Build();

        this.bannerView.LoadAd(request);

    }

        public void RequestInterstitial()
    {
        string interstitialId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";
       this.interstitial = new InterstitialAd(interstitialId);
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);

    }

    public void DestroyBan()
    {
        bannerView.Destroy();
    }

    public void DestroyInt()
    {
        interstitial.Destroy();
    }

}
