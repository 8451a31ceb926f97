namespace Ludo2
{
    /// <summary>
    /// What a Facebook or Google sign-in hands to RegistrationManager.OnSocialLoginCompleted.
    /// </summary>
    [System.Serializable]
    public class SocialRegistrationDTO
    {
        public bool _isFB;
        public string userId;
        public string email;
        public string name;
        public string profileurl;
    }
}
