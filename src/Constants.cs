/// <summary>
/// Texts and addresses the lobby shares.
/// </summary>
public class Constants
{
    public const string PLEASE_LOGIN_MESSAGE = "Please login or register to continue.";

    // Base of the game bundles; the bundle name is appended.
    public const string ASSETS_BASE_PATH = "https://bundles.example/site1/";
}
