using UnityEngine;
using ChartboostSDK;

namespace fruit_dagger
{
    public class Ads_Man : MonoBehaviour
    {

        // Start is called before the first frame update
        void Start()
        {
            // Caches an interstitial at startup so a later ShowInterstitial call has an ad ready
            // to display.
            Chartboost.cacheInterstitial(CBLocation.Default);
        }

        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// Static, so any script can show an ad without holding a reference to this component.
        /// </summary>
        public static void ShowInterstitial()
        {
            Chartboost.showInterstitial(CBLocation.HomeScreen);
        }
    }
}
