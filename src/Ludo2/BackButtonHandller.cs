/*
 * Turns the device back key (Escape) into navigation. Update polls for the key each frame. The
 * handler then checks which scene is active and returns early if that scene's UI controller has
 * its button lock set; otherwise it sets the lock and plays a click. Based on the topmost
 * destroyable screen the controller reports, it then shows a parent screen, hands off to a
 * screen-specific manager, or asks to quit. Main menu and in-game flows use separate controllers
 * and screen enums.
 */
using UnityEngine;

namespace Ludo2
{
    public class BackButtonHandller : MonoBehaviour
    {
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickOnBackKey();
            }
        }

        private void OnClickOnBackKey()
        {
            MainMenuScreens destroyableScreen;

            if (GlobalGameManager.instance.GetSceneName() == GameScenes.MainMenu)
            {

                // A set lock stops repeated key presses from stacking navigation while one is
                // already in progress.
                if (MainMenuController.instance.ISButtonLock())
                    return;

                // The lock is set before every branch, including the default one that only logs;
                // this class never clears it.
                MainMenuController.instance.ToggleButtonLock(true);

                destroyableScreen = MainMenuController.instance.GetDestroyableScreen();
                SoundManager.instance.PlaySound(Sounds.Click);
                switch (destroyableScreen)
                {
                    case MainMenuScreens.MainMenu:

                        // On the root screen the key asks for exit confirmation; "Yes" quits the
                        // application and "No" does nothing.
                        MainMenuController.instance.ShowMessage("Are you sure you want to exit?", () =>
                        {
                            Application.Quit();
                        }, () =>
                        {
                        }, "Yes", "No");

                        break;
                    // These top-level screens return straight to the main menu.
                    case MainMenuScreens.ColorSelection:
                    case MainMenuScreens.Settings:
                    case MainMenuScreens.LeaderBoard:
                    case MainMenuScreens.OfflineColorSelection:
                    case MainMenuScreens.LudoMenu:
                    case MainMenuScreens.LocalPlayerSelection:
                        MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                        break;
                    // These screens step back to LudoMenu rather than to the main menu.
                    case MainMenuScreens.AssetStore:
                    case MainMenuScreens.BuddyScreen:
                        MainMenuController.instance.ShowScreen(MainMenuScreens.LudoMenu);
                        break;
                    // Tournament, Message and Registration hand the key to their own manager, and
                    // do nothing when that manager's instance is null.
                    case MainMenuScreens.Tournament:
                        if (TournamentManager.instance != null)
                            TournamentManager.instance.OnClickOnBackButton();
                        break;
                    case MainMenuScreens.PayoutManagement:
                        // While the wallet sub-screen is visible, the wallet manager handles back;
                        // otherwise the payout screen closes to the main menu.
                        if (PayoutManagementScript.instance.walletScreen.activeInHierarchy)
                        {
                            WalletManager.instance.OnClickOnBack();
                        }
                        else
                            MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);

                        break;
                    case MainMenuScreens.KYC:
                    // KYC and TransactionHistory return to the payout screen.
                    case MainMenuScreens.TransactionHistory:
                        MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                        break;
                    case MainMenuScreens.Profile:
                        MainMenuController.instance.ShowScreen(MainMenuScreens.PlayerProfileMenu);
                        break;
                    case MainMenuScreens.PlayerProfileMenu:
                        // The profile menu's own handler gets the key when it exists; without it
                        // the key falls back to the main menu.
                        if (PlayerProfileMenuHandller.instance != null)
                            PlayerProfileMenuHandller.instance.OnClickOnBackKey();
                        else
                            MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                        break;
                    case MainMenuScreens.Message:
                        if (MessageScript.instance != null)
                            MessageScript.instance.ExecuteDefaultMethod();
                        break;
                    case MainMenuScreens.Registration:
                        if (RegistrationManager.instance != null)
                            RegistrationManager.instance.OnClickOnBackButtonForRegistrationScreens();
                        break;
                    default:
                        Debug.Log("cannot use backKey here ");
                        break;
                }
            }
            else
            {
                // The in-game flow mirrors the main menu one, using InGameUiManager's lock and
                // screen tracking.
                if (InGameUiManager.instance.ISButtonLock())
                    return;

                InGameUiManager.instance.ToggleButtonLock(true);
                SoundManager.instance.PlaySound(Sounds.Click);
                InGameScreens inGameScreenName = InGameUiManager.instance.GetDestroyableScreen();
                switch (inGameScreenName)
                {
                    // Overlay panels are simply destroyed by name.
                    case InGameScreens.JoinRequest_msg:
                    case InGameScreens.Gift:
                    case InGameScreens.Chat:
                    case InGameScreens.Settings:
                        InGameUiManager.instance.DestroyOldScreen(inGameScreenName);
                        break;
                    // Back on the winner screen leaves the match and loads the main menu at
                    // LudoMenu.
                    case InGameScreens.WinnerScreen:
                        InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                        break;
                    case InGameScreens.PlayWithFriends:
                        // With no play-with-friends manager present, the key leaves for LudoMenu
                        // directly.
                        if (PlayWithFriendsModeManager.instance != null)
                            PlayWithFriendsModeManager.instance.OnClickOnBackKey();
                        else
                            InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                        break;
                    case InGameScreens.Message:
                        if (MessageScript.instance != null)
                            MessageScript.instance.ExecuteDefaultMethod();
                        break;
                    default:
                        Debug.Log("cannot use backKey here inGameScreenName " + inGameScreenName);
                        break;
                }
            }
        }
    }
}
