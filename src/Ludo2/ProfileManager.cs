/*
 * Runs the player profile screen. Start reads progress and personal details from
 * GlobalGameManager, fills the text fields, builds a list of label/value rows and spawns one
 * scroll-view element per row. It then fetches the country and referrer from the server, and locks
 * those inputs when a country name comes back. A new picture comes either from the device gallery
 * or from the avatar popup. Both paths set the shown sprite, store its name, update the shared
 * static sprite and upload it as PNG, and a successful upload saves the returned URL into the
 * personal details.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using UnityEngine.Networking;
using Newtonsoft.Json;

namespace Ludo2
{
    /// <summary>
    /// Screen controller that builds its list rows through the ScrollViewSpawner base and reaches
    /// other screens through their static instances.
    /// </summary>
    public class ProfileManager : ScrollViewSpawner
    {
        /// <summary>
        /// Assigned in Awake, so with several instances the last one to wake is the one other
        /// scripts reach.
        /// </summary>
        public static ProfileManager instance;




        /// <summary>
        /// Row source for the scroll view; list order is display order, and AddElementData only
        /// appends to it.
        /// </summary>
        public List<IdValue> profileElementData = new List<IdValue>();

        public GameObject avatarsPopUP;

        [SerializeField]
        private Image ProfileImage;
        [SerializeField]
        private Text Username;
        public Text Username2;
        public Text mobile_no;
        public Text balance, Winningbalance;
        public Text accountno;

        private PlayerProgressData playerProgressData;
        private PlayerPersonalDetails playerGameDetails;

        /// <summary>
        /// Awake runs before any Start, so other scripts can use instance from their own Start.
        /// </summary>
        private void Awake()
        {
            instance = this;
        }


        private void Start()
        {
            // Start assumes GlobalGameManager.instance and both details objects already exist; a
            // null here stops the rest of Start.
            playerProgressData = GlobalGameManager.instance.GetPlayerProgressData();
            playerGameDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();

            this.Username.text = playerGameDetails.userName;
            this.Username2.text = playerGameDetails.userName;
            mobile_no.text = playerGameDetails.mobileNo;
            this.balance.text = playerGameDetails.coins + "Rs";
            this.Winningbalance.text = playerGameDetails.winWallet + "Rs";
            this.accountno.text = "";

            this.ProfileImage.sprite = GlobalGameManager.userProfileSprite;
            // Only element 0 of the returned level array is used, as the "Level" row.
            float[] playerLevel = Utility.GetUserLevel(this.playerProgressData);

            // Rows must be added before spawning, because SpawnAALLElement reads
            // profileElementData as it stands.
            this.AddElementData(playerLevel);
            this.SpawnAALLElement();


            Debug.LogError("username = " + this.Username.text);
            // The edit panel opens only when the shown username contains the text "USER_12".
            if (this.Username.text.Contains("USER_12"))
            {
                this.Edit_pnl.SetActive(true);
            }

            this.StartCoroutine(this.getcountryname());
        }

        public GameObject Edit_pnl;
        public InputField countryname_edit, referredby_edit;
        /// <summary>
        /// Coroutine that posts the user id, waits for the reply and parses it as
        /// countrynameresponce before touching the inputs.
        /// </summary>
        public IEnumerator getcountryname()
        {
            var form = new WWWForm();
            form.AddField("user_id", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            var request = UnityWebRequest.Post("http://game-server.example:3001/getcountryandreferredby", form);
            yield return request.SendWebRequest();
            Debug.Log("getcountryandreferredby responce = " + request.downloadHandler.text);
            countrynameresponce root = JsonConvert.DeserializeObject<countrynameresponce>(request.downloadHandler.text);

            // Inputs are filled and locked only when success is 1 and the country name has more
            // than two characters, so a two-letter name such as "IN" leaves them editable.
            if (root.success == 1 && root.data.country_name.Length > 2)
            {

                this.countryname_edit.text = root.data.country_name;
                this.referredby_edit.text = root.data.referred_by;

                countryname_edit.interactable = false;
                // Expects a child named BtnEditCountry under the country input; if it is missing,
                // Find returns null and this line throws.
                countryname_edit.transform.Find("BtnEditCountry").GetComponent<Button>().interactable = false;
                referredby_edit.interactable = false;

            }
        }


        /// <summary>
        /// Shape of the country reply; Newtonsoft fills the public fields by matching JSON property
        /// names.
        /// </summary>
        public class countrynameresponce
        {


            public int success;
            public countrydata data;

        }
        public class countrydata
        {public string country_name, referred_by;

        }

        public void choose_pic()
        {
            this.PickImage(1000);
        }

        public void OnClickOnClose()
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu, null);

        }

        /// <summary>
        /// Hides the avatar popup, then opens the gallery; the returned permission value is only
        /// logged.
        /// </summary>
        private void PickImage(int maxSize)
        {
            this.avatarsPopUP.SetActive(false);
            NativeGallery.Permission permission = NativeGallery.GetImageFromGallery((path) =>
            {
                Debug.LogError("Image path: " + path);
                // A null path means no image came back, and nothing changes.
                if (path != null)
                {
                    // Create Texture from selected image
                    Texture2D texture = NativeGallery.LoadImageAtPath(path, maxSize, true, true, false);
                    if (texture == null)
                    {
                        Debug.Log("Couldn't load texture from " + path);
                        return;
                    }


                    Rect rec = new Rect(0, 0, texture.width, texture.height);

                    // Pivot (0,0) is the bottom-left corner and 1 pixel per unit, so an 800x600
                    // image becomes an 800x600-unit sprite.
                    Sprite spriteToUse = Sprite.Create(texture, rec, new Vector2(0, 0), 1);
                    this.ProfileImage.sprite = spriteToUse;
                    // The sprite name is kept in progress data, with an empty string used in place
                    // of null.
                    this.playerProgressData.profilePicture = spriteToUse.name != null ? spriteToUse.name : "";
                    GlobalGameManager.userProfileSprite = spriteToUse;
                    this.StartCoroutine(sendiageprofile(spriteToUse));
                }
            }, "", "image/*");
            Debug.Log("Permission result: " + permission);
        }
        /// <summary>
        /// Makes a CPU-readable copy by blitting the source into a temporary render texture and
        /// reading the pixels back, so a texture that cannot be read directly can still be encoded.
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
            // ReadPixels reads from the active render texture, so the copy is made active here and
            // the previous one is restored afterwards.
            RenderTexture previous = RenderTexture.active;
            RenderTexture.active = renderTex;
            Texture2D readableText = new Texture2D(source.width, source.height);
            readableText.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
            readableText.Apply();
            RenderTexture.active = previous;
            // Temporary render textures are pooled, so the texture must be released or the pool
            // grows.
            RenderTexture.ReleaseTemporary(renderTex);
            return readableText;
        }
        /// <summary>
        /// Uploads the sprite's texture as PNG bytes in a "file" field with "userid", then parses
        /// the reply as profilerespone.
        /// </summary>
        IEnumerator sendiageprofile(Sprite profile)
        {
            WWWForm form = new WWWForm();

            Texture2D texture = profile.texture;
            Debug.Log("readable : " + texture.isReadable);
            Texture2D texture2D = duplicateTexture(texture);
            texture2D.EncodeToJPG();
            texture2D.EncodeToPNG();

            form.AddBinaryData("file", texture2D.EncodeToPNG());
            form.AddField("userid", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            UnityWebRequest www = UnityWebRequest.Post("https://game-server.example:3001/updateimage", form);
            yield return www.SendWebRequest();
            Debug.Log("profile downloadd sended  = " + www.downloadHandler.text);
            var root = JsonConvert.DeserializeObject<profilerespone>(www.downloadHandler.text);
            Debug.Log(root.msg);
            Debug.Log(root.data);
            // Success is recognised only by an exact match on the message text; any other reply
            // leaves imageUrl unchanged.
            if (root.msg == "file saved successfully")
            {
                this.playerGameDetails.imageUrl = root.data;
                // Writes the changed details back so GlobalGameManager holds the new image URL.
                GlobalGameManager.instance.SetPlayerPersonalDetails(this.playerGameDetails);

            }

        }
        class profilerespone
        {
            public string data;
            public string msg;
        }
        /// <summary>
        /// Appends eleven rows without clearing, so a second call would show every row twice. Total
        /// Games is the sum of wins and losses, so 7 wins and 3 losses give 10.
        /// </summary>
        private void AddElementData(float[] playerLevel)
        {
            this.profileElementData.Add(new IdValue() { id = "Player ID", value = this.playerGameDetails.userId });

            this.profileElementData.Add(new IdValue() { id = "Level ", value = playerLevel[0].ToString() });
            this.profileElementData.Add(new IdValue() { id = "Total Games ", value = (this.playerGameDetails.totalLoss + this.playerGameDetails.totalWin).ToString() });

            this.profileElementData.Add(new IdValue() { id = "Total Wins ", value = (this.playerGameDetails.totalWin).ToString() });

            this.profileElementData.Add(new IdValue() { id = "Total Lose ", value = (this.playerGameDetails.totalLoss).ToString() });

            // Both wallet values are added as strings as they are, while the earnings and counts
            // come from GlobalGameManager statics through ToString.
            this.profileElementData.Add(new IdValue() { id = "Deposit Balance ", value = this.playerGameDetails.mainWallet });
            this.profileElementData.Add(new IdValue() { id = "Winning Balance ", value = this.playerGameDetails.winWallet });
            this.profileElementData.Add(new IdValue() { id = "Total earning ", value =GlobalGameManager.total__earning.ToString() });
            this.profileElementData.Add(new IdValue() { id = "Total Referral earning ", value = GlobalGameManager.total_ref_earning.ToString() });
            this.profileElementData.Add(new IdValue() { id = "My Referral Code", value = GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode });
            this.profileElementData.Add(new IdValue() { id = "Total Referral Count ", value = GlobalGameManager.total_referal_count.ToString() });
        }

        /// <summary>
        /// Clears the container first so rows from an earlier spawn do not stay alongside the new
        /// ones.
        /// </summary>
        private void SpawnAALLElement()
        {
            this.ClearContainer();
            this.SpawnElement();
        }
        /// <summary>
        /// This method shares its name with the base spawner method, so the loop calls
        /// base.SpawnElement explicitly to create each element.
        /// </summary>
        private void SpawnElement()
        {
            for (int i = 0; i < this.profileElementData.Count; i++)
            {
                GameObject element = base.SpawnElement();
                // Each spawned element must have children named "ID" and "value" with Text
                // components, or Find returns null and this line throws.
                element.transform.Find("ID").GetComponent<Text>().text = this.profileElementData[i].id;
                element.transform.Find("value").GetComponent<Text>().text = this.profileElementData[i].value;
            }
        }
        /// <summary>
        /// Returns at once while MainMenuController reports the button lock. Otherwise it plays a
        /// click, sets the lock and then acts on the event name.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            if (MainMenuController.instance.ISButtonLock())
            {
                Debug.Log("Button is lock");
                return;
            }

            SoundManager.instance.PlaySound(Sounds.Click);
            MainMenuController.instance.ToggleButtonLock(true);
            switch (eventName)
            {
                case "back":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.PlayerProfileMenu, null);
                    break;
                case "closeAvatar":
                    this.avatarsPopUP.SetActive(false);
                    break;
                case "changePhoto":
                    this.avatarsPopUP.SetActive(true);
                    break;

                case "invite":
                    NativeFunctionalityIntegration.SharedInstance.ShareReferalCode(GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode);
                    break;
                default:
                    // Names not matched above are only logged, and the lock stays set.
                    Debug.LogError("UnHandlled Event found in playerProfileManager = " + eventName);
                    break;
            }
        }

        /// <summary>
        /// Same steps as the gallery path, but it uses the tapped avatar's sprite directly.
        /// </summary>
        public void OnClickOnAvatar(Image avatarImage)
        {
            this.avatarsPopUP.SetActive(false);
            this.ProfileImage.sprite = avatarImage.sprite;
            this.playerProgressData.profilePicture = avatarImage.sprite.name != null ? avatarImage.sprite.name : "";
            GlobalGameManager.userProfileSprite = avatarImage.sprite;
            this.StartCoroutine(sendiageprofile(avatarImage.sprite));
        }

        /// <summary>
        /// Only a download named "profile" with a non-null sprite updates the shared sprite; the
        /// image shown on this screen is not changed.
        /// </summary>
        public void OnImageDownloadComplete(Sprite downloadedSprite, string imageName)
        {
            if (imageName == "profile" && downloadedSprite != null)
            {
                GlobalGameManager.userProfileSprite = downloadedSprite;
            }
        }
    }
/// <summary>
/// One label/value pair, shown as a single row in the profile list.
/// </summary>
public class IdValue
{
    public string id;
    public string value;
}
}
