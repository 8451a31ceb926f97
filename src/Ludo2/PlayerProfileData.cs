using UnityEngine;

namespace Ludo2
{
    /// <summary>
    /// An opponent's picture, kept by user id once downloaded.
    /// </summary>
    [System.Serializable]
    public class PlayerProfileData
    {
        public string userId;
        public Sprite userProfile;
    }
}
