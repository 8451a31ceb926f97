/*
 * Runs the in-game settings panel. Start fetches the shared SettingsData, wires each button to a
 * toggle handler and syncs the on/off sprites through UpdateData. Every toggle flips one flag,
 * swaps its sprite and then calls SaveSettingsAndApply, which stores the data in GlobalGameManager
 * and refreshes the sound manager. The vibration toggle also pushes its new value to SoundManager,
 * and the chat toggle raises the chat event, both before saving.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Ludo2
{
    public class SetingsInGame : MonoBehaviour
    {
        SettingsData settingsData;
        public Button musicButton, notificationButton, vibrationButton, BackButton, gameChatButton;
        public Image musicImage, notification, vibration, gameChat;
        public Sprite onSprite, offSprite;

        private void Start()
        {
            // All handlers mutate this same object, so Start must run before any button is
            // clicked.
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
            BackButton.onClick.AddListener(() =>
            {
                OnCLickOnBack();
            });
            UpdateData();
        }

         void OnCLickOnBack()
        {
            // Closing the panel destroys it; changes are already saved by each toggle.
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.Settings);
        }

     void OnClickOnGameChat()
        {
            settingsData.gameChat = !settingsData.gameChat;
          // The event is raised after the flag is flipped, so listeners see the new value.
          settingsData.CallChatEVent();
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
        /// <summary>
        /// Every toggle passes through here, so the stored settings and the sound manager's state
        /// are updated after each click.
        /// </summary>
        void SaveSettingsAndApply()
        {
            GlobalGameManager.instance.SetSettingsData(settingsData);

            SoundManager.instance.UpdateSounds(true);
        }
        /// <summary>
        /// Mirrors the four saved flags onto their sprites once at start-up, so the panel opens
        /// showing the current state.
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
        }
        void OnclickNotification()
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
        void OnclickMusic()
        {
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
        void OnClickOnVirbation()
        {
            settingsData.vibration = !settingsData.vibration;
            if (settingsData.vibration)
            {
                 vibration.sprite = onSprite;
            }
            else
            {
                vibration.sprite = offSprite;
            }

            // Vibration is applied to SoundManager directly, before the shared save-and-refresh
            // step.
            SoundManager.instance.SetVibrate(settingsData.vibration);
            SaveSettingsAndApply();
        }
    }
}
