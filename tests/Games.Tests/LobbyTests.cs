/*
 * Drives the lobby scene, build index 0, through xUnit facts against the test server. Each fact
 * first creates users or records over HTTP with LobbyUser, then loads scene 0 and pumps frames
 * with RunUntil until a UI condition holds, and then asserts on screens, texts, PlayerPrefs and
 * what the server holds. Shown and SubScreen find the visible top-level screen or registration
 * sub-screen, Type, Submit and Tap act as player input, and Dismiss waits for a message popup and
 * closes it. Profile and OnServer chain these steps, so a fact can start from a signed-in main
 * menu and read its results back from the server.
 */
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
        /// <summary>
        /// Read afresh on each use, because every LoadScene(0) makes a new controller. Between
        /// loads this can be a destroyed object, so conditions test `Menu &amp;&amp;` before
        /// touching it.
        /// </summary>
        static MainMenuController Menu => MainMenuController.instance;

        /// <summary>The shown (not hiding) screen of that type in its layer, or null.</summary>
        internal static GameObject Shown(ScreenType type)
        {
            // The controller's layer for the screen type picks which layer transform to search, so
            // only that layer's children are looked at.
            var layer = Menu.screenLayer[(int)Menu.GetScreenLayer(type)];
            // A child counts only if it has a ScreenScript, is not hiding, is active itself and
            // reports the requested type. The first match wins, and FirstOrDefault followed by ?.
            // gives null when nothing matches.
            return Enumerable.Range(0, layer.childCount).Select(i => layer.GetChild(i).GetComponent<ScreenScript>())
                .FirstOrDefault(s => s && !s.IsHiding() && s.gameObject.activeSelf && s.GetScreenType() == (int)type)?.gameObject;
        }

        /// <summary>
        /// Works like Shown but over RegistrationManager's children, and it does not test
        /// activeSelf. It returns null while no RegistrationManager exists, so it can be polled
        /// from the first frame.
        /// </summary>
        internal static GameObject SubScreen(RegistrationScreens type)
            => RegistrationManager.instance ? Enumerable.Range(0, RegistrationManager.instance.transform.childCount)
                .Select(i => RegistrationManager.instance.transform.GetChild(i).GetComponent<ScreenScript>())
                .FirstOrDefault(s => s && !s.IsHiding() && s.GetScreenType() == (int)type)?.gameObject : null;

        [Fact]
        public void Boot_without_a_session_shows_splash_then_the_login_screen_with_what_the_portal_sent()
        {
            SceneManager.LoadScene(0);
            // The splash is awaited before the login sub-screen, so the order splash-then-login is
            // what gets checked.
            RunUntil(() => Menu && Shown(ScreenType.SPLASH));
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            // Once login shows, the splash must be gone, the registration screen up and the main
            // menu not shown.
            Assert.Null(Shown(ScreenType.SPLASH));
            Assert.NotNull(Shown(ScreenType.REGISTRATION));
            Assert.Null(Shown(ScreenType.MAIN_MENU));
            // With no stored session the menu shows Guest. The notice, portal address, club names
            // and assets_version are the values the boot stored from the server's answers.
            Assert.Equal("Guest", Menu.userName.text);
            Assert.Equal("Welcome to the lobby. Play responsibly.", GlobalGameManager.instance.notice_text);
            Assert.Equal("https://portal.example/", GlobalGameManager.instance.GetPortalURL());
            Assert.Equal(new[] { "Club One", "Club Two" }, GlobalGameManager.club_list.Select(c => c.name));
            Assert.Equal("1", PlayerPrefs.GetString("assets_version"));
            // The fact fails if Player recorded any exception while the frames ran.
            Assert.Empty(Player.Exceptions);
        }

        [Fact]
        public void Boot_with_a_session_opens_the_main_menu_with_name_and_both_wallets()
        {
            // SignUp leaves a saved session in PlayerPrefs before the scene loads, so the boot
            // finds one; Stored() reads it the same way in later facts.
            int userId = LobbyUser.SignUp("Meera", mainWallet: 120, winWallet: 30);
            SceneManager.LoadScene(0);
            // The coin text shows both wallets summed, 120 + 30 = 150, so waiting on "150" also
            // waits for the wallet data to arrive.
            RunUntil(() => Menu && Menu.coinText.text == "150");
            Assert.NotNull(Shown(ScreenType.MAIN_MENU));
            Assert.Null(Shown(ScreenType.REGISTRATION));
            Assert.Equal("Meera", Menu.userName.text);
            // The ID label is "ID : " followed by the id that SignUp returned.
            Assert.Equal("ID : " + userId, Menu.UserIDText.text);
            Assert.Equal(userId, GlobalGameManager.USER_ID);
            // The clock label must be two two-digit groups around a colon, such as 09:05.
            Assert.Matches(@"^\d\d:\d\d$", Menu.currentTimeText.text);
            Assert.Empty(Player.Exceptions);
        }
    
        /// <summary>
        /// Sends a pointer click through the Button's handler, with an event for the current
        /// EventSystem, so its click listeners run as for a real tap. The object must carry a
        /// Button, or this throws.
        /// </summary>
        internal static void Tap(GameObject button) => button.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));

        [Fact]
        public void A_game_icon_downloads_its_bundle_on_the_first_tap_and_replaces_the_lobby_on_the_second()
        {
            LobbyUser.SignUp("Kiran");
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU));
            // Kept so the fact can check later that the lobby object is destroyed once a game
            // replaces it.
            var lobby = GlobalGameManager.instance.previousScene;
            var icon = MainMenuRoomHandller.instance.andarbahar_gameicon;
            Tap(icon);
            // The first tap starts the download on the same frame: the icon's download/downloading
            // child is already active.
            Assert.True(icon.transform.Find("download/downloading").gameObject.activeSelf);
            // The scene manager keeps one bundle slot per gameassetsdownloadlist entry, and a
            // filled slot marks a finished download.
            var slots = global_all_scene_manager.instance.assetsbundlelistgameobject;
            RunUntil(() => slots[(int)gameassetsdownloadlist.andarbahar] != null);
            // After the download the overlay hides and no Andar Bahar manager exists, so the first
            // tap only downloaded.
            Assert.False(icon.transform.Find("download").gameObject.activeSelf);
            Assert.False(Object.FindObjectOfType<gamemanager_andebhr>());

            // With the server out of reach a download records no bundle, and a second tap downloads it again
            // (Dragon's icon through loadassets, Teen Patti's through loadassets_and_wait).
            var dragon = MainMenuRoomHandller.instance.dragonvstiger_gameicon;
            var teenpatti = MainMenuRoomHandller.instance.teenpatti_gameicon;
            // The current GAME_SERVER value is saved so the finally can put it back even if a tap
            // throws, leaving the retry and later facts on the usual server.
            var server = System.Environment.GetEnvironmentVariable("GAME_SERVER");
            try
            {
                System.Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9"); // nothing listens there
                Tap(dragon);
                Tap(teenpatti);
            }
            finally { System.Environment.SetEnvironmentVariable("GAME_SERVER", server); }
            // For each icon the fact waits until either its PlayerPrefs key appears or its
            // downloading indicator turns off. It then requires the key to be absent, because a
            // failed download must record nothing.
            foreach (var (failed, key) in new[] { (dragon, "dragon_vs_tiger_gamescene"), (teenpatti, "teenpatti_object") })
            {
                RunUntil(() => PlayerPrefs.HasKey(key) || !failed.transform.Find("download/downloading").gameObject.activeSelf);
                Assert.False(PlayerPrefs.HasKey(key), key + " is recorded as downloaded after a failed download");
            }
            // With the variable restored, the same two taps download again, both slots fill and
            // both keys are recorded.
            Tap(dragon);
            Tap(teenpatti);
            RunUntil(() => slots[(int)gameassetsdownloadlist.dragonvstiger] != null && slots[(int)gameassetsdownloadlist.TEENPATTI_DATA] != null);
            Assert.True(PlayerPrefs.HasKey("dragon_vs_tiger_gamescene") && PlayerPrefs.HasKey("teenpatti_object"));

            // This icon's bundle is already in its slot, so this tap starts the game: its manager
            // exists right after the tap, before any frame runs.
            Tap(icon);
            Assert.NotNull(Object.FindObjectOfType<gamemanager_andebhr>());
            // Starting the game destroys the lobby object and its controller and stops the lobby's
            // background music.
            RunUntil(() => !lobby);
            Assert.False(MainMenuController.instance);
            Assert.False(SoundManager.instance.bgMusic.isPlaying);

            // The lobby is loaded again, and Spin2win must reach build index 8 with
            // GlobalGameManager still alive.
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU));
            Menu.HandleUiEvents(MainMenuButtonEvent.Spin2win);
            RunUntil(() => Object.FindObjectOfType<spin_gamemanager_all>());
            Assert.Equal(8, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(GlobalGameManager.instance);
        }
    
        /// <summary>The session the lobby keeps in PlayerPrefs.</summary>
        internal static PlayerPersonalDetails Stored() => JsonUtility.FromJson<PlayerPersonalDetails>(PlayerPrefsData.GetString(PrefsKey.PersonalDetails));

        [Fact]
        public void Session_refresh_moves_a_session_from_another_device_and_cashes_the_referral_bonus()
        {
            // The referrer starts with 10 in the main wallet. Its referral code, mobile and
            // password come from the session SignUp saved.
            int referrer = LobbyUser.SignUp("Dev", mainWallet: 10);
            string code = Stored().referralCode, mobile = Stored().mobileNo, password = Stored().password;
            // A friend registers with the referrer's code. The mobile is 5 followed by the
            // referrer id padded to nine digits, which gives ten digits unique to this referrer.
            LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Registration], new RegistrationData { userName = "Friend", mobile = "5" + referrer.ToString("D9"), password = "pw", email = "", referalCode = code });
            // The player's last login was on another phone.
            Assert.True((bool)LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login], new LoginData { email = mobile, password = password, LoginType = "phone", deviceId = "other-phone" })["status"]);

            SceneManager.LoadScene(0);
            // Booting with a session whose last login came from another device id raises the
            // different-device popup. Until it is answered, the coin text still reads 000.
            RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text.Contains("different device"));
            Assert.Equal("000", Menu.coinText.text);
            // Yes refreshes the session. The 10 in the main wallet plus the 50 referral bonus
            // gives 60, which the menu shows as 060 and the session keeps as mainWallet.
            MessageScript.instance.OnClickOnYes();
            RunUntil(() => Menu.coinText.text == "060");
            Assert.Equal("Dev", Menu.userName.text);
            Assert.Equal(code, Menu.ReferralCodeText.text);
            Assert.Equal(60f, float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet));
            // A second login from this device reports referredAmt 0, so the bonus is paid only
            // once.
            var again = LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login], new LoginData { email = mobile, password = password, LoginType = "phone", deviceId = SystemInfo.deviceUniqueIdentifier });
            Assert.Equal("0", again["result"]["referredAmt"].ToString());
            Assert.True(PlayerPrefs.HasKey("assets_version")); // the app version matched: nothing was cleared
        }
    
        /// <summary>
        /// Sets the InputField text of the named child of the shown sub-screen directly. It throws
        /// if that sub-screen is not shown or the child is missing.
        /// </summary>
        internal static void Type(RegistrationScreens screen, string field, string text)
            => SubScreen(screen).transform.Find(field).GetComponent<InputField>().text = text;

        /// <summary>
        /// Raises SUBMIT for that sub-screen through RegistrationManager.HandleEvents.
        /// </summary>
        internal static void Submit(RegistrationScreens screen) => RegistrationManager.instance.HandleEvents(RegistrationButtonEvents.SUBMIT, screen);

        /// <summary>Waits for the message popup with that text and closes it.</summary>
        internal static void Dismiss(string text)
        {
            // Gives the popup up to 10 seconds. On failure the message names the expected text,
            // the text actually shown (if any) and every recorded exception.
            Assert.True(Player.RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text.Contains(text), 10f),
                "no message " + text + (MessageScript.instance ? ", shown: " + MessageScript.instance.descText.text : "") + string.Join("; ", Player.Exceptions.Select(e => e.ToString())));
            // OK closes the popup, and 0.3 s of frames let it go before the next step looks for
            // another.
            MessageScript.instance.OnClickOnOk();
            Player.Run(0.3f);
        }

        /// <summary>
        /// Asks the server's otp endpoint for the code it currently holds for that mobile.
        /// </summary>
        static string Otp(string mobile) => LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/otp", new System.Collections.Generic.Dictionary<string, string> { ["mobile"] = mobile })["otp"].ToString();

        [Fact]
        public void Sign_up_from_the_lobby_with_an_otp_then_the_main_menu_opens()
        {
            SceneManager.LoadScene(0);
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            // Switches from login to the first registration sub-screen. One frame lets it appear
            // before Type looks for its fields.
            RegistrationManager.instance.HandleEvents(RegistrationButtonEvents.SHOW_SCREEN, RegistrationScreens.REGISTRATION_SCREEN_1);
            Player.Frame();
            // 4 followed by the clock ticks modulo a billion, padded to nine digits, gives a
            // ten-digit mobile that differs between runs.
            string mobile = "4" + (System.DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            Type(RegistrationScreens.REGISTRATION_SCREEN_1, "Name", "Lata");
            // Five digits fail the ten-digit mobile check, and the popup says so.
            Type(RegistrationScreens.REGISTRATION_SCREEN_1, "Mobile", "12345");
            Type(RegistrationScreens.REGISTRATION_SCREEN_1, "Password", "lata-pw");
            Submit(RegistrationScreens.REGISTRATION_SCREEN_1);
            Dismiss("valid 10 digit mobile");
            Type(RegistrationScreens.REGISTRATION_SCREEN_1, "Mobile", mobile);
            Submit(RegistrationScreens.REGISTRATION_SCREEN_1);
            Dismiss("OTP is sent");
            // The second sub-screen shows the mobile the OTP was sent to.
            Assert.Equal(mobile, SubScreen(RegistrationScreens.REGISTRATION_SCREEN_2).transform.Find("Mobile").GetComponent<Text>().text);

            // The code is read before the resend, so the fact can try an outdated code afterwards.
            string first = Otp(mobile);
            RegistrationManager.instance.HandleEvents(RegistrationButtonEvents.RESEND_OTP, RegistrationScreens.REGISTRATION_SCREEN_2);
            Dismiss("OTP is sent");
            // Submitting with the OTP field still empty is refused first.
            Submit(RegistrationScreens.REGISTRATION_SCREEN_2);
            Dismiss("Please enter valid OTP");
            // If the resend kept the same code, 0000 serves as the wrong one. Otherwise the first
            // code, now replaced, must be refused.
            Type(RegistrationScreens.REGISTRATION_SCREEN_2, "Otp", first == Otp(mobile) ? "0000" : first);
            Submit(RegistrationScreens.REGISTRATION_SCREEN_2);
            Dismiss("Invalid OTP");
            Type(RegistrationScreens.REGISTRATION_SCREEN_2, "Otp", Otp(mobile));
            Submit(RegistrationScreens.REGISTRATION_SCREEN_2);

            // Sign-up ends in the main menu with the typed name and a positive user id. After that
            // the registration screen closes, the stored session is marked OTP-verified, and the
            // saved user id matches.
            RunUntil(() => Shown(ScreenType.MAIN_MENU) && Menu.userName.text == "Lata" && GlobalGameManager.USER_ID > 0);
            RunUntil(() => !Shown(ScreenType.REGISTRATION));
            Assert.True(Stored().IsOtpVerified);
            Assert.Equal(GlobalGameManager.USER_ID, PlayerPrefsData.GetInt(PrefsKey.UserId));
        }

        [Fact]
        public void Login_refuses_a_bad_mobile_or_password_sends_an_unverified_user_to_the_otp_and_changes_the_password()
        {
            // A ten-digit mobile starting with 3 that varies with the clock. The user is
            // registered directly and never verifies an OTP.
            string mobile = "3" + (System.DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Registration], new RegistrationData { userName = "Om", mobile = mobile, password = "om-pass", email = "" });
            SceneManager.LoadScene(0);
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            // A letter inside the number fails the ten-digit mobile check.
            Type(RegistrationScreens.LOGIN_SCREEN, "Mobile", "98765x4321");
            Type(RegistrationScreens.LOGIN_SCREEN, "Password", "om-pass");
            Submit(RegistrationScreens.LOGIN_SCREEN);
            Dismiss("valid 10 digit mobile");
            Type(RegistrationScreens.LOGIN_SCREEN, "Mobile", mobile);
            Type(RegistrationScreens.LOGIN_SCREEN, "Password", "wrong");
            Submit(RegistrationScreens.LOGIN_SCREEN);
            // A registered mobile with the wrong password is refused.
            Dismiss("Incorrect email or password");
            Type(RegistrationScreens.LOGIN_SCREEN, "Password", "om-pass");
            // With the right password, an unverified user is sent an OTP instead of the menu, and
            // entering that code completes the login.
            Submit(RegistrationScreens.LOGIN_SCREEN);
            Dismiss("OTP is sent");
            Type(RegistrationScreens.REGISTRATION_SCREEN_2, "Otp", Otp(mobile));
            Submit(RegistrationScreens.REGISTRATION_SCREEN_2);
            RunUntil(() => Shown(ScreenType.MAIN_MENU) && Menu.userName.text == "Om" && !Shown(ScreenType.REGISTRATION));

            // Opens the registration screen over the menu on the change-password sub-screen, which
            // is passed as its enum number in text.
            Menu.ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)RegistrationScreens.CHANGE_PASSWORD).ToString());
            RunUntil(() => SubScreen(RegistrationScreens.CHANGE_PASSWORD));
            Type(RegistrationScreens.CHANGE_PASSWORD, "OldPassword", "om-pass");
            Type(RegistrationScreens.CHANGE_PASSWORD, "NewPassword", "om-new-pass");
            // A confirmation that differs from the new password is refused with a do-not-match
            // message.
            Type(RegistrationScreens.CHANGE_PASSWORD, "ConfirmPassword", "om-other");
            Submit(RegistrationScreens.CHANGE_PASSWORD);
            Dismiss("do not match");
            Type(RegistrationScreens.CHANGE_PASSWORD, "ConfirmPassword", "om-new-pass");
            Submit(RegistrationScreens.CHANGE_PASSWORD);
            Dismiss("Password changed successfully");
            // The saved session now holds the new password, and the server refuses a login with
            // the old one.
            Assert.Equal("om-new-pass", Stored().password);
            Assert.False((bool)LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login], new LoginData { email = mobile, password = "om-pass", LoginType = "phone" })["status"]);
        }
    
        [Fact]
        public void Login_on_a_phone_that_is_not_the_accounts_device_takes_the_session_over_after_yes()
        {
            LobbyUser.SignUp("Moti", mainWallet: 40);
            string mobile = Stored().mobileNo, password = Stored().password;
            // A login that names another device id moves the account to that device, so the next
            // boot asks about a different device.
            LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login], new LoginData { email = mobile, password = password, LoginType = "phone", deviceId = "other-phone" });
            SceneManager.LoadScene(0);
            RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text.Contains("different device"));
            var refresh = MessageScript.instance;
            // No turns down the session offer and leads to the login sub-screen.
            refresh.OnClickOnNo();
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            Type(RegistrationScreens.LOGIN_SCREEN, "Mobile", mobile);
            Type(RegistrationScreens.LOGIN_SCREEN, "Password", password);
            Submit(RegistrationScreens.LOGIN_SCREEN);
            // Logging in from this device asks again through a new popup, told apart from the
            // declined one by instance.
            RunUntil(() => MessageScript.instance && MessageScript.instance != refresh && MessageScript.instance.descText.text.Contains("different device"));
            MessageScript.instance.OnClickOnYes();
            // Yes takes the session over, and the menu shows 40 formatted by
            // Utility.ConvertAmountText.
            RunUntil(() => Shown(ScreenType.MAIN_MENU) && Menu.coinText.text == Utility.ConvertAmountText("40") && !Shown(ScreenType.REGISTRATION));
            Assert.Equal("Moti", Menu.userName.text);
        }
    
        /// <summary>A signed-up user with that money in the main menu, then the profile opened by the lobby's button for that sub-screen.</summary>
        internal static PlayerProfileManager Profile(MainMenuButtonEvent button, string name, float main, float win, float bonus = 0)
        {
            // The money arguments fill the main, win and bonus wallets in that order.
            LobbyUser.SignUp(name, main, win, bonus);
            SceneManager.LoadScene(0);
            // Waits until the coin text matches main + win formatted as the lobby formats amounts,
            // and until the menu's button lock has lifted before the button event is sent.
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU) && Menu.coinText.text == Utility.ConvertAmountText((main + win).ToString()) && !Menu.IsButtonLock());
            Menu.HandleUiEvents(button);
            // Waits until the profile has loaded a KYC state, shows the winnings as the
            // withdrawable text and the loading screen is gone.
            RunUntil(() => PlayerProfileManager.instance && !string.IsNullOrEmpty(PlayerProfileManager.instance.kycStatus.isKycVerified)
                && PlayerProfileManager.instance.withdrawableText_profile.text == win.ToString() && !Shown(ScreenType.LOADING));
            return PlayerProfileManager.instance;
        }

        /// <summary>A field of the stored player's record on the stand-in server (its login answer).</summary>
        static string OnServer(string key) => LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login],
            new LoginData { email = Stored().mobileNo, password = Stored().password, LoginType = "phone", deviceId = SystemInfo.deviceUniqueIdentifier })["result"][key].ToString();

        [Fact]
        public void Profile_shows_wallets_bonus_and_kyc_state_then_saves_an_edit_and_an_avatar()
        {
            // Main 200 + win 70 gives the 270 coin text, and the 15 bonus is shown with two
            // decimals.
            var profile = Profile(MainMenuButtonEvent.PLAYER_PROFILE, "Nila", 200, 70, 15);
            Assert.Equal("270", profile.coinsText_profile.text);
            Assert.Equal("15.00", profile.BonusText_profile.text);
            // With winnings of 70 the withdrawable amount text reads 7₹, a tenth of the winnings.
            Assert.Equal("7₹", profile.withdrawable_Amount_Text.text);
            Assert.Equal("Nila", profile.userNameInputField.text);
            Assert.Equal("Pending", profile.kycStatus.isKycVerified);
            // The profile button opens sub-screen 0 and a fresh user's KYC is Pending.
            Assert.True(profile.subScreens[0].activeSelf);

            profile.userNameInputField.text = "Nila Rao";
            profile.emailIdInputField.text = "nila@mail.example";
            // The update sends the edited name and email. The menu then shows the new name, and
            // the server's login answer carries the new email.
            profile.OnClickOnUpdateProfile();
            Dismiss("Profile updated successfully");
            Assert.Equal("Nila Rao", Menu.userName.text);
            Assert.Equal("nila@mail.example", OnServer("emailId"));

            // The avatar picker is inactive under the profile, so it is fetched with
            // includeInactive and switched on before image 2 is clicked. Choosing an image closes
            // it.
            var avatar = profile.GetComponentInChildren<avatar_controller>(true);
            avatar.gameObject.SetActive(true);
            avatar.click_avatar_image(2);
            RunUntil(() => !avatar.gameObject.activeSelf);
            // The server's profile-image field ends in .png, and the profile photo shows the very
            // texture held in GlobalGameManager.playerProfileImage.
            Assert.EndsWith(".png", OnServer("userProfile"));
            Assert.Same(GlobalGameManager.playerProfileImage, profile.profileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture);
        }

        [Fact]
        public void Kyc_bank_details_are_checked_submitted_and_shown_back()
        {
            // The KYC button opens sub-screen 2. Sub-screen 3 holds the bank form filled below.
            var profile = Profile(MainMenuButtonEvent.KYC, "Ira", 0, 0);
            Assert.True(profile.subScreens[2].activeSelf);
            var bank = profile.subScreens[3].transform;
            bank.Find("Number").GetComponent<InputField>().text = "12345678901";
            bank.Find("Name").GetComponent<InputField>().text = "Ira Menon";
            bank.Find("IFSC").GetComponent<InputField>().text = "SBI1";
            bank.Find("BankName").GetComponent<InputField>().text = "State Bank";
            // SBI1 is refused as an IFSC, while SBIN0001234 below is accepted.
            profile.OnBankDetailsSubmit();
            Dismiss("valid IFSC");
            bank.Find("IFSC").GetComponent<InputField>().text = "SBIN0001234";
            profile.OnBankDetailsSubmit();
            Dismiss("Bank details submitted successfully");
            // Waits until the profile has reloaded the KYC record with the account number. The KYC
            // row then shows it as Pending with an Update button.
            RunUntil(() => profile.kycStatus.bankAcNumber == "12345678901");
            var kyc = profile.subScreens[2].transform;
            Assert.Equal("12345678901", kyc.Find("BankDetails/Text").GetComponent<Text>().text);
            Assert.Equal("Pending", kyc.Find("BankDetails/Status").GetComponent<Text>().text);
            Assert.Equal("Update", kyc.Find("BankDetails/btn/Text").GetComponent<Text>().text);
            // The redeem screen's bank line joins the bank name's first word and the account
            // number around an @.
            Assert.Equal("State @12345678901", profile.Bank_acount_details_txt_redeem.text);
        }

        [Fact]
        public void Withdraw_by_upi_or_bank_takes_the_winnings_and_refuses_what_the_balance_or_minimum_cannot_cover()
        {
            // Main 100 and win 1500. The withdraw button opens sub-screen 4.
            var profile = Profile(MainMenuButtonEvent.Withdrawl, "Ravi", 100, 1500);
            Assert.True(profile.subScreens[4].activeSelf);
            // Makes the button the EventSystem's selected object before calling
            // select_withdraw_amount, then checks that the button's active image took the tick
            // sprite.
            void Pick(int amount) // a tap on the amount's button, which the scene wires to select_withdraw_amount(amount)
            {
                var button = profile.all_withdraw_amount_button.Single(b => b.name == "Withdraw" + amount);
                EventSystem.current.SetSelectedGameObject(button.gameObject);
                profile.select_withdraw_amount(amount);
                Assert.Same(profile.active_tick, button.transform.Find("active").GetComponent<Image>().sprite);
            }
            // By the balances asserted here, a pick withdraws ten times its number. So 200 would
            // need 2000 of the 1500 winnings and is refused.
            Pick(200);
            profile.OnClickRedeemAmount();
            Dismiss("not have enough redeemable balance");

            // 100 takes 1000 of the winnings and is accepted, so the method popup appears. Yes
            // chooses UPI.
            Pick(100);
            profile.OnClickRedeemAmount();
            RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text.Contains("withdraw method"));
            MessageScript.instance.OnClickOnYes();
            var upi = profile.enterPaytmNumber.transform.Find("Upi").GetComponent<InputField>();
            upi.text = "ravi.upi";
            profile.OnSubmitPaytmMobile(upi);
            // A UPI id without an @ is refused, and one with an @ sends the request.
            Dismiss("valid UPI ID");
            upi.text = "ravi@upi";
            profile.OnSubmitPaytmMobile(upi);
            Dismiss("WithDraw Request is send Successfully");
            // The winnings fall from 1500 to 1500 − 1000 = 500 once the request is sent.
            RunUntil(() => profile.withdrawableText_profile.text == "500" && !Shown(ScreenType.LOADING));

            Pick(20);
            profile.OnClickRedeemAmount();
            RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text.Contains("withdraw method"));
            // No chooses the bank route, which, with no bank details stored, asks for them. The
            // server's winnings stay at 500.
            MessageScript.instance.OnClickOnNo();
            Dismiss("add your bank details");
            Assert.Equal("500", OnServer("winWallet"));

            // The redeem screen: closed for a KYC not approved; once approved, a request under the minimum or over
            // the winnings is refused.
            var redeem = Menu.transform.Find("RedeemScreen").GetComponent<ReedemManager>();
            // Activating the redeem screen checks the KYC. While the KYC is Pending it shows the
            // not-updated popup, and No returns to the menu with the profile closed.
            redeem.gameObject.SetActive(true);
            RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text.Contains("KYC is not updated"));
            MessageScript.instance.OnClickOnNo();
            RunUntil(() => Shown(ScreenType.MAIN_MENU) && !PlayerProfileManager.instance);
            // The server's kyc endpoint marks the user Verified. The lobby is then reloaded so the
            // redeem screen reads the new state when activated.
            LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/kyc", new System.Collections.Generic.Dictionary<string, object> { ["userId"] = GlobalGameManager.USER_ID, ["kyc_status"] = "Verified" });
            SceneManager.LoadScene(0); // the lobby again, its redeem screen not yet opened
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU) && !Menu.IsButtonLock());
            redeem = Menu.transform.Find("RedeemScreen").GetComponent<ReedemManager>();
            redeem.gameObject.SetActive(true);
            RunUntil(() => redeem.withdrawbleAmountinString == "500");
            // Against 500 withdrawable: 20 is under the minimum, 900 is more than the winnings,
            // and 120 goes through, leaving 500 − 120 = 380.
            foreach (var (amount, answer) in new[] { ("20", "Minimum withdraw amount"), ("900", "not have enough redeemable"), ("120", "Redeem request sent successfully") })
            {
                redeem.inputField.text = amount;
                redeem.OnClickOnWithdraw();
                Dismiss(answer);
            }
            Assert.Equal("380", OnServer("winWallet"));
        }

        [Fact]
        public void History_lists_transactions_games_and_referrals_as_rows()
        {
            // A user with 2000 winnings. Before the lobby loads, the server records a friend
            // registered with its code, one won game (bet 100, won 190) and a 300 UPI withdrawal
            // sent to the payments service.
            LobbyUser.SignUp("Tara", 0, 2000);
            int me = GlobalGameManager.USER_ID;
            string code = Stored().referralCode;
            // The friend's mobile is 2 followed by the user id padded to nine digits.
            LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Registration], new RegistrationData { userName = "Guru", mobile = "2" + me.ToString("D9"), password = "pw", email = "", referalCode = code });
            LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/game", new System.Collections.Generic.Dictionary<string, object> { ["userId"] = me, ["gameType"] = "ANDARBAHAR", ["betValue"] = 100, ["isWin"] = "Win", ["winOrLossAmount"] = 190 });
            LobbyUser.Post("http://payments.example:3001/withdraw", new System.Collections.Generic.Dictionary<string, object> { ["user_id"] = me, ["type"] = "upi", ["upi_id"] = "tara@upi", ["amount"] = 300 });
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU) && !Menu.IsButtonLock());
            Menu.HandleUiEvents(MainMenuButtonEvent.Transaction);
            // The transaction list fills with two rows: the withdrawal (300, Pending) first, then
            // the game (190, Win).
            RunUntil(() => PlayerProfileManager.instance && PlayerProfileManager.instance.transactionDataContainer.childCount == 2);
            var profile = PlayerProfileManager.instance;
            var rows = profile.transactionDataContainer;
            Assert.Equal("Withdraw", rows.GetChild(0).Find("type").GetComponent<Text>().text);
            Assert.Equal("300", rows.GetChild(0).Find("amount").GetComponent<Text>().text);
            Assert.Equal("Pending", rows.GetChild(0).Find("status").GetComponent<Text>().text);
            Assert.Equal("13", rows.GetChild(0).name);
            Assert.Equal(("ANDARBAHAR", "190", "Win"), (rows.GetChild(1).Find("type").GetComponent<Text>().text, rows.GetChild(1).Find("amount").GetComponent<Text>().text, rows.GetChild(1).Find("status").GetComponent<Text>().text));

            // Arrow paging waits until both loading screens have closed.
            RunUntil(() => !Shown(ScreenType.LOADING) && !profile.loadingScreen.activeSelf);
            // Arrow false moves on to the game history. It holds the one game, with Win and +190
            // on a second line.
            profile.OnClickOnArrowButtons(false);
            RunUntil(() => profile.gameHistoryContainer.childCount == 1);
            var game = profile.gameHistoryContainer.GetChild(0);
            Assert.Equal("ANDARBAHAR", game.Find("gametype").GetComponent<Text>().text);
            Assert.Equal("Win\n(+190)", game.Find("winloss").GetComponent<Text>().text);

            // With the page index set to 8, the same arrow moves to the referral list, where the
            // friend's row carries 50 points.
            profile.currentScreenIndex = 8;
            profile.OnClickOnArrowButtons(false);
            RunUntil(() => profile.referalPointContainer.childCount == 1);
            Assert.Equal("Guru", profile.referalPointContainer.GetChild(0).Find("username").GetComponent<Text>().text);
            Assert.Equal("50", profile.referalPointContainer.GetChild(0).Find("rewardPoint").GetComponent<Text>().text);
        }
    
        /// <summary>
        /// Posts the version and maintenance flag that the version check will answer with, always
        /// with the same maintenance message.
        /// </summary>
        static void Settings(string version, string maintenance)
            => LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/settings", new System.Collections.Generic.Dictionary<string, string> { ["version"] = version, ["maintainance"] = maintenance, ["maintainanceMsg"] = "Back at noon" });

        [Fact]
        public void The_version_check_stops_for_maintenance_and_clears_the_saved_session_for_another_version()
        {
            LobbyUser.SignUp("Veda");
            // The finally puts the server back to version 1.0 with maintenance off even when an
            // assertion fails, so later facts boot normally.
            try
            {
                // With maintenance on, the boot stops on the server's message and the stored
                // session stays.
                Settings("1.0", "Yes");
                SceneManager.LoadScene(0);
                RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text == "Back at noon");
                Assert.True(PlayerPrefsData.HasKey(PrefsKey.PersonalDetails));
                MessageScript.instance.OnClickOnOk();
                Player.Run(0.5f);

                // With a different version and maintenance off, the check announces a new version
                // and removes both the stored details and the user id.
                Settings("2.0", "No");
                Menu.CheckAppVersion();
                RunUntil(() => MessageScript.instance && MessageScript.instance.descText.text.Contains("New app version found"));
                Assert.False(PlayerPrefsData.HasKey(PrefsKey.PersonalDetails));
                Assert.False(PlayerPrefsData.HasKey(PrefsKey.UserId));
            }
            finally { Settings("1.0", "No"); }
        }
    }
}
