/*
 * Pages through the how-to-play content by moving a scrollbar in steps of 0.125, so going from 0
 * to 1 takes eight Next presses. Button events share the main menu's click lock and click sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2 {
    public class HotToPlayScript : MonoBehaviour {
        public Scrollbar screenBar;
        public float nextIncreaseValue = 0.125f;

        /// <summary>
        /// Sets the shared button lock before dispatching, and unknown event names are logged as
        /// errors.
        /// </summary>
        public void OnClickOnButton(string eventName) {
            if (MainMenuController.instance.ISButtonLock()) {
                Debug.Log("Button is lock");
                return;
            }

            SoundManager.instance.PlaySound(Sounds.Click);

            MainMenuController.instance.ToggleButtonLock(true);
            switch (eventName) {
                case "back":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                    break;
                case "Next":
                    NextPage();
                    break;
                case "Pre":
                    PrevioudPage();
                    break;
                default:
                    Debug.LogError("UnHandlled Event found in HowtoPlay = " + eventName);
                    break;
            }
        }

        /// <summary>
        /// Unity clamps Scrollbar.value to 0..1, so a step past either end stops at the limit.
        /// </summary>
        void NextPage() {
            if (screenBar.value < 1f)
                screenBar.value += 0.125f;
        }

        void PrevioudPage() {
            if (screenBar.value > 0f)
                screenBar.value -= 0.125f;
        }
    }
}
