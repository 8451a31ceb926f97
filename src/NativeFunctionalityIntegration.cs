using System;
using UnityEngine;

/// <summary>
/// The app's bridge to the phone: gallery pick, share sheet, toast and web pages. One shared
/// instance serves every caller.
/// </summary>
public class NativeFunctionalityIntegration
{
    public static NativeFunctionalityIntegration _instance = new NativeFunctionalityIntegration();

    public static NativeFunctionalityIntegration SharedInstance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Opens the gallery; the picked image comes back as a sprite named imageName. Nothing comes
    /// back when the player closes the gallery without picking or the image cannot be read.
    /// </summary>
    public void LoadImageFromGallary(Action<Sprite> callBackMethod, string imageName)
    {
        NativeGallery.GetImageFromGallery((path) =>
        {
            if (path == null)
            {
                return;
            }
            // Kept readable, because the callers encode the picture to PNG before uploading it.
            Texture2D texture = NativeGallery.LoadImageAtPath(path, -1, false);
            if (texture == null)
            {
                Debug.LogError("Couldn't load texture from " + path);
                return;
            }
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = imageName;
            if (callBackMethod != null)
            {
                callBackMethod(sprite);
            }
        });
    }

    public void showToastMessage(string message)
    {
        Debug.Log("Toast: " + message);
    }

    public void OpenWebView(string url)
    {
        Application.OpenURL(url);
    }

    /// <summary>
    /// Pages open outside the app (OpenWebView), so there is no view of ours to close.
    /// </summary>
    public void CloseWebView()
    {
    }

    public void ShareReferalCode(string referralCode)
    {
        new NativeShare().SetText("Use my referral code " + referralCode + " to join " + GameConstants.GAME_PORTAL_URL).Share();
    }

    public void ShareRoomCode(string roomCode)
    {
        new NativeShare().SetText("Join my table with the room code " + roomCode).Share();
    }
}
