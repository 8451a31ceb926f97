/*
 * Forwards button events to the AdsManager singleton, so UI objects in any scene can request, show
 * or hide ads. An AdsManager's Awake must have run first, or instance is null.
 */
using UnityEngine;

namespace fruit_dagger
{
    public class ShowingAds : MonoBehaviour
    {
        public void RequestBanner()
        {
            AdsManager.instance.RequestBanner();
        }

        //Interstitial Ad
        public void RequestInterstitial()
        {
            AdsManager.instance.RequestInterstitial();
        }

        //Show Ads
        public void ShowInterstitial()
        {
            AdsManager.instance.ShowInterstitial();
        }

        //Hide Ads
        public void HideBanner()
        {
            AdsManager.instance.HideBanner();
        }
    }
}
