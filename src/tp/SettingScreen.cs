/*
 * Drives a settings panel. On start it sets three UI toggles from MusicManager's 1/0 music, sound
 * and vibration flags, and each On-handler flips one flag together with its toggle.
 * OnClickOnSettings separately flips an entry in the GlobalGameManager settings array, saves it
 * back and, for index 0, switches background music. The remaining handlers open a page in the
 * in-app browser or hide the settings window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace tp
{
    public class SettingScreen : MonoBehaviour
    {
        public GameObject settingWin;
        public UnityEngine.UI.Toggle tmusic, tsound, tvibration;

        /// <summary>
        /// Fetched in Start, so OnClickOnSettings relies on Start having run before any click
        /// arrives.
        /// </summary>
        SettingsData settingData;
        // Start is called before the first frame update
        void Start()
        {
            settingData = GlobalGameManager.instance.GetSettingsData();
            // Music only turns its toggle off here and never on, so tmusic keeps its Inspector
            // state when IsMusic is 1; sound and vibration are set both ways.
            if (MusicManager.Instance.IsMusic != 1)
            {
                tmusic.isOn = false;
            }
            if (MusicManager.Instance.IsSound == 1)
            {
                tsound.isOn = true;
            }
            else
            {
                tsound.isOn = false;
            }

            if (MusicManager.Instance.IsVibration == 1)
            {
                tvibration.isOn = true;
            }
            else
            {
                tvibration.isOn = false;
            }
        }

        public void OnClickOnSettings(int settingsIndex)
        {


            Debug.Log(EventSystem.current.currentSelectedGameObject.name + "setting index " + settingsIndex);

            // A click coming from the back button leaves the settings untouched and plays no click
            // sound.
            if ("back_btn" == EventSystem.current.currentSelectedGameObject.name)
            {
                return;
            }

            // Inverts the flag at settingsIndex and writes the whole settings object back; index 0
            // also drives background music, e.g. true becomes false and ToggleBgMusic(false) is
            // called.
            settingData.settings[settingsIndex] = !settingData.settings[settingsIndex];
            GlobalGameManager.instance.SetSettingsData(settingData);

            if (settingsIndex == 0)
            {
                SoundManager.instance.ToggleBgMusic(settingData.settings[0]);
            }
            SoundManager.instance.PlayClickSound();

        }


        public void OntSound()
        {
            if (MusicManager.Instance.IsSound == 1)
            {
                tsound.isOn = false;
                MusicManager.Instance.IsSound = 0;
            }
            else
            {
                tsound.isOn = true;
                MusicManager.Instance.IsSound = 1;
            }
        }
        public void OntVibration()
        {
            if (MusicManager.Instance.IsVibration == 1)
            {
                tvibration.isOn = false;

                MusicManager.Instance.IsVibration = 0;
            }
            else
            {
                tvibration.isOn = true;

                MusicManager.Instance.IsVibration = 1;
            }
        }
        public void OntMusic()
        {

            print(MusicManager.Instance.IsMusic);
            if (MusicManager.Instance.IsMusic == 1)
            {
                tmusic.isOn = false;

                MusicManager.Instance.IsMusic = 0;
            }
            else
            {
                tmusic.isOn = true;

                MusicManager.Instance.IsMusic = 1;
            }
        }

        public void privacyBTN()
        {
            InAppBrowser.OpenURL("http://cardgame.example/");
        }

        public void supportBTN()
        {
            InAppBrowser.OpenURL("http://cardgame.example/");
        }

        public void closeBtn()
        {
            settingWin.SetActive(false);
        }
    }
}
