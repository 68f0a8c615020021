/*
 * Forwards button calls to the shared AddController.adds instance to destroy the banner or
 * interstitial, or to request a new interstitial.
 */
using UnityEngine;

public class Ad_Destroy_Start : MonoBehaviour {

    public void DestroyInterstitial()
    {
        AddController.adds.DestroyInt();
    }

        public void DestroyBanner()
    {
        AddController.adds.DestroyBan();
    }

    public void RequestInterstitial()
    {
        AddController.adds.RequestInterstitial();
    }
}
