/*
 * Shows the player's picture, name and mobile number in the UI, and uploads a newly chosen
 * picture. setprofile swaps the shown sprite at once, then starts a coroutine that makes a
 * readable copy of the sprite's texture, encodes it as PNG and posts it with the user id as a
 * form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace fruit_dagger
{
    public class profile_manager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so other scripts can reach the component once it has woken.
        /// </summary>
        public static profile_manager instance;
        public Image profile;
        public Text  name, mobile;
        private void Awake()
        {
            instance = this;
        }
        void Start()
        {
            profile.sprite = GlobalGameManager.userProfileSprite;
            name.text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
            mobile.text = GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo;
        }
        /// <summary>
        /// Copies a texture even when its pixels can't be read on the CPU, by drawing it into a
        /// temporary render texture and reading that back.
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
            // ReadPixels reads from the active render texture, so the old one is saved here and
            // restored afterwards.
            RenderTexture previous = RenderTexture.active;
            RenderTexture.active = renderTex;
            Texture2D readableText = new Texture2D(source.width, source.height);
            readableText.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
            readableText.Apply();
            RenderTexture.active = previous;
            RenderTexture.ReleaseTemporary(renderTex);
            return readableText;
        }
        public void setprofile(Sprite sprite)
        {
            profile.sprite = sprite;
            StartCoroutine(sendiageprofile(sprite));
        }
        IEnumerator sendiageprofile(Sprite profile)
        {
            WWWForm form = new WWWForm();
            // Takes the sprite's whole texture, not only the sprite's rectangle within it.
            Texture2D source = profile.texture;
            Debug.Log("readable : " + (source.isReadable));
            Texture2D readableText = duplicateTexture(source);

            var bytes = readableText.EncodeToJPG();
            var btt = readableText.EncodeToPNG();
            form.AddBinaryData("file", readableText.EncodeToPNG());
            form.AddField("userid", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);

            UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post("https://game-server.example:3001/updateimage", form);
            // The coroutine resumes once the request has finished.
            yield return www.SendWebRequest();
            Debug.Log("profile downloadd sended  = " + www.downloadHandler.text);
        }
        // Update is called once per frame
        void Update()
        {

        }
    }
}
