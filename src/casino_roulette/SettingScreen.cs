using UnityEngine;

namespace casino_roulette
{
    public class SettingScreen : MonoBehaviour
    {
        public GameObject settingWin;

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void privacyBTN()
        {

        }

        public void supportBTN()
        {

        }

        /// <summary>
        /// Only hides settingWin; nothing is saved here.
        /// </summary>
        public void closeBtn()
        {
            settingWin.SetActive(false);
        }


    }
}
