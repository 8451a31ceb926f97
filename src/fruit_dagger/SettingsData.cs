using UnityEngine;

namespace fruit_dagger
{
    [System.Serializable]
    public class SettingsData
    {
        public bool isMusicOn;
        public bool isSfxOn;

        public bool notification; //push notification
        public bool vibration; // vibration

        public bool gameChat;

        public bool FriendsNotification; // buddy request to me
        public bool BuddyRequest; // request to add buddy 
        public bool OnlineStatus; // online status

        public delegate void OnChatChange(bool gameChat);
        /// <summary>
        /// The event is static, so subscribers hear every instance. Nothing raises it on its own;
        /// callers must call CallChatEVent.
        /// </summary>
        public static event OnChatChange OnChatOnEvent;

        public void CallChatEVent()
        {
            OnChatOnEvent?.Invoke(gameChat);
        }
     }
}
