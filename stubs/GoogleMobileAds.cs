// Stand-in for the Google Mobile Ads Unity plug-in: no network and no ads. Each call writes one
// log line naming the ad unit and what was asked.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();

        public override string ToString() => "SmartBanner";
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Debug.Log("Ad " + adUnitId + ": " + adSize + " banner at " + position);
        }

        public void LoadAd(AdRequest request) => Debug.Log("Ad " + adUnitId + ": load banner");

        public void Destroy() => Debug.Log("Ad " + adUnitId + ": destroy banner");
    }

    public class InterstitialAd
    {
        string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Debug.Log("Ad " + adUnitId + ": load interstitial");

        public void Show() => Debug.Log("Ad " + adUnitId + ": show interstitial");

        public void Destroy() => Debug.Log("Ad " + adUnitId + ": destroy interstitial");
    }
}
