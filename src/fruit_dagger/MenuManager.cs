/*
 * Backs the main menu. On Start it fills the profile picture, name and coin balance from
 * GlobalGameManager and shows an interstitial ad. Its button handlers each store a PlayMode
 * number, which GameManager.Start reads in the next scene, and then load a scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace fruit_dagger
{
    public class MenuManager : MonoBehaviour
    {
        #region SinglentonAndAwake
        public GameObject StorePanel;
        public static MenuManager instance;
        public Text Name_txt, coin_txt;
        public Image profile;
        private void Awake()
        {
            instance = this;
        }
        #endregion

        private void Start()
        {
            profile.sprite = GlobalGameManager.userProfileSprite;
            AdsManager.instance.ShowInterstitial();
            Name_txt.text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
            coin_txt.text = GlobalGameManager.instance.GetPlayerPersonalDetails().coins;

        }
        /// <summary>
        /// Repeats Start's refresh, ad included, so the labels pick up the latest profile details.
        /// </summary>
        public void referesh_wallet()
        {
            profile.sprite = GlobalGameManager.userProfileSprite;
            AdsManager.instance.ShowInterstitial();
            Name_txt.text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
            coin_txt.text = GlobalGameManager.instance.GetPlayerPersonalDetails().coins;
        }
        private void Update()
        {

        }
        #region PlayModes
        public void PlayeArcade()
        {
            // Arcade and classic share scene 2, and the stored 1 or 2 tells GameManager which mode
            // to set up.
            PlayerPrefs.SetInt("PlayMode", 1);
            SceneManager.LoadScene(2);
        }
        public void PlayeClassic()
        {
            PlayerPrefs.SetInt("PlayMode", 2);
            SceneManager.LoadScene(2);
        }
        public void PlayeClassicmultiplayer()
        {
            PlayerPrefs.SetInt("PlayMode", 4);
            SceneManager.LoadScene(4);
        }
        public void PlayeClassicTournament()
        {

            // Loads the same scene as classic multiplayer, and GameManager.Start sets it up for 5
            // as for 4.
            PlayerPrefs.SetInt("PlayMode", 5);
            SceneManager.LoadScene(4);
        }
        public void logout() {
            // Wipes every PlayerPrefs key, including PlayMode and all data saved through
            // PlayerPrefsData, before returning to scene 1.
            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene(1);
        }
        IEnumerator exit_to_mainscene() { 
         // The delay counts scaled time, and the coroutine runs on this object, so it stops if the
         // menu object is disabled first.
         yield return new WaitForSeconds(0.1f);
            SceneManager.LoadScene(1);
        }
        public void exit_to_main_menu()
        {
            StartCoroutine(exit_to_mainscene());
        }
        public void Pla2PlayerSplitScreen()
        {
            // PlayMode is written after LoadScene. Unity completes the load on the next frame,
            // before the new scene's GameManager.Start reads the value.
            SceneManager.LoadScene(3);
            PlayerPrefs.SetInt("PlayMode", 3);
            AdsManager.instance.ShowInterstitial();
            Ads_Man.ShowInterstitial();
        }
        #endregion
        public void OpenStorePanel(bool x)
        {
            // The same handler opens and closes the store, so both directions show ads.
            StorePanel.SetActive(x);
            AdsManager.instance.ShowInterstitial();
            Ads_Man.ShowInterstitial();
        }
    }
}
