/*
 * Drives Ludo's menu side end to end: each test signs up a lobby user, loads scene 0, taps the
 * lobby's Ludo icon and then works the menu by invoking its button handlers. It waits with
 * Player.RunUntil for screens, messages and wallet values to appear, and checks both the UI text
 * and the server's records. The server is reached through direct HTTP posts to the local server on
 * port 3001. Tests share that server and the static mobile counter, so each test makes fresh
 * mobile numbers with NewMobile rather than reusing fixed ones. Handlers are called only after the
 * menu's button lock clears (Tap, Press), and shown messages are closed with Dismiss before the
 * next step.
 */
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Starts below 90,000,000, so with "D9" padding the number stays 9 digits and NewMobile
        /// gives 10 digits in total; for example, seed 12345678 becomes 12345679, then "012345679",
        /// then "9012345679". The time-based start makes numbers from an earlier run unlikely to
        /// repeat in this one, and the static counter keeps numbers distinct across the tests of
        /// this class.
        /// </summary>
        static int mobileSeed = (int)(DateTime.UtcNow.Ticks % 90000000);

        /// <summary>A new 10-digit mobile number.</summary>
        internal static string NewMobile() => "9" + (++mobileSeed).ToString("D9");

        /// <summary>A stand-in server hook or route, called directly (not by the game).</summary>
        internal static JsonData Post(string path, object body)
        {
            // Blocks on .Result, so the test thread waits for the reply before it moves on; the
            // reply body is parsed as JSON whatever the status code.
            using var http = new System.Net.Http.HttpClient();
            // The anonymous body object is serialized by LitJson, so its property names become the
            // JSON keys the route reads (for example "userId", "mobile").
            var content = new System.Net.Http.StringContent(JsonMapper.ToJson(body), System.Text.Encoding.UTF8, "application/json");
            return JsonMapper.ToObject(http.PostAsync("http://127.0.0.1:3001" + path, content).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The lobby's Ludo icon, tapped as the player does: the first tap downloads the bundle into slot 5 (unless
        /// the lobby's start is loading it already), the next one makes its prefab.</summary>
        internal static Ludo2.GlobalGameManager EnterLudo()
        {
            // The lambda returns a Unity object that converts to bool through Unity's implicit
            // operator, so the wait ends once the lobby's singleton exists and is not destroyed.
            Assert.True(Player.RunUntil(() => MainMenuRoomHandller.instance, 10f), "no lobby");
            Player.Frame(); // the icons' Start wires their taps
            void Tap() => LobbyTests.Tap(MainMenuRoomHandller.instance.ludo_gameicon);
            var slots = global_all_scene_manager.instance.assetsbundlelistgameobject;
            // A filled slot means the bundle is already loaded (for example when Ludo is entered a
            // second time in one test), so no download tap is needed and the single tap below
            // makes the prefab.
            if (slots[(int)gameassetsdownloadlist.ludo] == null) Tap();
            // The icon takes the second tap once no download of it runs (a stored bundle key starts one at the lobby's start).
            var downloading = MainMenuRoomHandller.instance.ludo_gameicon.transform.Find("download/downloading").gameObject;
            // Both conditions are needed: a filled slot alone can still have a download running,
            // and during that run the icon does not take the tap that makes the prefab.
            Assert.True(Player.RunUntil(() => slots[(int)gameassetsdownloadlist.ludo] != null && !downloading.activeInHierarchy, 10f), "no ludo bundle");
            // This tap instantiates Ludo's prefab; callers still wait for its screens, since the
            // menu fills in over later frames.
            Tap();
            return Ludo2.GlobalGameManager.instance;
        }

        /// <summary>
        /// The tests treat a non-null result as "that screen is open now", and it is null before
        /// Ludo's controller exists.
        /// </summary>
        static GameObject Screen(Ludo2.MainMenuScreens screen) => Ludo2.MainMenuController.instance ? Ludo2.MainMenuController.instance.GetScreen(screen) : null;

        /// <summary>
        /// Null until a message script exists, so a comparison with any expected text stays false
        /// until a message is shown.
        /// </summary>
        static string MessageText() => Ludo2.MessageScript.instance ? Ludo2.MessageScript.instance.descText.text : null;

        /// <summary>The registration sub-screen shown now (a child of the Registration screen), or null.</summary>
        static GameObject RegistrationScreen(Ludo2.RegistrationScreens screen)
        {
            // Null before the registration manager exists, so callers' waits keep polling instead
            // of throwing.
            var manager = Ludo2.RegistrationManager.instance;
            if (!manager) return null;
            // Only direct children are searched; the first active child whose category and
            // sub-screen both match is returned, and inactive copies are skipped.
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
            // Without this wait the handler runs while the lock is on and the tap is ignored.
            // Transform.Find gives null for a wrong path, so a bad path fails here with a null
            // reference.
            Assert.True(Player.RunUntil(() => !Ludo2.MainMenuController.instance.ISButtonLock(), 2f), "buttons locked");
            screen.transform.Find(path).GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>
        /// Same lock wait as Tap, for handlers that are called directly instead of through a Button
        /// found by path.
        /// </summary>
        static void Press(Action handler)
        {
            Assert.True(Player.RunUntil(() => !Ludo2.MainMenuController.instance.ISButtonLock(), 2f), "buttons locked");
            handler();
        }

        /// <summary>Waits for that message, then closes it with its OK button.</summary>
        static void Dismiss(string message)
        {
            // The failure text includes the message actually shown, so a wrong or missing message
            // can be told apart.
            Assert.True(Player.RunUntil(() => MessageText() == message, 10f), $"no message \"{message}\", shown: \"{MessageText()}\"");
            Press(() => Ludo2.MessageScript.instance.OnClickOnOk());
            // One frame lets the close take effect before the next step looks for screens or
            // messages.
            Player.Frame();
        }

        /// <summary>
        /// Reads the OTP the server holds for that mobile; the result is compared with "" to tell
        /// whether one has been made yet.
        /// </summary>
        static string ServerOtp(string mobile) => Post("/standin/otp", new { mobile })["otp"].ToString();

        /// <summary>Enters the OTP the server made for that mobile on the OTP screen and submits it.</summary>
        static void SubmitOtp(string mobile)
        {
            // Each poll asks the server again, so the wait covers both the OTP screen opening and
            // the server having made the code.
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.OTP_Verification) != null && ServerOtp(mobile) != "");
            var otp = RegistrationScreen(Ludo2.RegistrationScreens.OTP_Verification);
            // The OTP is read again after the wait, so the value typed is the one the server holds
            // at submit time.
            Type(otp, "Otp", ServerOtp(mobile));
            Tap(otp, "Submit");
        }

        /// <summary>Lobby user in Ludo's main menu; its details.</summary>
        static Ludo2.PlayerPersonalDetails LudoMenu(float mainWallet = 0, float winWallet = 0, string name = "Asha")
        {
            // A fresh scene load after sign-up makes the lobby start with this user's session,
            // which Ludo takes over on entry.
            LobbyUser.SignUp(name, mainWallet: mainWallet, winWallet: winWallet);
            SceneManager.LoadScene(0);
            Player.Run(1f);
            var ludo = EnterLudo();
            // Waiting until coins no longer reads "000" lets the returned details carry the wallet
            // the menu fetched; the returned object is the live one, so later changes by the game
            // show in it.
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && ludo.GetPlayerPersonalDetails().coins != "000");
            return ludo.GetPlayerPersonalDetails();
        }

        [Fact]
        public void Entering_ludo_from_the_lobby_opens_its_menu_with_the_lobbys_user_and_wallet()
        {
            // With wallets of 150 and 20, the menu's coins and balance text are expected to read
            // their sum, "170".
            int userId = LobbyUser.SignUp("Asha", mainWallet: 150, winWallet: 20);
            SceneManager.LoadScene(0);
            Player.Frame();

            var ludo = EnterLudo();
            // The wait ends on "170" rather than on the screen alone, so the checks below see the
            // fetched wallet instead of an earlier value.
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && ludo.GetPlayerPersonalDetails().coins == "170");

            var details = ludo.GetPlayerPersonalDetails();
            Assert.Equal(userId.ToString(), details.userId);
            // global:: picks the lobby's GlobalGameManager rather than Ludo2's, so the check
            // confirms that Ludo took the lobby session's mobile number.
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
            // Quits are counted through Application.quitting, so the test sees the game's quit
            // calls without ending the run.
            int quits = 0;
            Action onQuit = () => quits++;
            Application.quitting += onQuit;
            try
            {
                var ludo = EnterLudo();
                // The settings change is made after entry; the test then waits for the maintenance
                // message, which it expects from the menu's start, to show the server's text.
                Post("/standin/settings", new { maintainance = "Yes", maintainanceMsg = "Back at noon" });
                RunUntil(() => MessageText() == "Back at noon");
                Ludo2.MessageScript.instance.OnClickOnOk();
                // Exactly one quit must follow the OK on the maintenance message.
                Assert.Equal(1, quits);

                // The old controller and manager are destroyed so that the next entry builds new
                // ones and reads the settings again; Destroy completes at the end of the frame,
                // hence the frame below.
                UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<Ludo2.MainMenuController>().gameObject);
                UnityEngine.Object.Destroy(ludo.gameObject);
                Player.Frame();
                // The bundle slot is still filled from the first entry, so EnterLudo takes one tap
                // here.
                EnterLudo();
                // Version "0.9" differs from Application.version (restored in finally), which the
                // test expects to raise the update prompt.
                Post("/standin/settings", new { maintainance = "No", version = "0.9" });
                RunUntil(() => MessageText() == "Please update your application");
                Assert.Equal("Update", Ludo2.MessageScript.instance.yesButtonText.text);
                // Choosing No on the update prompt is expected to quit again, so the count must
                // pass 1 within 3 s.
                Ludo2.MessageScript.instance.OnClickOnNo();
                RunUntil(() => quits > 1, 3f);
            }
            finally
            {
                // The handler is removed and the server's settings are restored even on failure,
                // because the server is shared and later tests would otherwise start in
                // maintenance or with a version mismatch.
                Application.quitting -= onQuit;
                Post("/standin/settings", new { maintainance = "No", version = Application.version });
            }
        }

        [Fact]
        public void Ludo_registration_and_a_lobby_users_phone_login_go_through_the_otp_to_the_menu()
        {
            var details = LudoMenu();
            // Copied out now because logout clears the live details object, as the assertion below
            // shows for userId.
            string lobbyMobile = details.mobileNo, lobbyUserId = details.userId;
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("logout"));
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Login) != null);
            // details is the live object, so logout emptying its userId proves the session was
            // cleared in place.
            Assert.Equal("", details.userId);

            Tap(RegistrationScreen(Ludo2.RegistrationScreens.Login), "Register");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Registration) != null);
            var form = RegistrationScreen(Ludo2.RegistrationScreens.Registration);
            string mobile = NewMobile();
            Type(form, "Bg/Name", "Ravi");
            Type(form, "Bg/Mobile", mobile);
            Tap(form, "Submit");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.OTP_Verification) != null);
            var countdown = RegistrationScreen(Ludo2.RegistrationScreens.OTP_Verification).GetComponent<Ludo2.OtpManager>();
            // The countdown reaching "in 58 s" shows the timer is running; the Resend button stays
            // disabled during it.
            RunUntil(() => countdown.resend_time.text == "in 58 s");
            Assert.False(countdown.transform.Find("Resend").GetComponent<Button>().interactable);
            SubmitOtp(mobile);
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && Ludo2.MenuHandller.instance.userNameText.text == "Ravi");
            // The same live object now holds the new registered user's id.
            Assert.NotEqual("", details.userId);

            // The lobby's user (signed up with a password) logs in with the mobile number and the OTP alone.
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("logout"));
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Login) != null);
            var login = RegistrationScreen(Ludo2.RegistrationScreens.Login);
            // The lobby user signed up with a password, yet only the mobile number is typed here;
            // the OTP then completes the login.
            Type(login, "Bg/Mobile", lobbyMobile);
            Tap(login, "Submit");
            SubmitOtp(lobbyMobile);
            // All three conditions must hold together, so the wait also confirms the login
            // switched back to the lobby user and not just to any signed-in user.
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && details.userId == lobbyUserId && Ludo2.MenuHandller.instance.userNameText.text == "Asha");
            // The registration screen must be closed once the menu is back.
            Assert.Null(Screen(Ludo2.MainMenuScreens.Registration));
        }

        [Fact]
        public void Ludo_forgot_password_and_change_mobile_refuse_a_short_or_unknown_mobile_and_verify_the_new_one()
        {
            string lobbyMobile = LudoMenu().mobileNo;
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("logout"));
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.Login) != null);
            var login = RegistrationScreen(Ludo2.RegistrationScreens.Login);
            // Five digits fail the mobile check on the device, so the game's message shows without
            // any server reply.
            Type(login, "Bg/Mobile", "98765");
            Tap(login, "Submit");
            Dismiss("Please enter correct mobile no");

            Tap(login, "ForgotPassword");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.ForgotPassword) != null);
            var forgot = RegistrationScreen(Ludo2.RegistrationScreens.ForgotPassword);
            // Submitting the empty field is refused with the "correct mobile number" message.
            Tap(forgot, "Submit");
            Dismiss("Please enter correct mobile number.");
            // The field named Emailid takes a mobile number here; a fresh number reaches the
            // server, which reports it as unregistered.
            Type(forgot, "Emailid", NewMobile());
            Tap(forgot, "Submit");
            Dismiss("Mobile number is not registered");
            // The lobby user's mobile is registered, so this submit succeeds and the screen
            // returns to login.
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
            // The ChangeEmailId button on the OTP screen opens the ChangeMobile sub-screen for the
            // pending registration.
            Tap(RegistrationScreen(Ludo2.RegistrationScreens.OTP_Verification), "ChangeEmailId");
            RunUntil(() => RegistrationScreen(Ludo2.RegistrationScreens.ChangeMobile) != null);
            var change = RegistrationScreen(Ludo2.RegistrationScreens.ChangeMobile);
            Type(change, "Mobile", "");
            Tap(change, "Submit");
            Dismiss("Please enter correct mobile number.");
            // The lobby user already holds this mobile, so the change is refused.
            Type(change, "Mobile", lobbyMobile);
            Tap(change, "Submit");
            Dismiss("Mobile already exist");
            string newMobile = NewMobile();
            Type(change, "Mobile", newMobile);
            Tap(change, "Submit");
            Dismiss("OTP is sent on your mobile number, Please verify OTP");
            // The OTP is the one made for the new mobile, not for the number first registered.
            SubmitOtp(newMobile);
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null);
            var details = Ludo2.GlobalGameManager.instance.GetPlayerPersonalDetails();
            // The registered account ends up with the changed mobile and the name typed on the
            // form.
            Assert.Equal(newMobile, details.mobileNo);
            Assert.Equal("Ravi", details.userName);
        }

        [Fact]
        public void Ludo_wallet_lists_packages_gates_withdraw_on_kyc_and_the_minimum_and_applies_a_coupon_once()
        {
            var details = LudoMenu(mainWallet: 100, winWallet: 200);
            int userId = int.Parse(details.userId);
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("wallet"));
            // Waits for the wallet screen to show " 100" (with its leading space), the main wallet
            // of 100.
            RunUntil(() => Ludo2.PayoutManagementScript.instance && Ludo2.PayoutManagementScript.instance.TotalBalance.text == " 100");
            var payout = Ludo2.PayoutManagementScript.instance;

            Press(() => payout.OnClickOnButton("addMoney"));
            var packages = Ludo2.WalletManager.instance.GetComponentInChildren<Ludo2.addmoney_packahes>();
            // The wait ends once three package rows exist, so GetChild(1) below is the middle row.
            RunUntil(() => packages && packages.context.childCount == 3);
            var row = packages.context.GetChild(1);
            Assert.Equal("550", row.Find("coin_pnl/Text").GetComponent<Text>().text);
            Assert.Equal("500", row.Find("coin_pnl (1)/Text").GetComponent<Text>().text);
            // Printed captures the log during the tap; opening a URL is logged as "OpenURL: …",
            // which the regex checks for the user's id and the values 2 and 500 in the path.
            string opened = Printed(() => row.Find("coin_pnl (1)").GetComponent<Button>().onClick.Invoke());
            Assert.Matches("OpenURL: .*/register/payupi/A\\w+/" + userId + "/2/500", opened);

            Press(() => Ludo2.WalletManager.instance.OnClickOnButton("back"));
            Press(() => payout.OnClickOnButton("withdrawMoney"));
            // The user is not KYC-approved, so withdraw shows this prompt instead of the withdraw
            // screen.
            RunUntil(() => MessageText() == "Your KYC is not approved yet, please make sure your KYC details are filled");
            Press(() => Ludo2.MessageScript.instance.OnClickOnNo());

            // Marking KYC verified on the server alone is not enough: the wallet is closed and
            // reopened so a new PayoutManagementScript fetches the approved status.
            Post("/standin/kyc", new { userId, kyc_status = "Verified" });
            Press(() => payout.OnClickOnButton("back"));
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("wallet"));
            // Both conditions are needed: the live details must show approval, and the script must
            // be a new instance rather than the one held in payout.
            RunUntil(() => details.isKycApproved && Ludo2.PayoutManagementScript.instance != payout);
            payout = Ludo2.PayoutManagementScript.instance;
            Press(() => payout.OnClickOnButton("withdrawMoney"));
            RunUntil(() => Ludo2.WalletManager.instance && Ludo2.WalletManager.instance.screens[(int)Ludo2.WalletScreens.WithdrawMoney].activeSelf);
            var wallet = Ludo2.WalletManager.instance;
            // The withdrawable amount is the winning wallet, 200, not the main wallet.
            Assert.Equal("Withdrawable Amount : 200", wallet.screens[(int)Ludo2.WalletScreens.WithdrawMoney].transform.Find("CurrentBalance").GetComponent<Text>().text);
            wallet.withdrawMoneyInputField.text = "50";
            // 50 is below the minimum of 100, so only a toast appears and no request is sent.
            Assert.Contains("Toast: Minimum amount to withdraw is 100", Printed(() => Press(() => wallet.OnClickOnButton("submitWithdrawMoney"))));
            wallet.withdrawMoneyInputField.text = "250";
            Press(() => wallet.OnClickOnButton("submitWithdrawMoney"));
            // 250 exceeds the 200 in the winning wallet, so the request is refused.
            Dismiss("Insufficient balance in your winning wallet");
            wallet.withdrawMoneyInputField.text = "150";
            Press(() => wallet.OnClickOnButton("submitWithdrawMoney"));
            Dismiss("Withdraw request is sent, amount will be credited to your account within 2 or 3 working days");
            // After withdrawing 150 the winning wallet falls from 200 to 50.
            RunUntil(() => details.winWallet == "50");

            Press(() => payout.OnClickOnButton("addMoney"));
            var coupon = wallet.screens[(int)Ludo2.WalletScreens.AddMoney].transform.Find("Coupon").GetComponent<InputField>();
            coupon.text = "LUDO50";
            wallet.addMoneyInputField.text = "60";
            // Calling the apply handler directly with the coupon field's object stands for tapping
            // the apply button.
            wallet.checkCoupan(coupon.gameObject); // its apply button's handler
            Dismiss("You got 50 rupees coupon. Check your main wallet.");
            // The coupon adds 50 to the main wallet: 100 becomes 150.
            RunUntil(() => details.mainWallet == "150");
            Player.Frame();
            // The wallet's label shows the new main balance while the amount typed earlier, "60",
            // stays in its field.
            Assert.Equal(new[] { "150", "60" }, new[] { wallet.mainWallet.text, wallet.addMoneyInputField.text });
            // Applying the same code a second time is refused and the main wallet stays at 150.
            wallet.checkCoupan(coupon.gameObject);
            Dismiss("Plz Enter Valid Coupon Code");
            Assert.Equal("150", details.mainWallet);

            Press(() => payout.OnClickOnButton("back"));
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("wallet"));
            // The wallet is reopened so a new script fetches the balances; the wait ends once the
            // second amount is filled in.
            RunUntil(() => Ludo2.PayoutManagementScript.instance != payout && Ludo2.PayoutManagementScript.instance.texts[1].amount.text != "");
            // The two amounts match the wallets after the withdrawal (50) and the coupon (150),
            // each with a leading space.
            Assert.Equal(new[] { " 50", " 150" }, Ludo2.PayoutManagementScript.instance.texts.Select(t => t.amount.text));
        }

        [Fact]
        public void Ludo_transaction_and_game_history_list_the_users_withdrawal_and_games()
        {
            var details = LudoMenu(winWallet: 300);
            int userId = int.Parse(details.userId);
            // KYC is verified first so that the withdrawal posted next is recorded against this
            // user.
            Post("/standin/kyc", new { userId, kyc_status = "Verified" });
            // The withdrawal goes straight to the server's route, so the transaction list must
            // show server records rather than anything the game did.
            Post("/PhpApis/index.php/Withdraw/addWithdrawAmount", new { userId, withdrawAmount = "120", paymentType = "bank", orderId = "B1" });
            Post("/standin/game", new { userId, gameType = "Ludo", betValue = 50, isWin = "Win", winOrLossAmount = 80 });
            Post("/standin/game", new { userId, gameType = "Ludo", betValue = 20, isWin = "Loss", winOrLossAmount = 20 });

            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("transaction"));
            // The wait also requires the FetchingData screen to be gone, so the three rows are the
            // final list.
            RunUntil(() => UnityEngine.Object.FindObjectOfType<Ludo2.TransactionRecord>() is Ludo2.TransactionRecord t && t.historyContainer.childCount == 3
                && Screen(Ludo2.MainMenuScreens.FetchingData) == null);
            var rows = UnityEngine.Object.FindObjectOfType<Ludo2.TransactionRecord>().historyContainer.Cast<Transform>()
                .Select(r => r.Find("Header_small").GetComponent<Text>().text + " " + r.Find("Amount").GetComponent<Text>().text).ToList();
            // Both lists are sorted before comparing, so the check does not depend on the order
            // the server returns rows in.
            Assert.Equal(new[] { "Game Withdrawal -120", "Game Win +80", "Game Lost -20" }.OrderBy(x => x), rows.OrderBy(x => x));

            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("history"));
            RunUntil(() => UnityEngine.Object.FindObjectOfType<Ludo2.GameHistory>() is Ludo2.GameHistory g && g.historyContainer.childCount == 2);
            var games = UnityEngine.Object.FindObjectOfType<Ludo2.GameHistory>().historyContainer.Cast<Transform>()
                .Select(r => r.Find("gameType").GetComponent<Text>().text + " " + r.Find("betValue").GetComponent<Text>().text + " " + r.Find("Amount").GetComponent<Text>().text).ToList();
            // Unlike transactions, game history is compared in order: the win posted first, then
            // the loss.
            Assert.Equal(new[] { "Ludo 50 +80", "Ludo 20 -20" }, games);
        }

        [Fact]
        public void Ludo_referred_users_list_who_signed_up_with_the_code_and_a_transfer_moves_main_wallet_money()
        {
            var details = LudoMenu(mainWallet: 100);
            // Signing up through /signUp with this user's referral code links the new user to the
            // referrer.
            var friend = Post("/signUp", new { name = "Ravi", mobile = NewMobile(), referalCode = details.referralCode })["result"];
            int friendId = (int)friend["userId"];

            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("profile"));
            // The profile button alone does not open the profile menu here, so the screen is shown
            // directly before its refer-record button is used.
            Press(() => Ludo2.MainMenuController.instance.ShowScreen(Ludo2.MainMenuScreens.PlayerProfileMenu));
            RunUntil(() => Ludo2.PlayerProfileMenuHandller.instance);
            Press(() => Ludo2.PlayerProfileMenuHandller.instance.OnClickOnButton("referRecord"));
            RunUntil(() => UnityEngine.Object.FindObjectOfType<Ludo2.Refered_Users_>() is Ludo2.Refered_Users_ r && r.historyContainer.childCount == 1);
            var referred = UnityEngine.Object.FindObjectOfType<Ludo2.Refered_Users_>();
            var row = referred.historyContainer.GetChild(0);
            Assert.Equal("Ravi", row.Find("Header_").GetComponent<Text>().text);
            row.Find("view").GetComponent<Button>().onClick.Invoke();
            // The shown id is the friend's server id plus 100000; for example, id 42 shows "User
            // Id : 100042".
            Assert.Equal("User Id : " + (friendId + 100000), referred.user_id_txt.text);

            referred.amount_send_users.text = "500";
            referred.submit_button();
            // 500 is more than the 100 in the sender's main wallet, so the transfer is refused.
            Dismiss("Insufficient Balance");
            // /standin/credit called with only a userId returns the user's current main wallet
            // without changing it.
            Func<int, int> mainWallet = id => (int)Post("/standin/credit", new { userId = id })["result"]["mainWallet"];
            int before = mainWallet(int.Parse(details.userId));
            referred.amount_send_users.text = "30";
            referred.submit_button();
            Dismiss("Amount 30 transferred to Ravi");
            // The transfer moves exactly 30 from the sender's main wallet to the friend's, whose
            // main wallet goes from empty to 30.
            Assert.Equal(before - 30, mainWallet(int.Parse(details.userId)));
            Assert.Equal(30, mainWallet(friendId));
            // The in-game details catch up to the server's new balance some frames later, hence
            // the wait.
            RunUntil(() => details.mainWallet == (before - 30).ToString());
        }

        /// <summary>
        /// Looks up a Text by path inside one KYC panel, indexed by the panel's enum value.
        /// </summary>
        static Text KycLabel(Ludo2.KYCScreens panel, string path) => Ludo2.KYCScreenScript.instance.kycScreens[(int)panel].transform.Find(path).GetComponent<Text>();

        /// <summary>A lobby user in Ludo's KYC screen (the wallet's KYC button), once it shows the user's mobile; the user's id.</summary>
        static int KycScreen()
        {
            var user = LudoMenu();
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("wallet"));
            RunUntil(() => Ludo2.PayoutManagementScript.instance);
            Press(() => Ludo2.PayoutManagementScript.instance.OnClickOnButton("kyc"));
            // Waiting for the details panel to show the user's mobile ensures the KYC data has
            // been fetched before the test edits it.
            RunUntil(() => Ludo2.KYCScreenScript.instance && KycLabel(Ludo2.KYCScreens.Details, "MobileNo/TextBg/Text").text == user.mobileNo);
            return int.Parse(user.userId);
        }

        [Fact]
        public void Ludo_kyc_shows_the_details_and_takes_bank_details_documents_and_a_new_verified_mobile()
        {
            int userId = KycScreen();
            Func<Ludo2.KYCScreens, string, Text> label = KycLabel;
            var kyc = Ludo2.KYCScreenScript.instance;
            Assert.Equal("Verified", label(Ludo2.KYCScreens.Details, "MobileNo/Status").text);

            kyc.OnClickOnButton("kyc_bank");
            // The account-number field is edited twice in a row: "12a" is refused and "123456789"
            // then replaces it, so the order of these pairs matters.
            foreach (var (edit, text) in new[] { ("edit_account_holder_name", "Asha Kumari"), ("edit_account_no", "12a"), ("edit_account_no", "123456789"), ("edit_ifsc", "SBIN0001234"), ("edit_bank_name", "State Bank") })
            {
                kyc.OnClickOnButton(edit);
                kyc.fieldPopUpInputField.text = text;
                kyc.OnClickOnButton("submit_field");
                // The refusal must be closed before the next edit, or its message would still be
                // the one shown.
                if (text == "12a") Dismiss("Please enter valid Bank Account no.");
            }
            Assert.Equal("123456789", label(Ludo2.KYCScreens.BankDetails, "AccountNo/Text").text);
            kyc.OnClickOnButton("submit_bank_details");
            RunUntil(() => kyc.kycScreens[(int)Ludo2.KYCScreens.Details].activeSelf && Screen(Ludo2.MainMenuScreens.LoadingScreen) == null);
            // The server holds the submitted account number with bank verification still pending.
            var record = Post("/PhpApis/index.php/Kyc/getKyc", new { userId })["data"];
            Assert.Equal("123456789", record["accno"].ToString());
            Assert.Equal("Pending", record["is_bankVerified"].ToString());

            kyc.OnClickOnButton("edit_aadhar");
            var documents = Ludo2.KYCVerification.instance;
            // Four digits fail the Aadhaar check; the twelve-digit number below passes, and the
            // next submit takes the holder's name.
            documents.fieldInput.text = "1234";
            documents.OnFieldSubmit();
            Dismiss("Please enter valid Aadhaar number.");
            documents.fieldInput.text = "123412341234";
            documents.OnFieldSubmit();
            documents.fieldInput.text = "Asha Kumari";
            documents.OnFieldSubmit();
            // false chooses the gallery over the camera; each pass of the loop below takes one
            // side, front then back.
            documents.OnSelectCaptureType(false);
            for (int side = 0; side < 2; side++)
            {
                documents.OnClickOnCapture();
                // Passing a sprite straight to the loaded handler stands for the user picking an
                // image in the gallery.
                documents.OnImageLoadedFromGallary(Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero)); // the gallery's pick
                documents.OnClickOnContinue();
            }
            // The preview shows the number entered before the photos.
            Assert.Equal("123412341234", documents.previewIDNumber.text);
            documents.OnSubmitDetails();
            Dismiss("kyc added succesfully");
            // The details panel is refilled from the server after the submit, and the document
            // status stays pending.
            RunUntil(() => label(Ludo2.KYCScreens.Details, "Document/Adhar/TextBg/Text").text == "123412341234");
            Assert.Equal("Pending", label(Ludo2.KYCScreens.Details, "Document/Status").text);
            // The Aadhaar panel shows the photos the refetch downloaded (each named after its side).
            RunUntil(() => kyc.downloadedAadharFront.name == "aadhar_front" && kyc.downloadedAadharBack.name == "aadhar_back");
            kyc.OnClickOnButton("kyc_adhar");
            var front = kyc.kycScreens[(int)Ludo2.KYCScreens.Adhar].transform.Find("AdharFront/Mask");
            Assert.Same(kyc.downloadedAadharFront, front.Find("Photo").GetComponent<Image>().sprite);
            Assert.False(front.Find("Loading").gameObject.activeSelf, "the Aadhaar photo is still loading");
            // Changing the bank holder's name to one that differs from the Aadhaar name makes the
            // bank submit fail the name match.
            kyc.OnClickOnButton("edit_account_holder_name");
            kyc.fieldPopUpInputField.text = "Ravi Kumar";
            kyc.OnClickOnButton("submit_field");
            kyc.OnClickOnButton("submit_bank_details");
            Dismiss("Your account name is not matching with aadhar name or pan name");

            // A mobile another user holds is refused, and the held one stays.
            string held = Ludo2.GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo, taken = NewMobile();
            // Signing up another user with this mobile makes it taken on the server.
            Post("/signUp", new { name = "Ravi", mobile = taken });
            kyc.OnClickOnButton("kyc_add_mobile");
            kyc.kycScreens[(int)Ludo2.KYCScreens.EnterMobile].transform.Find("Mobile").GetComponent<InputField>().text = taken;
            kyc.OnClickOnButton("kyc_submit_mobile");
            Dismiss("Mobile already exist");
            kyc.OnClickOnButton("kyc_details");
            // After the refusal, both the details panel and the session keep the mobile held
            // before.
            Assert.Equal((held, held), (label(Ludo2.KYCScreens.Details, "MobileNo/TextBg/Text").text, Ludo2.GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo));

            string newMobile = NewMobile();
            kyc.OnClickOnButton("kyc_add_mobile");
            kyc.kycScreens[(int)Ludo2.KYCScreens.EnterMobile].transform.Find("Mobile").GetComponent<InputField>().text = newMobile;
            kyc.OnClickOnButton("kyc_submit_mobile");
            Dismiss("OTP is sent on your mobile number, Please verify OTP");
            RunUntil(() => kyc.kycScreens[(int)Ludo2.KYCScreens.MobileOtpVerification].activeSelf && ServerOtp(newMobile) != "");
            // Before the OTP is entered, the server records the new mobile as not verified.
            Assert.Equal("No", Post("/PhpApis/index.php/Kyc/getKyc", new { userId })["data"]["is_mobileVerified"].ToString());
            kyc.kycScreens[(int)Ludo2.KYCScreens.MobileOtpVerification].transform.Find("OTP").GetComponent<InputField>().text = ServerOtp(newMobile);
            kyc.OnClickOnButton("submit_otp");
            // A correct OTP returns to the details panel, now showing the new mobile as verified.
            RunUntil(() => kyc.kycScreens[(int)Ludo2.KYCScreens.Details].activeSelf && label(Ludo2.KYCScreens.Details, "MobileNo/Status").text == "Verified");
            Assert.Equal(newMobile, label(Ludo2.KYCScreens.Details, "MobileNo/TextBg/Text").text);
            Assert.Equal("Yes", Post("/PhpApis/index.php/Kyc/getKyc", new { userId })["data"]["is_mobileVerified"].ToString());
        }

        [Fact]
        public void Ludo_kyc_takes_both_aadhaar_sides_with_the_camera()
        {
            int userId = KycScreen();
            Ludo2.KYCScreenScript.instance.OnClickOnButton("edit_aadhar");
            var documents = Ludo2.KYCVerification.instance;
            documents.fieldInput.text = "123412341234";
            documents.OnFieldSubmit();
            documents.fieldInput.text = "Asha Kumari";
            documents.OnFieldSubmit();
            // true chooses the camera; the heading names the side expected next, front then back.
            documents.OnSelectCaptureType(true);
            foreach (var side in new[] { "front", "back" })
            {
                Assert.Equal("Capture " + side + " side of your Aadhaar Card", documents.captureHeading.text);
                documents.OnClickOnCapture();
                Assert.True(documents.continueButton.interactable);
                // Each capture yields a 640×480 texture and enables Continue.
                Assert.Equal((640, 480), (documents.capturedImage.texture.width, documents.capturedImage.texture.height));
                documents.OnClickOnContinue();
            }
            documents.OnSubmitDetails();
            Dismiss("kyc added succesfully");
            var record = Post("/PhpApis/index.php/Kyc/getKyc", new { userId })["data"];
            Assert.Equal(("123412341234", "Pending"), (record["adharCard_no"].ToString(), record["is_aadharVerified"].ToString()));
            // The server stores the back image under a name ending "adharBack_img.png", with the
            // Aadhaar number recorded and verification pending.
            Assert.EndsWith("adharBack_img.png", record["adharBack_img"].ToString());
        }

        [Fact]
        public void Ludo_profile_shows_the_players_stats_uploads_an_avatar_and_changes_the_password()
        {
            var details = LudoMenu(mainWallet: 40, winWallet: 60);
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("profile"));
            RunUntil(() => Ludo2.ProfileManager.instance && Ludo2.ProfileManager.instance.countryname_edit.text == "India");
            var profile = Ludo2.ProfileManager.instance;
            // The balance shows main plus winning wallet, 40 + 60 = "100Rs"; the winning balance
            // shows 60 alone.
            Assert.Equal("100Rs", profile.balance.text);
            Assert.Equal("60Rs", profile.Winningbalance.text);
            Assert.False(profile.countryname_edit.interactable);
            // Rows are keyed by their label text, including the trailing space in "Deposit Balance
            // "; ToDictionary throws if two rows share a label.
            var stats = profile.Container.Cast<Transform>().ToDictionary(r => r.Find("ID").GetComponent<Text>().text, r => r.Find("value").GetComponent<Text>().text);
            Assert.Equal(details.userId, stats["Player ID"]);
            Assert.Equal("40", stats["Deposit Balance "]);
            Assert.Equal(details.referralCode, stats["My Referral Code"]);

            var avatar = Scenery.Placeholder("avatar3").GetComponent<Image>();
            avatar.sprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
            // Choosing the avatar uploads its sprite; the image URL then names the file after the
            // user's id.
            profile.OnClickOnAvatar(avatar);
            RunUntil(() => details.imageUrl.Contains("profile_" + details.userId + "_"));

            Press(() => profile.OnClickOnButton("back"));
            RunUntil(() => Ludo2.PlayerProfileMenuHandller.instance);
            var menu = Ludo2.PlayerProfileMenuHandller.instance;
            Press(() => menu.OnClickOnButton("changePassword"));
            Assert.True(menu.changePasswordPopUp.activeSelf);
            menu.oldPassowordField.text = "wrong";
            menu.newPassordField.text = menu.confirmPasswordField.text = "n3w-pass";
            Press(() => menu.OnClickOnButton("submitChangePassword"));
            Dismiss("Old password is incorrect");
            // details.password holds the current password, so this old value is accepted and the
            // new one replaces it in the live details.
            menu.oldPassowordField.text = details.password;
            Press(() => menu.OnClickOnButton("submitChangePassword"));
            Dismiss("Password changed successfully");
            Assert.Equal("n3w-pass", details.password);
            Assert.False(menu.changePasswordPopUp.activeSelf);
            // Logging in through the server with the new password proves the change was stored,
            // and its profile image matches the uploaded avatar.
            var login = Post("/login", new { email = details.mobileNo, password = "n3w-pass", LoginType = "phone", deviceId = SystemInfo.deviceUniqueIdentifier });
            Assert.Equal(details.imageUrl, login["result"]["userProfile"].ToString());
        }

        [Fact]
        public void Ludo_settings_save_the_music_switch_and_the_leaderboards_rank_winnings_and_referrals()
        {
            // The last five digits of a fresh mobile make the player names unique in this run, so
            // Single below finds exactly one row for each.
            string suffix = NewMobile().Substring(5);
            var details = LudoMenu(name: "Asha" + suffix);
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("settings"));
            // The wait ends when the music image shows the on sprite, the state from which one tap
            // turns it off.
            RunUntil(() => UnityEngine.Object.FindObjectOfType<Ludo2.KhiladiSettings>() is Ludo2.KhiladiSettings k && k.musicImage.sprite == k.onSprite);
            var settings = UnityEngine.Object.FindObjectOfType<Ludo2.KhiladiSettings>();
            Assert.True(Ludo2.SoundManager.instance.bgMusic.isPlaying);
            settings.musicButton.onClick.Invoke();
            Assert.False(Ludo2.GlobalGameManager.instance.GetSettingsData().isMusicOn);
            Assert.Same(settings.offSprite, settings.musicImage.sprite);
            Assert.False(Ludo2.SoundManager.instance.bgMusic.isPlaying);
            // The switch is saved in PlayerPrefs under "SettingsData" as JSON.
            Assert.Contains("\"isMusicOn\":false", PlayerPrefs.GetString("SettingsData"));

            // The rival signs up with this user's referral code, so it also appears on the
            // referral leaderboard below.
            var rival = Post("/signUp", new { name = "Kiran" + suffix, mobile = NewMobile(), referalCode = details.referralCode })["result"];
            Post("/standin/game", new { userId = int.Parse(details.userId), gameType = "Ludo", betValue = 50, isWin = "Win", winOrLossAmount = 70 });
            Post("/standin/game", new { userId = (int)rival["userId"], gameType = "Ludo", betValue = 50, isWin = "Win", winOrLossAmount = 90 });
            Press(() => Ludo2.MainMenuController.instance.ShowScreen(Ludo2.MainMenuScreens.MainMenu));
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("leaderboard"));
            Func<List<string[]>> board = () => UnityEngine.Object.FindObjectOfType<Ludo2.LeaderBoard>().leadreBoardContainer.Cast<Transform>()
                .Select(r => new[] { r.Find("no").GetComponent<Text>().text, r.Find("Header_").GetComponent<Text>().text, r.Find("Amount").GetComponent<Text>().text }).ToList();
            RunUntil(() => UnityEngine.Object.FindObjectOfType<Ludo2.LeaderBoard>() && board().Any(r => r[1] == "Asha" + suffix));
            var mine = board().Single(r => r[1] == "Asha" + suffix);
            var theirs = board().Single(r => r[1] == "Kiran" + suffix);
            Assert.Equal("70", mine[2]);
            Assert.Equal("90", theirs[2]);
            // The rival won 90 against this user's 70, so the rival has the smaller rank number.
            Assert.True(int.Parse(theirs[0]) < int.Parse(mine[0]));

            Press(() => UnityEngine.Object.FindObjectOfType<Ludo2.LeaderBoard>().OnClickOnButton("back"));
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("leaderboard_refer"));
            RunUntil(() => UnityEngine.Object.FindObjectOfType<Ludo2.LeaderBoard>() && board().Count == 1);
            // Only the referred rival is listed, at rank 1 with amount "50".
            Assert.Equal(new[] { "1", "Kiran" + suffix, "50" }, board()[0]);
        }

        [Fact]
        public void Ludo_bet_spin_wheel_takes_the_bet_and_pays_the_prize_it_lands_on()
        {
            var details = LudoMenu(mainWallet: 30);
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("spin"));
            // The wheel is ready once its selected bet is 10, the smallest chip.
            RunUntil(() => Ludo2.FortuneWheelScript.instance && Ludo2.FortuneWheelScript.instance.selected_bet_amount == 10);
            var wheel = Ludo2.FortuneWheelScript.instance;
            Assert.Equal(2, wheel.chip_context.childCount);
            Assert.Equal("50", wheel.allPrize[11].text);

            // Spent on another device: the server refuses the bet and the wheel does not turn.
            int userId = int.Parse(details.userId);
            // Taking 25 from the server's main wallet leaves 5, below the bet of 10, while the
            // game still shows 30.
            Post("/standin/credit", new { userId, mainWallet = -25 });
            wheel.OnClickOnButton("spin");
            Dismiss("Could not place bet.");
            // After the refused bet the chips stay usable and the wheel does not turn; the 25 is
            // restored next.
            Assert.True(wheel.chip_context.GetChild(0).GetComponent<Button>().interactable);
            Post("/standin/credit", new { userId, mainWallet = 25 });

            wheel.OnClickOnButton("spin");
            RunUntil(() => wheel.message.activeSelf, 30f); // a 6 s spin
            int won = wheel.amountWin;
            // The prize won is the one shown in the slot the wheel stopped on.
            Assert.Equal(wheel.allPrize[wheel.columnIndex].text, won.ToString());
            Assert.Equal(won == 0 ? "Better Luck Next Time!" : "YOU WON " + won + " Coins!", wheel.message.transform.Find("popup/Text").GetComponent<Text>().text);
            wheel.OnClickOnButton("ok");
            // The bet of 10 leaves 30 − 10 = 20 in the main wallet, and the winning wallet, empty
            // before, holds the prize.
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && details.mainWallet == "20" && details.winWallet == won.ToString());
        }

        [Theory]
        [InlineData("mobile", "9876543210", true)]
        [InlineData("mobile", "987654321", false)]
        [InlineData("mobile", "98765-4321", false)]
        [InlineData("aadhaar", "123412341234", true)]
        [InlineData("aadhaar", "12341234123a", false)]
        [InlineData("pan", "ABCDE1234F", true)]
        [InlineData("pan", "ABCD1234FG", false)]
        [InlineData("account", "12345", false)]
        [InlineData("account", "1234567", true)]
        [InlineData("ifsc", "SBIN00012345", false)]
        [InlineData("email", "asha.k@mail.example", true)]
        [InlineData("email", "asha@@mail.example", false)]
        [InlineData("email", "1asha@mail.example", false)]
        [InlineData("password", "ab", false)]
        public void Ludo_form_validators_accept_only_well_formed_entries(string kind, string text, bool valid)
        {
            // Maps each case's kind to a Utility validator; any kind not listed, here only
            // "password", goes to the password check.
            Func<string, bool> check = kind switch
            {
                "mobile" => Ludo2.Utility.IsValidMobileNo,
                "aadhaar" => Ludo2.Utility.IsValidAdharNo,
                "pan" => Ludo2.Utility.IsValidPanNo,
                "account" => Ludo2.Utility.IsValidAccountNo,
                "ifsc" => Ludo2.Utility.IsValidIFSC,
                "email" => Ludo2.Utility.IsValidEmailId,
                _ => Ludo2.Utility.IsValidPassword,
            };
            Assert.Equal(valid, check(text));
        }

        [Fact]
        public void Ludo_wallet_and_spin_gates_refuse_a_small_deposit_an_empty_withdraw_and_a_bet_above_the_balance()
        {
            var details = LudoMenu(mainWallet: 5);
            int userId = int.Parse(details.userId);
            Press(() => Ludo2.MenuHandller.instance.OnClickOnButton("wallet"));
            RunUntil(() => Ludo2.PayoutManagementScript.instance);
            Press(() => Ludo2.PayoutManagementScript.instance.OnClickOnButton("addMoney"));
            RunUntil(() => Ludo2.WalletManager.instance && Ludo2.WalletManager.instance.screens[(int)Ludo2.WalletScreens.AddMoney].activeSelf);
            var wallet = Ludo2.WalletManager.instance;
            wallet.addMoneyInputField.text = "29";
            // 29 is below the deposit minimum of 30, so only a toast appears.
            Assert.Contains("Toast: Minimum amount to deposit is 30", Printed(() => Press(() => wallet.OnClickOnButton("submitAddMoney"))));
            wallet.addMoneyInputField.text = "30";
            Press(() => wallet.OnClickOnButton("submitAddMoney"));
            // 30 meets the minimum and opens the web view for payment.
            Assert.True(wallet.screens[(int)Ludo2.WalletScreens.WebView].activeSelf);

            Post("/standin/kyc", new { userId, kyc_status = "Verified" });
            // The flag is set on the live details as well, so the withdraw screen opens without
            // waiting for a refetch.
            details.isKycApproved = true;
            Press(() => wallet.OnClickOnButton("withdrawMoney"));
            Assert.True(wallet.screens[(int)Ludo2.WalletScreens.WithdrawMoney].activeSelf);
            // With 5 in the main wallet and nothing in winnings, the screen explains that the
            // minimum of 100 cannot be met.
            Assert.Equal("Minimum withdrawable amount is 100, you dont have sufficient balance to withdraw",
                wallet.screens[(int)Ludo2.WalletScreens.WithdrawMoney].transform.Find("Desc").GetComponent<Text>().text);
            Assert.Contains("Toast: Please enter amount to withdraw", Printed(() => Press(() => wallet.OnClickOnButton("submitWithdrawMoney"))));
            // With the toggle on, a valid amount alone is not enough: the mobile number it needs
            // is empty, so the submit is refused.
            wallet.paytmtoggle.isOn = true;
            wallet.withdrawMoneyInputField.text = "100";
            Assert.Contains("Toast: Please enter valid mobile number", Printed(() => Press(() => wallet.OnClickOnButton("submitWithdrawMoney"))));

            Press(() => Ludo2.MainMenuController.instance.ShowScreen(Ludo2.MainMenuScreens.SpinWheel));
            RunUntil(() => Ludo2.FortuneWheelScript.instance && Ludo2.FortuneWheelScript.instance.selected_bet_amount == 10);
            Ludo2.FortuneWheelScript.instance.OnClickOnButton("spin");
            // A bet of 10 against a main wallet of 5 is refused on the device, with an Add Money
            // choice.
            RunUntil(() => MessageText() == "Insufficient Coins!");
            Assert.Equal("Add Money", Ludo2.MessageScript.instance.yesButtonText.text);
            // The server still holds 5, so no bet was taken.
            Assert.Equal(5, (int)Post("/standin/credit", new { userId })["result"]["mainWallet"]);
        }
    }
}
