/*
 * Waits two seconds on start. If consent was already recorded, it creates the ads manager and
 * loads the next scene in build order; otherwise it shows the consent menu. Pressing a consent
 * option stores the choice and runs the same check again, which then passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace fruit_dagger
{
    public class GDPRConsent : MonoBehaviour
    {
        public GameObject adsManager;
        public GameObject gdprMenu;

        public bool resetAll;

        void Start()
        {
            StartCoroutine(splash());

        }

        IEnumerator splash()
        {     

            yield return new WaitForSeconds(2f);

            InitializationGDPR();
        }
        void InitializationGDPR()
        {
            if (PlayerPrefs.GetInt("GDPR") == 3)
            {
                Instantiate(adsManager);

                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
            else
            {
                gdprMenu.SetActive(true);

            }
        }
        public void SetGdprConsentValue(int val)
        {
            PlayerPrefs.SetInt("GDPRConsent", val);

            // The value 3 under GDPR marks that a choice was made. InitializationGDPR checks only
            // this key, not the stored consent value.
            PlayerPrefs.SetInt("GDPR", 3);

            InitializationGDPR();
        }
    }
}
