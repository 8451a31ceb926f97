using UnityEngine;

namespace casino_roulette
{
    public class FacebookScript : MonoBehaviour
    {
        void Awake()
        {


        }
        private void SetInit()
        {

        }
        /// <summary>
        /// With timeScale at 0, physics and WaitForSeconds stop until focus returns and the scale
        /// goes back to 1.
        /// </summary>
        private void onHidenUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                // Pause the game - we will need to hide
                Time.timeScale = 0;
            }
            else
            {
                // Resume the game - we're getting focus again
                Time.timeScale = 1;
            }
        }
        public void FBLogin()
        {
        }
        private void DealWithFbMenus(bool isLoggedIn)
        {

        }
    }
}
