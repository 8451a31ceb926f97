/*
 * Drives the Ludo main menu: button presses arrive at OnClickOnButton as event strings, which set
 * fields on GlobalGameManager's shared match details and ask MainMenuController to show a screen
 * or load a scene. A button lock shared through MainMenuController is checked and then set on each
 * press that gets through, so presses are handled one at a time. Start fills the name, balance and
 * email labels, updates the profile picture in the main menu scene, and fetches social links over
 * HTTP into a static field that the social buttons read later. exit destroys the socket and data
 * singletons, waits, and reloads scene 0 in landscape.
 */
using DG.Tweening;
using Firebase.Messaging;
using Newtonsoft.Json;
using System.Collections;
using tp;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SocketIO_tp;

namespace Ludo2
{
    public class MenuHandller : MonoBehaviour
    {
        /// <summary>
        /// Set by the most recent MenuHandller to run Awake; other scripts reach the menu through
        /// it.
        /// </summary>
        public static MenuHandller instance;
        /// <summary>
        /// SideMenuTransform is the overlay that is shown and hidden; LocalSlideMenu is the panel
        /// tweened along X.
        /// </summary>
        [SerializeField] Transform SideMenuTransform, LocalSlideMenu;
        /// <summary>
        /// Index 0 holds the closed position and index 1 the open one; only the x of each entry is
        /// read.
        /// </summary>
        [SerializeField] Vector3[] SdieMenuXPoses;
        public Text userNameText, currentBalanceText, EmailText;

        public Image userImage;
        public Text timerText;
        /// <summary>
        /// Static, so links fetched once stay available to any later instance. It stays null until
        /// getsocial_linq gets a reply with status true, and each social button returns early while
        /// it is null.
        /// </summary>
        static social_link social_link_;
        /// <summary>
        /// Starts false, meaning closed; ToggleSidemenu flips it and passes it on.
        /// </summary>
        bool isSdemMenuOn;

        /// <summary>
        /// Shape of the social-link JSON reply; result is kept only when status is true.
        /// </summary>
        private class get_social_link_res
        {
            public bool status;
            public social_link result;
        }
        private class social_link
        {
            public string facebook_url = "";
            public string youtube_url = "";
            public string instagram_url = "";
        }
        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Timer mode is cleared and the button lock released, so buttons respond once the menu
        /// appears.
        /// </summary>
        void Start()
        {
            GlobalGameManager.instance.istimer_game = false;
            MainMenuController.instance.ToggleButtonLock(false);
            UpdateText();
            // The profile picture is only refreshed when the active scene is the main menu.
            if (GlobalGameManager.instance.GetSceneName() == GameScenes.MainMenu)
            {
                UpdateProfilePic();
            }
            StartCoroutine(getsocial_linq());
        }
        void OnEnable()
        {
            GlobalGameManager.instance.istimer_game = false;
        }

        void OnDisable()
        {
            MainMenuController.instance.isComeFromRedeem = false;
        }

        public void UpdateProfilePic()
        {
            userImage.sprite = GlobalGameManager.userProfileSprite;
        }

        public void leave_to_rummy()
        {
            exit();
        }
        public void exit()
        {
            StartCoroutine(exit_couruntine());
        }

        /// <summary>
        /// Orientation is set before anything is destroyed. The empty catch means an exception at
        /// any Destroy skips the remaining ones, but the wait, music and reload still run.
        /// </summary>
        public IEnumerator exit_couruntine()
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            try
            {
                Destroy(SocketIOComponent.instance.gameObject);
                Destroy(TestSocketIO.Instance.gameObject);
                Destroy(DataManager.Instance.gameObject);
            }
            catch { }


            // After 1.5 seconds the background music is turned back on and scene index 0 is loaded
            // in Single mode, which replaces every loaded scene.
            yield return new WaitForSeconds(1.5f);
            global::SoundManager.instance.ToggleBgMusic(true);
            SceneManager.LoadScene(0, LoadSceneMode.Single);
        }

        /// <summary>
        /// A press is ignored while the lock is held. Otherwise the click sound plays and the lock
        /// is set before dispatch; this method never clears it, and Start is where it is released.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            Debug.Log("Button Click Call event name" + eventName);
            if (MainMenuController.instance.ISButtonLock())
            {
                Debug.Log("Button is lock");
                return;
            }

            SoundManager.instance.PlaySound(Sounds.Click);
            MainMenuController.instance.ToggleButtonLock(true);


            switch (eventName)
            {
                // When verification passes, the colour-selection screen is shown. Either way, the
                // request-window flag is set, the player is marked as not the room creator, and
                // the in-game scene is loaded.
                case "Request":
                    Debug.Log("Play_with_friend_mode Play");
                    GlobalGameManager.instance.GetMatchDetails().gameMode = GameMode.PlAY_WITH_FRIENDS;
                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        GlobalGameManager.instance.GetMatchDetails().isQuickMode = false;
                        MainMenuController.instance.ShowScreen(MainMenuScreens.ColorSelection);
                    }
                    GlobalGameManager.instance.Request_show_window = true;
                    GlobalGameManager.instance.GetMatchDetails().isRoomCreator = false;
                    MainMenuController.instance.LoadInGameScene();
                    break;

                case "wallet":

                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                    }

                    break;

                case "offline":
                    // Offline play skips the verification check and goes straight to offline
                    // colour selection.
                    GlobalGameManager.instance.istimer_game = false;
                    Debug.Log("Offline_mode Play");
                    GlobalGameManager.instance.GetMatchDetails().isQuickMode = false;
                    GlobalGameManager.instance.GetMatchDetails().gameMode = GameMode.OFFLINE;
                    MainMenuController.instance.ShowScreen(MainMenuScreens.OfflineColorSelection);
                    break;

                case "localplayer":
                    // Timer mode is cleared even when verification fails; the game mode is set
                    // only after it passes.
                    GlobalGameManager.instance.istimer_game = false;
                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        GlobalGameManager.instance.GetMatchDetails().gameMode = GameMode.LOCAL_PLAYER;
                        GlobalGameManager.instance.GetMatchDetails().isQuickMode = false;
                        MainMenuController.instance.ShowScreen(MainMenuScreens.LocalPlayerSelection);
                        Debug.Log(GlobalGameManager.instance.GetMatchDetails().gameMode);
                    }

                    break;

                case "play_with_friends":
                    MainMenuController.instance.ShowMessage("Comming Soon...", null);
                    break;

                case "quick_play":
                    Debug.Log("Quick_play");
                    GlobalGameManager.instance.GetMatchDetails().gameMode = GameMode.ONLINE;
                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        GlobalGameManager.instance.GetMatchDetails().isQuickMode = true;
                        MainMenuController.instance.ShowScreen(MainMenuScreens.ColorSelection);
                    }
                    break;

                // The four online buttons share one coroutine. The first argument picks timer mode
                // and the second picks four players, so "timer_game4" calls online_click_btn(true,
                // true).
                case "online2":
                    StartCoroutine(online_click_btn(false,false));
                    break;
                case "online4":
                    StartCoroutine(online_click_btn(false, true));
                    break;
                case "timer_game2":
                    StartCoroutine(online_click_btn(true, false));
                    break;
                case "timer_game4":
                    StartCoroutine(online_click_btn(true, true));
                    break;
                case "tournament":

                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        GlobalGameManager.instance.GetMatchDetails().gameMode = GameMode.TOURNAMENT;

                        MainMenuController.instance.ShowScreen(MainMenuScreens.Tournament);
                    }
                    break;
                case "profile":
                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        MainMenuController.instance.ShowScreen(MainMenuScreens.Profile);
                    }
                   
                    break;

                case "share":
                    NativeFunctionalityIntegration.SharedInstance.ShareReferalCode(GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode);
                    break;
                case "store":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.AssetStore);
                    break;

                case "transaction":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.TransactionHistory);

                    break;
                case "buddy":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.BuddyScreen);

                    break;
                case "payout":
                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                    }
                  
                    break;
                // payout_add and payout_withdraw open the same payout screen and both set
                // Direct_wallet; they differ only in isopenaddmoney.
                case "payout_add":
                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        GlobalGameManager.instance.isopenaddmoney = true;
                        GlobalGameManager.instance.Direct_wallet = true;
                        MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                    }
                    break;
                case "payout_withdraw":
                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        GlobalGameManager.instance.Direct_wallet = true;
                        GlobalGameManager.instance.isopenaddmoney = false;
                        MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                    }
                  
                    break;
                case "leaderboard":
                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        GlobalGameManager.instance.is_referalleaderboard = false;
                        MainMenuController.instance.ShowScreen(MainMenuScreens.LeaderBoard);
                    }
                   
                    break;
                case "leaderboard_refer":
                    if (GlobalGameManager.instance.CheckUserVerification())
                    {
                        GlobalGameManager.instance.is_referalleaderboard = true;
                        MainMenuController.instance.ShowScreen(MainMenuScreens.LeaderBoard);
                    }
                   
                    break;
                case "settings":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.Settings);
                    break;
                case "LudoMenu":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.LudoMenu);
                    break;

                case "back":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                    break;
                case "howtoplay":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.HowToPlay);
                    break;
                case "spin":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.SpinWheel);
                    break;
                case "notification":

                    MainMenuController.instance.ShowScreen(MainMenuScreens.Notifications);

                    break;
                case "history":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.History);
                    break;
                case "privacy":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.Privacy);
                    break;
                case "logout":
                    // PlayerPrefs.DeleteAll runs after LogOut and after the login sub-screen is
                    // requested, wiping every stored preference.
                    GlobalGameManager.instance.LogOut();
                    MainMenuController.instance.ShowRegistrionSubScreen(RegistrationScreens.Login);
                    PlayerPrefs.DeleteAll();
                    break;
                case "SideMenu":
                    ToggleSidemenu();
                    break;
                case "tube":
                    Application.OpenURL("https://www.youtube.com/");
                    break;
            }
        }

        private void ToggleSidemenu()
        {
            isSdemMenuOn = !isSdemMenuOn;
            AnimateSiddemenu(isSdemMenuOn);
        }
        /// <summary>
        /// The overlay's Image and active state change at once, and the panel's local X tweens over
        /// 0.3 s to index 1 when opening or index 0 when closing. The coroutine then sets the
        /// overlay's active state again.
        /// </summary>
        void AnimateSiddemenu(bool On)
        {
            SideMenuTransform.GetComponent<Image>().enabled = On;
            SideMenuTransform.gameObject.SetActive(On);
            float x = On ? SdieMenuXPoses[1].x : SdieMenuXPoses[0].x;
            LocalSlideMenu.DOLocalMoveX(x, 0.3f);
            StartCoroutine(EnableSidemenuObject(On));
        }
        /// <summary>
        /// Sets timer mode and waits 0.1 s. It then sets noplayer to true for four-player buttons
        /// and false otherwise, and continues like quick_play except that isQuickMode is false.
        /// </summary>
        public IEnumerator online_click_btn(bool timer = false,bool fourplay = false)
        {
            GlobalGameManager.instance.istimer_game = timer;
            yield return new WaitForSeconds(0.1f);
            if (fourplay)
            {
                GlobalGameManager.instance.noplayer = true;
            }
            else
            {
                GlobalGameManager.instance.noplayer = false;
            }
            Debug.Log("Online_play");
            GlobalGameManager.instance.GetMatchDetails().gameMode = GameMode.ONLINE;
            if (GlobalGameManager.instance.CheckUserVerification())
            {
                GlobalGameManager.instance.GetMatchDetails().isQuickMode = false;
                MainMenuController.instance.ShowScreen(MainMenuScreens.ColorSelection);
            }
        }

        /// <summary>
        /// After half a second it follows the same verified colour-selection path as the "Request"
        /// event, but without loading the in-game scene.
        /// </summary>
        public IEnumerator playwithcomputer_click_btn()
        {


            yield return new WaitForSeconds(.5f);
            Debug.Log("Play_with_friend_mode Play");
            GlobalGameManager.instance.GetMatchDetails().gameMode = GameMode.PlAY_WITH_FRIENDS;
            if (GlobalGameManager.instance.CheckUserVerification())
            {

                GlobalGameManager.instance.GetMatchDetails().isQuickMode = false;
                MainMenuController.instance.ShowScreen(MainMenuScreens.ColorSelection);
            }

        }

        public IEnumerator request_click_btn()
        {
            yield return new WaitForSeconds(2);



        }
        IEnumerator EnableSidemenuObject(bool On)
        {
            yield return 0.3f;
            SideMenuTransform.gameObject.SetActive(On);
        }

        /// <summary>
        /// The reply body is parsed with Json.NET. The static links are replaced only when parsing
        /// gives an object whose status is true; otherwise the previous value, or null, stays.
        /// </summary>
        public IEnumerator getsocial_linq()
        {
            string url = "http://admin.example:3001/getsociallink";
            UnityWebRequest request = UnityWebRequest.Get(url);
            yield return request.SendWebRequest();
            Debug.Log("get social link = " + request.downloadHandler.text);
            get_social_link_res nn = JsonConvert.DeserializeObject<get_social_link_res>(request.downloadHandler.text);
            if (nn != null && nn.status)
            {
                social_link_ = nn.result;
            }

        }

        /// <summary>
        /// Each of the three link buttons opens one field of the fetched links and does nothing
        /// before they arrive.
        /// </summary>
        public void whatsapp_btn()
        {
            if (social_link_ == null) return;
            Application.OpenURL(social_link_.facebook_url);
        }

        public void telegram_btn()
        {
            if (social_link_ == null) return;
            Application.OpenURL(social_link_.instagram_url);
        }

        public void youtube_btn()
        {
            if (social_link_ == null) return;
            Application.OpenURL(social_link_.youtube_url);
        }

        /// <summary>
        /// Shares the player's referral code, the same call the "share" event makes.
        /// </summary>
        public void shareroomcode()
        {
            NativeFunctionalityIntegration.SharedInstance.ShareReferalCode(GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode);
        }

        /// <summary>
        /// Copies userName, coins and emailId from the stored personal details into the labels;
        /// coins is shown as stored.
        /// </summary>
        public void UpdateText()
        {
            PlayerPersonalDetails playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            userNameText.text = playerPersonalDetails.userName;
            currentBalanceText.text = playerPersonalDetails.coins;
            EmailText.text = playerPersonalDetails.emailId;
        }

    }
}
