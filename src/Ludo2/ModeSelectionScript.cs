/*
 * Handles mode-selection buttons. After the shared lock check, the click sound and setting the
 * lock, "classic" and "quick" set isQuickMode on the shared match details and open colour
 * selection, while "back" returns to the main menu.
 */
using UnityEngine;

namespace Ludo2
{
    public class ModeSelectionScript : MonoBehaviour
    {
        public void OnClickOnButton(string eventName)
        {
            if (MainMenuController.instance.ISButtonLock())
            {
                Debug.Log("Button is lock");
                return;
            }

            SoundManager.instance.PlaySound(Sounds.Click);
            MainMenuController.instance.ToggleButtonLock(true);
            switch (eventName)
            {
                case "back":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                    break;
                case "classic":

                    GlobalGameManager.instance.GetMatchDetails().isQuickMode = false;
                    MainMenuController.instance.ShowScreen(MainMenuScreens.ColorSelection);
                    break;

                case "quick":
                    GlobalGameManager.instance.GetMatchDetails().isQuickMode = true;						
                    MainMenuController.instance.ShowScreen(MainMenuScreens.ColorSelection);
                    break;

                // Unknown event names are only logged as errors.
                default:
                    Debug.LogError("UnHandlled Event found in ModeSelectionScript = " + eventName);
                    break;
            }


        }
    }
}
