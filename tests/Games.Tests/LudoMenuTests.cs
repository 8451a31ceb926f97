using System;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    /// <summary>Ludo's menu side (Ludo2), entered from the lobby with the lobby's session.</summary>
    public class LudoMenuTests : StandInTest
    {
        static int mobileSeed = (int)(DateTime.UtcNow.Ticks % 90000000);

        /// <summary>A new 10-digit mobile number.</summary>
        internal static string NewMobile() => "9" + (++mobileSeed).ToString("D9");

        /// <summary>A stand-in server hook or route, called directly (not by the game).</summary>
        internal static JsonData Post(string path, object body)
        {
            using var http = new System.Net.Http.HttpClient();
            var content = new System.Net.Http.StringContent(JsonMapper.ToJson(body), System.Text.Encoding.UTF8, "application/json");
            return JsonMapper.ToObject(http.PostAsync("http://127.0.0.1:3001" + path, content).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The lobby's Ludo icon, tapped twice: the bundle downloads into slot 5, then its prefab is made.</summary>
        internal static Ludo2.GlobalGameManager EnterLudo()
        {
            var icon = Scenery.Placeholder("ludo_gameicon");
            Loadassetsbundle.instance.StartCoroutine(Loadassetsbundle.instance.loadassets(
                Constants.ASSETS_BASE_PATH + "ludo", "GlobalGameManager", icon, gameassetsdownloadlist.ludo));
            var slots = global_all_scene_manager.instance.assetsbundlelistgameobject;
            Assert.True(Player.RunUntil(() => slots[(int)gameassetsdownloadlist.ludo] != null, 10f), "no ludo bundle");
            UnityEngine.Object.Instantiate(slots[(int)gameassetsdownloadlist.ludo]);
            return Ludo2.GlobalGameManager.instance;
        }

        static GameObject Screen(Ludo2.MainMenuScreens screen) => Ludo2.MainMenuController.instance ? Ludo2.MainMenuController.instance.GetScreen(screen) : null;

        static string MessageText() => Ludo2.MessageScript.instance ? Ludo2.MessageScript.instance.descText.text : null;

        /// <summary>The registration sub-screen shown now (a child of the Registration screen), or null.</summary>
        static GameObject RegistrationScreen(Ludo2.RegistrationScreens screen)
        {
            var manager = Ludo2.RegistrationManager.instance;
            if (!manager) return null;
            foreach (Transform child in manager.transform)
                if (child.GetComponent<Ludo2.ScreenScript>() is Ludo2.ScreenScript s && s.screenCategory == Ludo2.ScreenCategory.Registraion && s.registrationScreens == screen && child.gameObject.activeInHierarchy)
                    return child.gameObject;
            return null;
        }

        /// <summary>Types into the InputField at that path of the screen.</summary>
        static void Type(GameObject screen, string path, string text) => screen.transform.Find(path).GetComponent<InputField>().text = text;

        /// <summary>Taps the Button at that path once the menu's button lock (0.5 s after a screen or tap) is off.</summary>
        static void Tap(GameObject screen, string path)
        {
            Assert.True(Player.RunUntil(() => !Ludo2.MainMenuController.instance.ISButtonLock(), 2f), "buttons locked");
            screen.transform.Find(path).GetComponent<Button>().onClick.Invoke();
        }

        static void Press(Action handler)
        {
            Assert.True(Player.RunUntil(() => !Ludo2.MainMenuController.instance.ISButtonLock(), 2f), "buttons locked");
            handler();
        }

        /// <summary>Waits for that message, then closes it with its OK button.</summary>
        static void Dismiss(string message)
        {
            Assert.True(Player.RunUntil(() => MessageText() == message, 10f), $"no message \"{message}\", shown: \"{MessageText()}\"");
            Press(() => Ludo2.MessageScript.instance.OnClickOnOk());
            Player.Frame();
        }

        static string ServerOtp(string mobile) => Post("/standin/otp", new { mobile })["otp"].ToString();

        /// <summary>Enters the OTP the server made for that mobile on the OTP screen and submits it.</summary>
        static void SubmitOtp(string mobile)
        {
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.OTP_Verification) != null && ServerOtp(mobile) != "");
            var otp = RegistrationScreen(Ludo2.RegistrationScreens.OTP_Verification);
            Type(otp, "Otp", ServerOtp(mobile));
            Tap(otp, "Submit");
        }

        /// <summary>Lobby user in Ludo's main menu; its details.</summary>
        static Ludo2.PlayerPersonalDetails LudoMenu(float mainWallet = 0, float winWallet = 0)
        {
            LobbyUser.SignUp("Asha", mainWallet: mainWallet, winWallet: winWallet);
            SceneManager.LoadScene(0);
            Player.Run(1f);
            var ludo = EnterLudo();
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && ludo.GetPlayerPersonalDetails().coins != "000");
            return ludo.GetPlayerPersonalDetails();
        }

        [Fact]
        public void Entering_ludo_from_the_lobby_opens_its_menu_with_the_lobbys_user_and_wallet()
        {
            int userId = LobbyUser.SignUp("Asha", mainWallet: 150, winWallet: 20);
            SceneManager.LoadScene(0);
            Player.Frame();

            var ludo = EnterLudo();
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && ludo.GetPlayerPersonalDetails().coins == "170");

            var details = ludo.GetPlayerPersonalDetails();
            Assert.Equal(userId.ToString(), details.userId);
            Assert.Equal(global::GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo, details.mobileNo);
            var menu = Ludo2.MenuHandller.instance;
            Assert.Equal("Asha", menu.userNameText.text);
            Assert.Equal("170", menu.currentBalanceText.text);
            Assert.Equal(Ludo2.GameScenes.MainMenu, ludo.GetSceneName());
        }

        [Fact]
        public void Ludo_menu_start_quits_on_maintenance_and_asks_for_an_update_when_the_version_differs()
        {
            LobbyUser.SignUp("Asha");
            SceneManager.LoadScene(0);
            Player.Run(1f);
            int quits = 0;
            Action onQuit = () => quits++;
            Application.quitting += onQuit;
            try
            {
                var ludo = EnterLudo();
                Post("/standin/settings", new { maintainance = "Yes", maintainanceMsg = "Back at noon" });
                RunUntil(() => MessageText() == "Back at noon");
                Ludo2.MessageScript.instance.OnClickOnOk();
                Assert.Equal(1, quits);

                UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<Ludo2.MainMenuController>().gameObject);
                UnityEngine.Object.Destroy(ludo.gameObject);
                Player.Frame();
                EnterLudo();
                Post("/standin/settings", new { maintainance = "No", version = "0.9" });
                RunUntil(() => MessageText() == "Please update your application");
                Assert.Equal("Update", Ludo2.MessageScript.instance.yesButtonText.text);
                Ludo2.MessageScript.instance.OnClickOnNo();
                RunUntil(() => quits > 1, 3f);
            }
            finally
            {
                Application.quitting -= onQuit;
                Post("/standin/settings", new { maintainance = "No", version = Application.version });
            }
        }

        [Fact]
        public void Ludo_registration_and_phone_login_go_through_the_otp_to_the_menu()
        {
            var details = LudoMenu();
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("logout"));
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Login) != null);
            Assert.Equal("", details.userId);

            Tap(RegistrationScreen(Ludo2.RegistrationScreens.Login), "Register");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Registration) != null);
            var form = RegistrationScreen(Ludo2.RegistrationScreens.Registration);
            string mobile = NewMobile();
            Type(form, "Bg/Name", "Ravi");
            Type(form, "Bg/Mobile", mobile);
            Tap(form, "Submit");
            SubmitOtp(mobile);
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && Ludo2.MenuHandller.instance.userNameText.text == "Ravi");
            string userId = details.userId;
            Assert.NotEqual("", userId);

            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("logout"));
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Login) != null);
            var login = RegistrationScreen(Ludo2.RegistrationScreens.Login);
            Type(login, "Bg/Mobile", mobile);
            Tap(login, "Submit");
            SubmitOtp(mobile);
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && details.userId == userId);
            Assert.Equal(mobile, details.mobileNo);
            Assert.Null(Screen(Ludo2.MainMenuScreens.Registration));
        }

        [Fact]
        public void Ludo_forgot_password_and_change_mobile_refuse_a_short_or_unknown_mobile_and_verify_the_new_one()
        {
            string lobbyMobile = LudoMenu().mobileNo;
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("logout"));
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Login) != null);
            var login = RegistrationScreen(Ludo2.RegistrationScreens.Login);
            Type(login, "Bg/Mobile", "98765");
            Tap(login, "Submit");
            Dismiss("Please enter correct mobile no");

            Tap(login, "ForgotPassword");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.ForgotPassword) != null);
            var forgot = RegistrationScreen(Ludo2.RegistrationScreens.ForgotPassword);
            Tap(forgot, "Submit");
            Dismiss("Please enter correct mobile number.");
            Type(forgot, "Emailid", NewMobile());
            Tap(forgot, "Submit");
            Dismiss("Mobile number is not registered");
            Type(forgot, "Emailid", lobbyMobile);
            Tap(forgot, "Submit");
            Dismiss("Password is sent on your mobile number.");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Login) != null);

            Tap(RegistrationScreen(Ludo2.RegistrationScreens.Login), "Register");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Registration) != null);
            var form = RegistrationScreen(Ludo2.RegistrationScreens.Registration);
            Type(form, "Bg/Name", "Ravi");
            Type(form, "Bg/Mobile", NewMobile());
            Tap(form, "Submit");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.OTP_Verification) != null);
            Tap(RegistrationScreen(Ludo2.RegistrationScreens.OTP_Verification), "ChangeEmailId");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.ChangeMobile) != null);
            var change = RegistrationScreen(Ludo2.RegistrationScreens.ChangeMobile);
            Type(change, "Mobile", "");
            Tap(change, "Submit");
            Dismiss("Please enter correct mobile number.");
            Type(change, "Mobile", lobbyMobile);
            Tap(change, "Submit");
            Dismiss("Mobile already exist");
            string newMobile = NewMobile();
            Type(change, "Mobile", newMobile);
            Tap(change, "Submit");
            Dismiss("OTP is sent on your mobile number, Please verify OTP");
            SubmitOtp(newMobile);
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null);
            var details = Ludo2.GlobalGameManager.instance.GetPlayerPersonalDetails();
            Assert.Equal(newMobile, details.mobileNo);
            Assert.Equal("Ravi", details.userName);
        }
    }
}
