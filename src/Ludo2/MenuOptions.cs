/*
 * Handles button events for an options screen: when the shared menu lock is free, it plays a
 * click, sets the lock, and returns to the main menu on "back".
 */
using UnityEngine;

namespace Ludo2
{
    public class MenuOptions : MonoBehaviour
    {
        void Start()
        {

        }

        public void OnClickOnButton(string eventName)
        {
            if (MainMenuController.instance.ISButtonLock())
            {
                return;
            }

            SoundManager.instance.PlaySound(Sounds.Click);
            MainMenuController.instance.ToggleButtonLock(true);
            if (eventName == "back")
            {
                MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
            }
        }
    }
}
