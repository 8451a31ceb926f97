/*
 * Drives a settings panel with four sprite toggles (music, notifications, vibration, game chat)
 * and three tick toggles, plus two links, a referral share, back navigation and two logout paths.
 * Start fetches one settings object from GlobalGameManager, wires each button's click to a
 * handler, then paints the current values through UpdateData. Each toggle handler flips one field
 * on that held object, updates only its own image or tick, and calls SaveSettingsAndApply.
 * SaveSettingsAndApply hands the whole object back to GlobalGameManager and asks SoundManager to
 * refresh. The handlers rely on Start having loaded settingsData first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Ludo2
{
    public class KhiladiSettings : MonoBehaviour
    {
        /// <summary>
        /// Settings object fetched once in Start. Every toggle changes a field on it and then
        /// passes the whole object back through SaveSettingsAndApply.
        /// </summary>
        SettingsData settingsData;

        public Image musicImage, notification, vibration, gameChat;
        /// <summary>
        /// One pair of sprites shared by all four image toggles: onSprite shows a true value and
        /// offSprite shows a false one.
        /// </summary>
        public Sprite onSprite, offSprite;

        public Button musicButton, notificationButton, vibrationButton, gameChatButton;
        public Button OnlineStatus, BuddyRequest, FriendsNotification, FacebookLogout, BackButton;
        /// <summary>
        /// These are shown or hidden straight from the OnlineStatus, BuddyRequest and
        /// FriendsNotification values instead of swapping sprites.
        /// </summary>
        public GameObject statusTick, buddyTick, friendsTick;

        private void Start()
        {
            // This must run before UpdateData and before any click, since both read this field.
            settingsData = GlobalGameManager.instance.GetSettingsData();

            musicButton.onClick.AddListener(() =>
            {
                OnclickMusic();
            });

            notificationButton.onClick.AddListener(() =>
            {
                OnclickNotification();
            });

            vibrationButton.onClick.AddListener(() =>
            {
                OnClickOnVirbation();
            });

            gameChatButton.onClick.AddListener(() =>
            {
                OnClickOnGameChat();
            });

            OnlineStatus.onClick.AddListener(() =>
            {
                OnClickOnOnlineSTatus();
            });

            BuddyRequest.onClick.AddListener(() =>
            {
                OnClickOnBuddyRequest();
            });

            FriendsNotification.onClick.AddListener(() =>
            {
                OnClickOnFriendsNotification();
            });

            FacebookLogout.onClick.AddListener(() =>
            {
                OnClickOnFacebookLogout();
            });



            BackButton.onClick.AddListener(() =>
            {
                OnCLickOnBack();
            });

            // Brings the toggle sprites and the three ticks in line with the
            // loaded values before any click.
            UpdateData();
        }

        /// <summary>
        /// Opens the terms page through Application.OpenURL.
        /// </summary>
        public void tandc()
        {
            Application.OpenURL("https://ludo-app.example/termsconditions");
        }

        public void pp()
        {
            Application.OpenURL("https://ludo-app.example/privacypolicy");
        }

        public void shareroomcode()
        {
            // Passes the player's referral code from the personal details to the native share
            // helper.
            NativeFunctionalityIntegration.SharedInstance.ShareReferalCode(GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode);
        }
        private void OnCLickOnBack()
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.LudoMenu, null);
        }

        /// <summary>
        /// Logs out and returns to the login sub-screen but, unlike logout, leaves PlayerPrefs as
        /// they are.
        /// </summary>
        private void OnClickOnFacebookLogout()
        {
            GlobalGameManager.instance.LogOut();

            MainMenuController.instance.ShowRegistrionSubScreen(RegistrationScreens.Login);
        }
        public void logout()
        {
            GlobalGameManager.instance.LogOut();
            
            MainMenuController.instance.ShowRegistrionSubScreen(RegistrationScreens.Login);
            // Runs after the screen change and wipes every key stored in PlayerPrefs.
            PlayerPrefs.DeleteAll();
        }


        /// <summary>
        /// Sets every control from settingsData in one pass. The click handlers repeat only their
        /// own part of this mapping, so a new setting needs a branch both here and in its handler.
        /// </summary>
        void UpdateData()
        {
            if (settingsData.isMusicOn)
            {
                musicImage.sprite = onSprite;
            }
            else
            {
                musicImage.sprite = offSprite;
            }

            if (settingsData.notification)
            {
                notification.sprite = onSprite;
            }
            else
            {
                notification.sprite = offSprite;
            }

            if (settingsData.vibration)
            {
                vibration.sprite = onSprite;
            }
            else
            {
                vibration.sprite = offSprite;
            }

            if (settingsData.gameChat)
            {
                gameChat.sprite = onSprite;
            }
            else
            {
                gameChat.sprite = offSprite;
            }

            statusTick.SetActive(settingsData.OnlineStatus);
            buddyTick.SetActive(settingsData.BuddyRequest);
            friendsTick.SetActive(settingsData.FriendsNotification);
        }

        /// <summary>
        /// Tick toggles flip the flag, show or hide the tick to match, then save. The BuddyRequest
        /// and FriendsNotification handlers repeat the same three steps.
        /// </summary>
        private void OnClickOnOnlineSTatus()
        {
            settingsData.OnlineStatus = !settingsData.OnlineStatus;
            statusTick.SetActive(settingsData.OnlineStatus);
            SaveSettingsAndApply();
        }

        private void OnClickOnBuddyRequest()
        {
            settingsData.BuddyRequest = !settingsData.BuddyRequest;
            buddyTick.SetActive(settingsData.BuddyRequest);
            SaveSettingsAndApply();
        }

        private void OnClickOnFriendsNotification()
        {
            settingsData.FriendsNotification = !settingsData.FriendsNotification;
            friendsTick.SetActive(settingsData.FriendsNotification);
            SaveSettingsAndApply();
        }

        private void OnClickOnGameChat()
        {
            settingsData.gameChat = !settingsData.gameChat;

            if (settingsData.gameChat)
            {
                gameChat.sprite = onSprite;
            }
            else
            {
                gameChat.sprite = offSprite;
            }

            SaveSettingsAndApply();
        }

        private void OnclickNotification()
        {
            settingsData.notification = !settingsData.notification;

            if (settingsData.notification)
            {
                notification.sprite = onSprite;
            }
            else
            {
                notification.sprite = offSprite;
            }

            SaveSettingsAndApply();
        }

        /// <summary>
        /// Called after every toggle. It stores the whole settingsData with GlobalGameManager first
        /// and only then calls SoundManager.UpdateSounds(false).
        /// </summary>
        void SaveSettingsAndApply()
        {
            GlobalGameManager.instance.SetSettingsData(settingsData);
            SoundManager.instance.UpdateSounds(false);
        }

        private void OnclickMusic()
        {
            // Flip first, then choose the sprite from the new value; for example, true becomes
            // false and offSprite is shown.
            settingsData.isMusicOn = !settingsData.isMusicOn;

            if (settingsData.isMusicOn)
            {
                musicImage.sprite = onSprite;
            }
            else
            {
                musicImage.sprite = offSprite;
            }

            SaveSettingsAndApply();
        }

        private void OnClickOnVirbation()
        {
            settingsData.vibration = !settingsData.vibration;

            if (settingsData.vibration)
            {
                try
                {
                    vibration.sprite = onSprite;
                }
                catch { }
               
            }
            else
            {
                vibration.sprite = offSprite;
            }

            // Vibration is the only toggle that also pushes its new value to SoundManager
            // directly, before the save and the general UpdateSounds call.
            SoundManager.instance.SetVibrate(settingsData.vibration);

            SaveSettingsAndApply();
        }
    }
}
