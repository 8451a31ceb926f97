using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    /// <summary>The lobby (root files) from its start against the stand-in server.</summary>
    public class LobbyTests : StandInTest
    {
        static MainMenuController Menu => MainMenuController.instance;

        /// <summary>The shown (not hiding) screen of that type in its layer, or null.</summary>
        static GameObject Shown(ScreenType type)
        {
            var layer = Menu.screenLayer[(int)Menu.GetScreenLayer(type)];
            return Enumerable.Range(0, layer.childCount).Select(i => layer.GetChild(i).GetComponent<ScreenScript>())
                .FirstOrDefault(s => s && !s.IsHiding() && s.gameObject.activeSelf && s.GetScreenType() == (int)type)?.gameObject;
        }

        static GameObject SubScreen(RegistrationScreens type)
            => RegistrationManager.instance ? Enumerable.Range(0, RegistrationManager.instance.transform.childCount)
                .Select(i => RegistrationManager.instance.transform.GetChild(i).GetComponent<ScreenScript>())
                .FirstOrDefault(s => s && !s.IsHiding() && s.GetScreenType() == (int)type)?.gameObject : null;

        [Fact]
        public void Boot_without_a_session_shows_splash_then_the_login_screen_with_what_the_portal_sent()
        {
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Shown(ScreenType.SPLASH));
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            Assert.Null(Shown(ScreenType.SPLASH));
            Assert.NotNull(Shown(ScreenType.REGISTRATION));
            Assert.Null(Shown(ScreenType.MAIN_MENU));
            Assert.Equal("Guest", Menu.userName.text);
            Assert.Equal("Welcome to the lobby. Play responsibly.", GlobalGameManager.instance.notice_text);
            Assert.Equal("https://portal.example/", GlobalGameManager.instance.GetPortalURL());
            Assert.Equal(new[] { "Club One", "Club Two" }, GlobalGameManager.club_list.Select(c => c.name));
            Assert.Equal("1", PlayerPrefs.GetString("assets_version"));
            Assert.Empty(Player.Exceptions);
        }

        [Fact]
        public void Boot_with_a_session_opens_the_main_menu_with_name_and_both_wallets()
        {
            int userId = LobbyUser.SignUp("Meera", mainWallet: 120, winWallet: 30);
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Menu.coinText.text == "150");
            Assert.NotNull(Shown(ScreenType.MAIN_MENU));
            Assert.Null(Shown(ScreenType.REGISTRATION));
            Assert.Equal("Meera", Menu.userName.text);
            Assert.Equal("ID : " + userId, Menu.UserIDText.text);
            Assert.Equal(userId, GlobalGameManager.USER_ID);
            Assert.Empty(Player.Exceptions);
        }
    
        static void Tap(GameObject button) => button.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));

        [Fact]
        public void A_game_icon_downloads_its_bundle_on_the_first_tap_and_replaces_the_lobby_on_the_second()
        {
            LobbyUser.SignUp("Kiran");
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU));
            var lobby = GlobalGameManager.instance.previousScene;
            var icon = MainMenuRoomHandller.instance.andarbahar_gameicon;
            Tap(icon);
            Assert.True(icon.transform.Find("download/downloading").gameObject.activeSelf);
            var slots = global_all_scene_manager.instance.assetsbundlelistgameobject;
            RunUntil(() => slots[(int)gameassetsdownloadlist.andarbahar] != null);
            Assert.False(icon.transform.Find("download").gameObject.activeSelf);
            Assert.False(Object.FindObjectOfType<gamemanager_andebhr>());

            Tap(icon);
            Assert.NotNull(Object.FindObjectOfType<gamemanager_andebhr>());
            RunUntil(() => !lobby);
            Assert.False(MainMenuController.instance);
            Assert.False(SoundManager.instance.bgMusic.isPlaying);

            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU));
            Menu.HandleUiEvents(MainMenuButtonEvent.Spin2win);
            RunUntil(() => Object.FindObjectOfType<spin_gamemanager_all>());
            Assert.Equal(8, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(GlobalGameManager.instance);
        }
    
        /// <summary>The session the lobby keeps in PlayerPrefs.</summary>
        static PlayerPersonalDetails Stored() => JsonUtility.FromJson<PlayerPersonalDetails>(PlayerPrefsData.GetString(PrefsKey.PersonalDetails));

        [Fact]
        public void Session_refresh_moves_a_session_from_another_device_and_cashes_the_referral_bonus()
        {
            int referrer = LobbyUser.SignUp("Dev", mainWallet: 10);
            string code = Stored().referralCode, mobile = Stored().mobileNo, password = Stored().password;
            LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Registration], new RegistrationData { userName = "Friend", mobile = "5" + referrer.ToString("D9"), password = "pw", email = "", referalCode = code });
            // The player's last login was on another phone.
            Assert.True((bool)LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login], new LoginData { email = mobile, password = password, LoginType = "phone", deviceId = "other-phone" })["status"]);

            SceneManager.LoadScene(0);
            RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text.Contains("different device"));
            Assert.Equal("000", Menu.coinText.text);
            MessageScript.instance.OnClickOnYes();
            RunUntil(() => Menu.coinText.text == "060");
            Assert.Equal("Dev", Menu.userName.text);
            Assert.Equal(code, Menu.ReferralCodeText.text);
            Assert.Equal(60f, float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet));
            var again = LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login], new LoginData { email = mobile, password = password, LoginType = "phone", deviceId = "aabbccdd" });
            Assert.Equal("0", again["result"]["referredAmt"].ToString());
            Assert.True(PlayerPrefs.HasKey("assets_version")); // the app version matched: nothing was cleared
        }
    
        static void Type(RegistrationScreens screen, string field, string text)
            => SubScreen(screen).transform.Find(field).GetComponent<InputField>().text = text;

        static void Submit(RegistrationScreens screen) => RegistrationManager.instance.HandleEvents(RegistrationButtonEvents.SUBMIT, screen);

        /// <summary>Waits for the message popup with that text and closes it.</summary>
        static void Dismiss(string text)
        {
            Assert.True(Player.RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text.Contains(text), 10f),
                "no message " + text + (MessageScript.instance ? ", shown: " + MessageScript.instance.descText.text : ""));
            MessageScript.instance.OnClickOnOk();
            Player.Run(0.3f);
        }

        static string Otp(string mobile) => LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/otp", new System.Collections.Generic.Dictionary<string, string> { ["mobile"] = mobile })["otp"].ToString();

        [Fact]
        public void Sign_up_from_the_lobby_with_an_otp_then_the_main_menu_opens()
        {
            SceneManager.LoadScene(0);
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            RegistrationManager.instance.HandleEvents(RegistrationButtonEvents.SHOW_SCREEN, RegistrationScreens.REGISTRATION_SCREEN_1);
            Player.Frame();
            string mobile = "4" + (System.DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            Type(RegistrationScreens.REGISTRATION_SCREEN_1, "Name", "Lata");
            Type(RegistrationScreens.REGISTRATION_SCREEN_1, "Mobile", "12345");
            Type(RegistrationScreens.REGISTRATION_SCREEN_1, "Password", "lata-pw");
            Submit(RegistrationScreens.REGISTRATION_SCREEN_1);
            Dismiss("valid 10 digit mobile");
            Type(RegistrationScreens.REGISTRATION_SCREEN_1, "Mobile", mobile);
            Submit(RegistrationScreens.REGISTRATION_SCREEN_1);
            Dismiss("OTP is sent");
            Assert.Equal(mobile, SubScreen(RegistrationScreens.REGISTRATION_SCREEN_2).transform.Find("Mobile").GetComponent<Text>().text);

            string first = Otp(mobile);
            RegistrationManager.instance.HandleEvents(RegistrationButtonEvents.RESEND_OTP, RegistrationScreens.REGISTRATION_SCREEN_2);
            Dismiss("OTP is sent");
            Submit(RegistrationScreens.REGISTRATION_SCREEN_2);
            Dismiss("Please enter valid OTP");
            Type(RegistrationScreens.REGISTRATION_SCREEN_2, "Otp", first == Otp(mobile) ? "0000" : first);
            Submit(RegistrationScreens.REGISTRATION_SCREEN_2);
            Dismiss("Invalid OTP");
            Type(RegistrationScreens.REGISTRATION_SCREEN_2, "Otp", Otp(mobile));
            Submit(RegistrationScreens.REGISTRATION_SCREEN_2);

            RunUntil(() => Shown(ScreenType.MAIN_MENU) && Menu.userName.text == "Lata" && GlobalGameManager.USER_ID > 0);
            RunUntil(() => !Shown(ScreenType.REGISTRATION));
            Assert.True(Stored().IsOtpVerified);
            Assert.Equal(GlobalGameManager.USER_ID, PlayerPrefsData.GetInt(PrefsKey.UserId));
        }

        [Fact]
        public void Login_refuses_a_bad_mobile_or_password_sends_an_unverified_user_to_the_otp_and_changes_the_password()
        {
            string mobile = "3" + (System.DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Registration], new RegistrationData { userName = "Om", mobile = mobile, password = "om-pass", email = "" });
            SceneManager.LoadScene(0);
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            Type(RegistrationScreens.LOGIN_SCREEN, "Mobile", "98765x4321");
            Type(RegistrationScreens.LOGIN_SCREEN, "Password", "om-pass");
            Submit(RegistrationScreens.LOGIN_SCREEN);
            Dismiss("valid 10 digit mobile");
            Type(RegistrationScreens.LOGIN_SCREEN, "Mobile", mobile);
            Type(RegistrationScreens.LOGIN_SCREEN, "Password", "wrong");
            Submit(RegistrationScreens.LOGIN_SCREEN);
            Dismiss("Incorrect email or password");
            Type(RegistrationScreens.LOGIN_SCREEN, "Password", "om-pass");
            Submit(RegistrationScreens.LOGIN_SCREEN);
            Dismiss("OTP is sent");
            Type(RegistrationScreens.REGISTRATION_SCREEN_2, "Otp", Otp(mobile));
            Submit(RegistrationScreens.REGISTRATION_SCREEN_2);
            RunUntil(() => Shown(ScreenType.MAIN_MENU) && Menu.userName.text == "Om" && !Shown(ScreenType.REGISTRATION));

            Menu.ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)RegistrationScreens.CHANGE_PASSWORD).ToString());
            RunUntil(() => SubScreen(RegistrationScreens.CHANGE_PASSWORD));
            Type(RegistrationScreens.CHANGE_PASSWORD, "OldPassword", "om-pass");
            Type(RegistrationScreens.CHANGE_PASSWORD, "NewPassword", "om-new-pass");
            Type(RegistrationScreens.CHANGE_PASSWORD, "ConfirmPassword", "om-other");
            Submit(RegistrationScreens.CHANGE_PASSWORD);
            Dismiss("do not match");
            Type(RegistrationScreens.CHANGE_PASSWORD, "ConfirmPassword", "om-new-pass");
            Submit(RegistrationScreens.CHANGE_PASSWORD);
            Dismiss("Password changed successfully");
            Assert.Equal("om-new-pass", Stored().password);
            Assert.False((bool)LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login], new LoginData { email = mobile, password = "om-pass", LoginType = "phone" })["status"]);
        }
    }
}
