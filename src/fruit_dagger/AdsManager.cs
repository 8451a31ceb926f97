using UnityEngine;

namespace fruit_dagger
{
    public class AdsManager : MonoBehaviour
    {
        public static AdsManager instance;
        [Header("Android")]
        public string androidAppId;
        public string androidBannerId;
        public string androidInterstitialId;

        [Header("iOS")]
        public string iosAppId;
        public string iosBannerId;
        public string iosInterstitialId;

        void Awake()
        {
            instance = this;
        }

        public void Start()
        {
            string appID = androidAppId;
#if UNITY_ANDROID
#elif UNITY_IOS
            appID = iosAppId;
#else
            appID = "unexpected_platform";
#endif
            RequestInterstitial();
        }

        //Banner Ad
        public void RequestBanner()
        {
            string BannerID = androidBannerId;
#if UNITY_ANDROID
#elif UNITY_IOS
            BannerID = iosBannerId;
#else
            BannerID = "unexpected_platform";
#endif
        }

        //Interstitial Ad
        public void RequestInterstitial()
        {
            string InterstitialID = androidInterstitialId;
#if UNITY_ANDROID
#elif UNITY_IOS
            InterstitialID = iosInterstitialId;
#else
            InterstitialID = "unexpected_platform";
#endif
        }

        //Show Ads
        public void ShowInterstitial()
        {
#if UNITY_ANDROID
#elif UNITY_IOS
#else
#endif
        }

        //Hide Ads
        public void HideBanner()
        {
#if UNITY_ANDROID
#elif UNITY_IOS
#else
#endif
        }
    }
}
