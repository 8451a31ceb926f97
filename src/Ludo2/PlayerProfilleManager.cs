/*
 * Shows the player's profile from the details held by GlobalGameManager and lets the player edit
 * the name, email and mobile number and pick an avatar. Start reads the personal and progress
 * details once into fields and fills the screen. Button events pass through a shared button lock
 * held by MainMenuController. A profile update is checked locally and sent to the server. Only a
 * reply reporting success writes the edited values and the progress data, including any avatar
 * picked meanwhile, back to GlobalGameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.SceneManagement;
using DG.Tweening;


namespace Ludo2{
public class PlayerProfilleManager : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject avatarsPopUP;
    public InputField userNameFiled,emailidField,mobileNo;
    public Text winMatchesText,loseMatches,coinText,referCodeText,levelText,winAmountText;
    public Image levelBar,userProfileImage;
    PlayerPersonalDetails playerPersonalDetails;
    PlayerProgressData playerProgressDetails;
    void Start()
    {
        // Both objects are cached here, and every later handler reads and changes these cached
        // objects rather than fetching them again.
        playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
        playerProgressDetails = GlobalGameManager.instance.GetPlayerProgressData();
        UpdateProfileDetails();
    }

    void UpdateProfileDetails(){
        userNameFiled.text = playerPersonalDetails.userName;
        emailidField.text = playerPersonalDetails.emailId;
        mobileNo.text = playerPersonalDetails.mobileNo;
        winMatchesText.text = Utility.GetTotalWinMatches(playerProgressDetails.winMatches)+"";
        loseMatches.text = Utility.GetTotalLoseMatches(playerProgressDetails.winMatches)+"";
        coinText.text = GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet;
        winAmountText.text = GlobalGameManager.instance.GetPlayerPersonalDetails().winWallet;
        referCodeText.text = GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode;
        // GetUserLevel returns a pair. Element 0 is the level, cut to a whole number for display.
        // Element 1 is the bar fill, which DOTween animates from the bar's current fill over one
        // second.
        float[] a = Utility.GetUserLevel(playerProgressDetails);
        levelText.text = (int)a[0] + "";
        levelBar.DOFillAmount(a[1],1);
        userProfileImage.sprite = GlobalGameManager.userProfileSprite;
    }

      public void OnClickOnButton(string eventName){
        // A set lock means an earlier click is still being handled, so this click is dropped
        // before any sound plays.
        if(MainMenuController.instance.ISButtonLock()){
          Debug.Log("Button is lock");
          return;
        }
        SoundManager.instance.PlaySound(Sounds.Click);
        // The lock is taken before the event is handled, so further clicks are ignored while it
        // stays set.
        MainMenuController.instance.ToggleButtonLock(true);
        switch(eventName){
           case "back":
            MainMenuController.instance.ShowScreen(MainMenuScreens.PlayerProfileMenu);
           break;

           case "updateProfile":
             // Each failed check shows a toast and leaves at once, so the request below is sent
             // only when all three fields pass.
             if(userNameFiled.text.Length <= 0){
               NativeFunctionalityIntegration.SharedInstance.showToastMessage("Please enter valid username");
               return;
             }
             if(!Utility.IsValidEmailId(emailidField.text)){
               NativeFunctionalityIntegration.SharedInstance.showToastMessage("Please enter valid emailId");
               return;
             }
             if(!Utility.IsValidMobileNo(mobileNo.text)){
               NativeFunctionalityIntegration.SharedInstance.showToastMessage("Please enter valid mobile number");
               return;
             }
             UpdateProfileData updateProfileData = new UpdateProfileData();
             updateProfileData.userId = playerPersonalDetails.userId;
             updateProfileData.name = userNameFiled.text;
             updateProfileData.email = emailidField.text;
             updateProfileData.mobile = mobileNo.text;
             // The country is fixed here and is not taken from any field.
             updateProfileData.country_name = "India";
             // The loading screen stays up until OnServerResponseFound destroys it.
             MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
             WebServices.instance.SendRequest(
              RequestType.UpdateProfile,
              JsonMapper.ToJson(updateProfileData),
              true,
              true,
              OnServerResponseFound
             );
           break;

           case "closeAvatar":
            avatarsPopUP.SetActive(false);
           break;

           case "changePhoto":
            avatarsPopUP.SetActive(true);
           break;

           case "invite":
            NativeFunctionalityIntegration.SharedInstance.ShareReferalCode(GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode);
           break;


          default:
          Debug.LogError("UnHandlled Event found in playerProfileManager = "+ eventName);
          break;
        }
    }

    public void OnClickOnAvatar(Image avatarImage){
      avatarsPopUP.SetActive(false);
      userProfileImage.sprite = avatarImage.sprite;
      // The avatar shows on screen and in the shared sprite at once. Its name reaches stored
      // progress data only through SetPlayerProgressData after a successful profile update.
      playerProgressDetails.profilePicture = avatarImage.sprite.name;
      GlobalGameManager.userProfileSprite = avatarImage.sprite;
    }

    public void OnServerResponseFound(RequestType requestType,string serverResponse,bool isShowErrorMessage,string errorMessage){
      MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);

      // Errors are reported only when the caller asks for it. Otherwise an empty reply goes on to
      // the parsing below.
      if(isShowErrorMessage){
        if(errorMessage.Length > 0){
          MainMenuController.instance.ShowMessage(errorMessage);
          return;
        }
        if(serverResponse.Length <= 0){
          MainMenuController.instance.ShowMessage("Server response not found.");
          return;
        }
      }

      if(requestType == RequestType.UpdateProfile)
      {
        JsonData jd = JsonMapper.ToObject(serverResponse);
        // The reply must carry success as an integer 1. Any other value only shows the server
        // message. On success, the stored details take the input fields as they read when the
        // reply arrives.
        if(int.Parse(jd["success"].ToString()) == 1){
          MainMenuController.instance.ShowMessage(jd["message"].ToString());
          playerPersonalDetails.emailId = emailidField.text;
          playerPersonalDetails.userName = userNameFiled.text;
          playerPersonalDetails.mobileNo = mobileNo.text;
          GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
          GlobalGameManager.instance.SetPlayerProgressData(playerProgressDetails);
        }else
        {
          MainMenuController.instance.ShowMessage(jd["message"].ToString());
        }
        return;
      }

      Debug.LogError("unhandled server response found = "+ requestType);
    }

}

}
