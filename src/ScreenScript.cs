using UnityEngine;

/// <summary>
/// On every screen prefab of the lobby, the rummy table and the registration flow. screenCategory
/// says which enum names the screen; GetScreenType returns that enum's value as an int, so each
/// caller casts it to its own enum (ScreenType, InGameScreens or RegistrationScreens).
/// </summary>
public class ScreenScript : MonoBehaviour
{
    public UIHandllerScreen screenCategory;
    public ScreenType mainMenuScreen;
    public InGameScreens inGameScreen;
    public RegistrationScreens registrationScreen;
    private bool isHidingScreen;

    /// <summary>
    /// Showing switches the screen on. Hiding marks it as hiding, then destroys it, or only
    /// switches it off when isAvoidDestroy is set.
    /// </summary>
    public void ToggleScreen(bool isShow, bool isAvoidDestroy = false)
    {
        if (isShow)
        {
            isHidingScreen = false;
            gameObject.SetActive(true);
            return;
        }

        isHidingScreen = true;
        if (isAvoidDestroy)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public bool IsHiding()
    {
        return isHidingScreen;
    }

    public int GetScreenType()
    {
        switch (screenCategory)
        {
            case UIHandllerScreen.InGame:
                return (int)inGameScreen;
            case UIHandllerScreen.Registration:
                return (int)registrationScreen;
            default:
                return (int)mainMenuScreen;
        }
    }
}
