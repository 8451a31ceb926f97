/// <summary>
/// ChangePassword payload; every field is a string.
/// </summary>
[System.Serializable]
public class ChangePasswordData
{
    public string userId;
    public string oldPassword;
    public string newPassword;
    public string confirmPassword;
}
