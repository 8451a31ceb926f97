/*
 * Lets the player set a profile picture from the device gallery or from a built-in avatar list.
 * The picture is uploaded as a PNG in a form post along with the user id. Both paths run through
 * sendiageprofile, which first makes a readable copy of the texture. On a success reply,
 * sendiageprofile shows the picture in the profile panel, refreshes the main menu and hides this
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Newtonsoft.Json;
using static avatar_controller;

public class avatar_controller : MonoBehaviour
{
    public Sprite[] avatar_sprites;

    public void OnClickOnProfile()
    {
        string path = "profileImage";
        NativeFunctionalityIntegration.SharedInstance.LoadImageFromGallary(OnImageLoadedFromGallary, path);
    }

    /// <summary>
    /// The picked texture is stored globally before the upload, so it stays set even if the server
    /// rejects it.
    /// </summary>
    private void OnImageLoadedFromGallary(Sprite image)
    {
        GlobalGameManager.playerProfileImage = image.texture;
        StartCoroutine(sendiageprofile(image));

    }
    IEnumerator sendiageprofile(Sprite profile)
    {
        WWWForm from = new WWWForm();

        Texture2D texture = profile.texture;
        Debug.Log("readable : " + texture.isReadable);

        // The source may not be CPU-readable, and EncodeToPNG needs a readable texture, so a copy
        // is made through the GPU first.
        Texture2D newTextures = duplicateTexture(texture);

        byte[] Bytes1 = newTextures.EncodeToJPG();
        byte[] bytes2 = newTextures.EncodeToPNG();

        from.AddBinaryData("file", newTextures.EncodeToPNG());


        from.AddField("userid", GlobalGameManager.USER_ID);


        UnityWebRequest www = UnityWebRequest.Post("https://admin-server.example:3001/updateimage", from);
        yield return www.SendWebRequest();
        Debug.Log("profile downloadd sended  = " + www.downloadHandler.text);
        profilerespone profile_respon = JsonConvert.DeserializeObject<profilerespone>(www.downloadHandler.text);

        Debug.Log(profile_respon.msg);
        Debug.Log(profile_respon.data);

        // Success depends on an exact text match of msg. Any other reply text is shown to the
        // player in an OK dialog.
        if (profile_respon.msg == "file saved successfully")
        {
            PlayerProfileManager.instance.profileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture = textureFromSprite(profile);
            GlobalGameManager.playerProfileImage = (Texture2D)PlayerProfileManager.instance.profileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture;

            MainMenuController.instance.UpdateUserProfile();
            MainMenuController.instance.UpdateAllText();
            this.gameObject.SetActive(false);
        }
        else
        {
            MainMenuController.instance.ShowMessage(profile_respon.msg, null, "OK");
        }

    }
    [Serializable]
    public class profilerespone
    {
        public string data;
        public string msg;
    }
    /// <summary>
    /// When the sprite's width differs from its texture's width, as for a sprite packed in an
    /// atlas, its textureRect pixels are copied into a new texture. For example, a 128x128 sprite
    /// in a 1024-wide atlas gives a new 128x128 texture. Only widths are compared, and otherwise
    /// the shared texture itself is returned.
    /// </summary>
    public static Texture2D textureFromSprite(Sprite sprite)
    {
        if (sprite.rect.width != sprite.texture.width)
        {
            Texture2D newText = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
                                                         (int)sprite.textureRect.y,
                                                         (int)sprite.textureRect.width,
                                                         (int)sprite.textureRect.height);
            newText.SetPixels(newColors);
            newText.Apply();
            return newText;
        }
        else
            return sprite.texture;
    }
    /// <summary>
    /// Blits into a temporary render texture and reads it back with ReadPixels while it is the
    /// active target. It then restores the previous active target and releases the temporary.
    /// </summary>
    Texture2D duplicateTexture(Texture2D source)
    {
        RenderTexture renderTex = RenderTexture.GetTemporary(
                    source.width,
                    source.height,
                    0,
                    RenderTextureFormat.Default,
                    RenderTextureReadWrite.Linear);

        Graphics.Blit(source, renderTex);
        RenderTexture previous = RenderTexture.active;
        RenderTexture.active = renderTex;
        Texture2D readableText = new Texture2D(source.width, source.height);
        readableText.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
        readableText.Apply();
        RenderTexture.active = previous;
        RenderTexture.ReleaseTemporary(renderTex);
        return readableText;
    }
    void Start()
    {

    }
    /// <summary>
    /// image indexes avatar_sprites and must be within its bounds.
    /// </summary>
    public void click_avatar_image(int image)
    {
        StartCoroutine(sendiageprofile(avatar_sprites[image]));
    }
    // Update is called once per frame
    void Update()
    {

    }
}
