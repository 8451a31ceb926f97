/*
 * Toggles game audio on and off from a button and swaps the button's icon to match. The choice is
 * kept in PlayerPrefs under GameVolume so it persists between runs. A stored 1 means muted and 2
 * means sound on; a missing key is first set to 2.
 */
using UnityEngine;
using UnityEngine.UI;

namespace fruit_dagger
{
    public class SetVolumeButton : MonoBehaviour
    {
        public Sprite MuteSprite, UnMuteSprite;

        private Image thisImage;

        private Button thisButton;

        private int volume;

        void Start()
        {
            thisImage = GetComponent<Image>();
            thisButton = GetComponent<Button>();

            if(!PlayerPrefs.HasKey("GameVolume"))
            {
                PlayerPrefs.SetInt("GameVolume", 2);
            }

            volume = PlayerPrefs.GetInt("GameVolume");

            SetImageSprite();
        }

        public void VolumeButtonClicked()
        {
            Debug.Log("getting volume call" + volume);
            // Both checks read the local volume, not the value just written. So a click from 1
            // writes 2 and the second check does not flip it back.
            if(volume==1)
            {
                PlayerPrefs.SetInt("GameVolume", 2);
            }
            if(volume==2)
            {
                PlayerPrefs.SetInt("GameVolume", 1);
            }

            volume = PlayerPrefs.GetInt("GameVolume");
            SetImageSprite();
        }

        /// <summary>
        /// Any value other than 1 or 2 leaves both the listener volume and the sprite unchanged.
        /// </summary>
        void SetImageSprite()
        {
            if(volume==1)
            {
                AudioListener.volume = 0;
                thisImage.sprite = MuteSprite;
            }
            if (volume == 2)
            {
                AudioListener.volume = 1;
                thisImage.sprite = UnMuteSprite;
            }
        }
    }
}
