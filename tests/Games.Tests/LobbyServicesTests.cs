/*
 * Runs the lobby's main-menu services end to end against a server at
 * GameConstants.NORMAL_GAMES_URL. Each test signs a user up and loads scene 0. It then drives one
 * menu screen through its public methods and checks both the on-screen text and the user's record
 * on the server. InMainMenu, Post, OnServer and Message build on one another, and LobbyTests,
 * imported statically, supplies the other helpers. Tests that change server or process state
 * (payment gateway, environment variable, last bonus date) restore it in finally blocks, so a
 * failing step does not leave it changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Games.Tests.LobbyTests;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;
    using Object = UnityEngine.Object;

    /// <summary>The lobby's services (add cash, bonuses, wheel, boards, referral, support, banners, logout, push
    /// token, styles) from the main menu against the stand-in server.</summary>
    public class LobbyServicesTests : StandInTest
    {
        /// <summary>
        /// Resolves MainMenuController.instance on every read, so after a scene reload it refers to
        /// the newly loaded menu rather than an earlier one.
        /// </summary>
        static MainMenuController Menu => MainMenuController.instance;

        /// <summary>A signed-up user with that money in the main menu; the user id.</summary>
        static int InMainMenu(string name, float main = 0, float win = 0)
        {
            int userId = LobbyUser.SignUp(name, main, win);
            SceneManager.LoadScene(0);
            // The condition requires the coin text to equal main plus win as formatted by
            // Utility.ConvertAmountText (main 100 and win 0 must show the conversion of "100") and
            // the buttons to be unlocked. The returned user id therefore belongs to a menu whose
            // wallet is already shown.
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU) && Menu.coinText.text == Utility.ConvertAmountText((main + win).ToString()) && !Menu.IsButtonLock());
            return userId;
        }

        /// <summary>
        /// Every server call in this class goes through here, which appends the route to
        /// GameConstants.NORMAL_GAMES_URL.
        /// </summary>
        static JsonData Post(string route, object body) => LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + route, body);

        /// <summary>The user's record on the stand-in server.</summary>
        static JsonData OnServer(int userId) => Post("standin/user", new Dictionary<string, object> { ["userId"] = userId })["result"];

        /// <summary>
        /// Empty when no MessageScript instance exists, so waits such as Message != "" treat "no
        /// pop-up yet" and "empty pop-up" the same way.
        /// </summary>
        static string Message => MessageScript.instance ? MessageScript.instance.descText.text : "";

        /// <summary>
        /// A missing child makes Find return null and the GetComponent call throw, which fails the
        /// test instead of returning empty text.
        /// </summary>
        static string TextOf(Transform row, string child) => row.Find(child).GetComponent<Text>().text;

        [Fact]
        public void Add_cash_lists_the_packages_opens_the_gateway_page_and_sends_a_manual_payment_proof()
        {
            int userId = InMainMenu("Kavi");
            Menu.HandleUiEvents(MainMenuButtonEvent.ADD_CASH);
            // Three package rows must exist and the loading screen must be gone before the second
            // row (index 1) is read.
            RunUntil(() => Object.FindObjectOfType<PaymentManager>() is PaymentManager p && p.coinpackage_context.childCount == 3 && !Shown(ScreenType.LOADING));
            var payment = Object.FindObjectOfType<PaymentManager>();
            var package = payment.coinpackage_context.GetChild(1);
            Assert.Equal(new[] { "550", "500" }, new[] { TextOf(package, "coin"), TextOf(package, "amount") });
            Assert.False(package.Find("offer").gameObject.activeSelf);
            // Tapping the row prints an OpenURL line; the pattern expects Ord plus digits as the
            // order id, then the user id, 2 and the amount 500.
            Assert.Matches($"OpenURL: https://pay.example/pay/Ord\\d+/{userId}/2/500", Printed(() => Tap(package.gameObject)));

            // The admin turns the manual UPI gateway on: a package then opens the manual panel.
            try
            {
                // Switches the server's active gateway to the manual slug; the finally below sets
                // it back to upi even if the wait times out.
                Post("standin/gateway", new Dictionary<string, string> { ["unique_slug"] = "manual" });
                GlobalGameManager.instance.StartCoroutine(GlobalGameManager.instance.Getpaymentgateways());
                // Getpaymentgateways runs as a coroutine on the global manager, and the wait ends
                // once it has stored the manual UPI id on the client.
                RunUntil(() => GlobalGameManager.instance.paymentgateway_menualupi == "lobby.pay@upi");
            }
            finally { Post("standin/gateway", new Dictionary<string, string> { ["unique_slug"] = "upi" }); }
            // The manual id is already stored on the client, so tapping the same package no longer
            // opens a URL even though the server has been switched back.
            Assert.DoesNotContain("OpenURL", Printed(() => Tap(package.gameObject)));
            var manual = payment.menualpaymentgateway_pnl.GetComponent<menual_payment_controller>();
            Assert.True(manual.gameObject.activeSelf);
            Assert.Equal("lobby.pay@upi", manual.upigateway.text);
            // With an empty transaction id the upload is refused with a transaction-id message.
            manual.uploadscreenshot();
            Dismiss("Valid Transaction Id");
            manual.transaction_id.text = "UTR" + userId;
            // A real 8×8 PNG in a temp file gives the upload a picture; the finally removes both
            // the file and the environment variable.
            string screenshot = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(screenshot, new Texture2D(8, 8).EncodeToPNG());
            Environment.SetEnvironmentVariable("GALLERY_IMAGE", screenshot); // the picture the player picks
            try
            {
                // Order matters: the first valid upload succeeds and hides the panel, the panel is
                // reactivated by hand, and sending the same id again is refused as a duplicate.
                manual.uploadscreenshot();
                Dismiss("Payment request send successfully");
                Assert.False(manual.gameObject.activeSelf);
                manual.gameObject.SetActive(true);
                manual.uploadscreenshot();
                Dismiss("This Transaction id already exists");
            }
            finally { Environment.SetEnvironmentVariable("GALLERY_IMAGE", null); System.IO.File.Delete(screenshot); }

            // data[0] holds the user's rows; exactly one pending deposit of 500 must exist with
            // the typed UTR id as its orderId, and the main wallet stays 0 while it is pending.
            var rows = Post("transition", new Dictionary<string, object> { ["userId"] = userId })["data"][0];
            Assert.Equal(1, rows.Count);
            Assert.Equal(new[] { "Deposit", "500", "Pending", "UTR" + userId }, new[] { "type", "amount", "status", "orderId" }.Select(k => rows[0][k].ToString()));
            Assert.Equal(0, (int)OnServer(userId)["wallet"]["mainWallet"]);
        }

        [Fact]
        public void Add_cash_amount_field_bonus_slabs_and_minimum()
        {
            InMainMenu("Indu");
            Menu.HandleUiEvents(MainMenuButtonEvent.ADD_CASH);
            RunUntil(() => Object.FindObjectOfType<PaymentManager>());
            var payment = Object.FindObjectOfType<PaymentManager>();
            // Each tuple is amount, expected bonus, expected total: 500 gives 25 and 525, 10000
            // gives 500 and 10500, 20000 gives 0 and 20000, and 30000 gives 2400 and 32400.
            foreach (var (amount, bonus, total) in new[] { ("499", "0", "499"), ("500", "25", "525"), ("10000", "500", "10500"), ("20000", "0", "20000"), ("30000", "2400", "32400") })
            {
                payment.amountField.text = amount;
                // The handler is called explicitly after setting the text, and it recomputes both
                // labels.
                payment.oninputfield_value_change();
                Assert.Equal(("Bonus\n" + bonus, "TotalGet\n" + total), (payment.Bonus_txt.text, payment.total_get_txt.text));
            }
            // An empty amount and 9 are refused with different messages. 10 is accepted and opens
            // the register/paycashfree URL with GlobalGameManager.USER_ID and 0.
            payment.amountField.text = "";
            payment.OnClickOnPurchase();
            Dismiss("Please enter valid amount");
            payment.amountField.text = "9";
            payment.OnClickOnPurchase();
            Dismiss("at least 10");
            payment.amountField.text = "10";
            Assert.Matches($"OpenURL: https://pay.example/register/paycashfree/Ord\\d+/{GlobalGameManager.USER_ID}/0/10", Printed(payment.OnClickOnPurchase));
        }

        /// <summary>The lobby again, as after a game: a new main-menu prefab.</summary>
        static void Relobby()
        {
            SceneManager.LoadScene(0);
            // Unlike InMainMenu it checks no coin text, but it also waits for the fetching-data
            // screen to be gone before returning.
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU) && !Menu.IsButtonLock() && !Shown(ScreenType.FETCHING_DATA));
        }

        static daily_bonus OpenDailyBonus()
        {
            // The daily bonus panel is a named child of the menu; the wait lets its loading screen
            // clear before the day buttons are read.
            var bonus = Menu.transform.Find("DailyBonus").GetComponent<daily_bonus>();
            bonus.gameObject.SetActive(true); // the menu's gift button
            RunUntil(() => !Shown(ScreenType.LOADING));
            return bonus;
        }

        /// <summary>Per day of the streak: "open", "claimed", "upcoming" or "" (neither badge, not tappable).</summary>
        static string[] Days(daily_bonus bonus) => bonus.Buttons_days.Select(b => b.interactable ? "open"
            : b.transform.Find("clamed").gameObject.activeSelf ? "claimed" : b.transform.Find("upcoming").gameObject.activeSelf ? "upcoming" : "").ToArray();

        [Fact]
        public void Daily_bonus_claims_the_first_day_once()
        {
            int userId = InMainMenu("Devi", 100);
            var bonus = OpenDailyBonus();
            // A new user sees day 1 open and six days upcoming; claiming day 1 adds 10 to the
            // bonus wallet and stores 1 under lastdailybonusday.
            Assert.Equal(new[] { "open", "upcoming", "upcoming", "upcoming", "upcoming", "upcoming", "upcoming" }, Days(bonus));
            bonus.CLICK_DAILY_REWARD_DAYS(1);
            Dismiss("Bonus Added successfully");
            Assert.False(bonus.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("lastdailybonusday"));
            Assert.Equal(10, (int)OnServer(userId)["wallet"]["bonus"]);

            // After a reload the panel reports today's bonus as taken and day 1 as claimed, and a
            // direct claim of 20 is refused with the bonus still at 10.
            Relobby();
            bonus = OpenDailyBonus();
            Dismiss("You Have Already Earned Your Todays Bonus");
            Assert.Equal(new[] { "claimed", "upcoming", "upcoming", "upcoming", "upcoming", "upcoming", "upcoming" }, Days(bonus));
            Assert.Equal("You have already earned your todays bonus", Claim(userId, 20)["message"].ToString());
            Assert.Equal(10, (int)OnServer(userId)["wallet"]["bonus"]);
        }

        /// <summary>
        /// Posts straight to the claim route without the UI, so the server's own checks can be
        /// tested apart from the client's.
        /// </summary>
        static JsonData Claim(int userId, int amount) => Post("transferamount_daily_bonus", new Dictionary<string, object> { ["userId"] = userId, ["amount"] = amount, ["name"] = "x" });

        [Fact]
        public void Daily_bonus_day_count_follows_the_last_claim()
        {
            int userId = InMainMenu("Gita");
            // Sets the server's last claim time to hoursAgo before now in round-trip ("o") format;
            // in this test 25 hours counts as yesterday and 50 as a missed day.
            void LastClaim(double hoursAgo) => Post("standin/dailybonus", new Dictionary<string, object> { ["userId"] = userId, ["date"] = DateTime.UtcNow.AddHours(-hoursAgo).ToString("o") });

            // Claimed day 3 yesterday: day 4 is open.
            LastClaim(25);
            // The local streak is set to 3 to match. Days 1 to 3 then show claimed and day 4 open,
            // and claiming day 4 raises the bonus wallet to 40.
            PlayerPrefs.SetInt("lastdailybonusday", 3);
            var bonus = OpenDailyBonus();
            Assert.Equal(new[] { "claimed", "claimed", "claimed", "open", "upcoming", "upcoming", "upcoming" }, Days(bonus));
            bonus.CLICK_DAILY_REWARD_DAYS(4);
            Dismiss("Bonus Added successfully");
            Assert.Equal(40, (int)OnServer(userId)["wallet"]["bonus"]);
            Assert.Equal(4, PlayerPrefs.GetInt("lastdailybonusday"));

            // A day missed: the streak starts again at day 1.
            LastClaim(50);
            Relobby();
            bonus = OpenDailyBonus();
            Assert.Equal(new[] { "open", "upcoming", "upcoming", "upcoming", "upcoming", "upcoming", "upcoming" }, Days(bonus));

            // The server takes only the amounts of the streak's days.
            Assert.Equal("Invalid bonus amount", Claim(userId, 35)["message"].ToString());
        }

        [Fact]
        public void Fortune_wheel_pays_one_spin_a_day()
        {
            int userId = InMainMenu("Ravi", 100);
            Menu.HandleUiEvents(MainMenuButtonEvent.FORTUNE_WHEEL);
            // The wheel is ready once its timer text says a spin is available.
            RunUntil(() => Object.FindObjectOfType<FortuneWheelScript>() is FortuneWheelScript w && w.remainingTimeText.text == "Spin is Available");
            var wheel = Object.FindObjectOfType<FortuneWheelScript>();
            // Fifteen prize slots; the label of child 12 shows 200, matching prizes[12].
            Assert.Equal(new[] { 0, 10, 5, 50, 0, 20, 100, 0, 10, 25, 0, 5, 200, 0, 15 }, wheel.prizes);
            Assert.Equal("200", TextOf(wheel.wheel.GetChild(12), "Text"));

            wheel.OnClickOnButton("spin");
            RunUntil(() => Message != "");
            // The prize is random, so it is recovered from the server as the main wallet minus the
            // starting 100. A wallet of 150 means 50, which must be a slot and gives the
            // congratulation text; 0 gives the try-again text.
            int prize = (int)OnServer(userId)["wallet"]["mainWallet"] - 100;
            Assert.Contains(prize, wheel.prizes);
            Assert.Equal(prize == 0 ? "Better luck next time!" : $"Congratulations! {prize} coins are added to your wallet", Message);
            MessageScript.instance.OnClickOnOk();
            // Closing the message must remove the wheel and set the menu coins to 100 plus the
            // prize.
            RunUntil(() => !Object.FindObjectOfType<FortuneWheelScript>() && Menu.coinText.text == Utility.ConvertAmountText((100 + prize).ToString()));

            // Back on the same day: no spin.
            RunUntil(() => !Menu.IsButtonLock() && !Shown(ScreenType.FETCHING_DATA));
            Menu.HandleUiEvents(MainMenuButtonEvent.FORTUNE_WHEEL);
            // On the second visit the timer counts down from just under 24 hours. Spinning then
            // shows no message even after 6 seconds, and the server route also refuses a second
            // spin.
            RunUntil(() => Object.FindObjectOfType<FortuneWheelScript>() is FortuneWheelScript w && w.remainingTimeText.text.StartsWith("Please come back after 23:59:"));
            Object.FindObjectOfType<FortuneWheelScript>().OnClickOnButton("spin");
            Player.Run(6);
            Assert.Equal("", Message);
            Assert.Equal("You can spin the wheel once a day", Post("addSpinWheel", new AddRewardData { userId = "" + userId, coins = "200" })["message"].ToString());
        }

        [Fact]
        public void Leaderboard_ranks_each_games_winners_and_marks_the_player()
        {
            // A tag from the clock's ticks makes the names differ between runs, and rows are
            // filtered by it so entries from other users on the same server are ignored.
            string tag = (DateTime.UtcNow.Ticks % 100000).ToString();
            int other = LobbyUser.SignUp("Zed" + tag), loser = LobbyUser.SignUp("Lou" + tag);
            int me = InMainMenu("Lila" + tag);
            // Records a finished game on the server with a bet of 100 and the given result and
            // amount.
            void Game(int userId, string game, string isWin, int amount) => Post("standin/game", new Dictionary<string, object>
                { ["userId"] = userId, ["gameType"] = game, ["betValue"] = 100, ["isWin"] = isWin, ["winOrLossAmount"] = amount });
            // Lila's two Dragon Tiger wins sum to 200 and Zed has 900; Lou only lost and must not
            // be listed; Lila's Teen Patti win of 70 counts only under its own filter.
            Game(me, "DRAGON_TIGER", "Win", 190);
            Game(me, "DRAGON_TIGER", "Win", 10);
            Game(other, "DRAGON_TIGER", "Win", 900);
            Game(loser, "DRAGON_TIGER", "Loss", 100);
            Game(me, "TEENPATTI", "Win", 70);

            Menu.HandleUiEvents(MainMenuButtonEvent.LEADERBOARD);
            RunUntil(() => Object.FindObjectOfType<LeaderboardScreen>() is LeaderboardScreen b && b.global_data != null);
            var board = Object.FindObjectOfType<LeaderboardScreen>();
            // The rows are read one frame after global_data has arrived.
            Player.Frame();
            // Each row reads as "name winnings", plus " *" when its Outline is enabled, which
            // marks the signed-in player.
            string[] Rows() => board.container.Cast<Transform>().Select(r => TextOf(r, "name") + " " + TextOf(r, "winnings") + (r.GetComponent<Outline>().enabled ? " *" : ""))
                .Where(r => r.Contains(tag)).ToArray();
            // Filter 0 starts selected, so its button is not interactable; the sr column must
            // number every row 1, 2, 3 and so on in order.
            Assert.False(board.filterbutton[0].interactable);
            Assert.Equal(new[] { $"Zed{tag} 900", $"Lila{tag} 200 *" }, Rows());
            Assert.Equal(Enumerable.Range(1, board.container.childCount).Select(i => "" + i), board.container.Cast<Transform>().Select(r => TextOf(r, "sr")));

            // After filter(5) only the Teen Patti total of 70 is listed, button 4 is the
            // non-interactable one and button 0 is interactable again.
            board.filter(5);
            Player.Frame();
            Assert.Equal(new[] { $"Lila{tag} 70 *" }, Rows());
            Assert.True(board.filterbutton[0].interactable);
            Assert.False(board.filterbutton[4].interactable);
        }

        [Fact]
        public void Referral_dashboard_counts_the_team_and_its_bonus_and_the_code_is_shared()
        {
            int me = InMainMenu("Asha");
            // The saved session's referral code is used to register two more users.
            string code = Stored().referralCode;
            // Each mobile number is 8 followed by nine digits from the clock plus the index, so
            // the two sign-ups differ from each other.
            foreach (var (name, i) in new[] { ("Bina", 1), ("Chet", 2) })
                LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Registration], new RegistrationData
                { userName = name, mobile = "8" + ((DateTime.UtcNow.Ticks / 10 + i) % 1000000000).ToString("D9"), password = "pw", email = "", referalCode = code });

            var dashboard = Menu.transform.Find("ReferralDashboard").GetComponent<referral_code_screen>();
            dashboard.gameObject.SetActive(true); // the menu's refer button
            // The dashboard is ready once it counts both referrals; each gave 50 today, for a
            // total of 100 and 0 yesterday.
            RunUntil(() => dashboard.total_refer_count.text == "Refer Count\n2");
            Player.Frame();
            Assert.Equal(code, dashboard.referral_code_txt.text);
            Assert.Equal("Total Bonus\n100", dashboard.total_BonusEarn_count.text);
            Assert.Equal("Yesterday Bonus\n0", dashboard.yesterday_BonusEarn_count.text);
            Assert.Equal(new[] { "Bina 50 50", "Chet 50 50" }, dashboard.referTeam_Context.Cast<Transform>().Select(r => $"{TextOf(r, "name")} {TextOf(r, "today")} {TextOf(r, "total")}"));
            Assert.True(dashboard.screens[0].activeSelf);
            // change_screen(2) shows only the third screen. change_bonus_time(0) lists two bonus
            // rows and 1 lists none, which matches both referrals having been made today.
            dashboard.change_screen(2);
            Assert.Equal(new[] { false, false, true }, dashboard.screens.Select(s => s.activeSelf));
            dashboard.change_bonus_time(0);
            Player.Frame();
            Assert.Equal(2, dashboard.bonusContext.childCount);
            dashboard.change_bonus_time(1);
            Player.Frame();
            Assert.Equal(0, dashboard.bonusContext.childCount);

            var share = dashboard.GetComponent<sharecode>();
            // Every share path is checked against this message built from the code.
            string message = "Join me and play! My referral code: " + code;
            // The Facebook path escapes the message with Uri.EscapeUriString inside the sharer
            // URL.
            Assert.Contains("OpenURL: https://www.facebook.com/sharer/sharer.php?u=https://portal.example/&quote=" + Uri.EscapeUriString(message), Printed(share.sharefacebook_msg));
            share.copy_referral_msg_msg();
            Assert.Equal(message, GUIUtility.systemCopyBuffer);
            // The WhatsApp share is printed only after time has run, so the 0.1 s run happens
            // inside the Printed block.
            Assert.Contains($"NativeShare: share \"{message}\" to com.whatsapp", Printed(() => { share.sharemessage_to_whatsapp(); Player.Run(0.1f); }));
            Assert.Contains("refferal Code = " + message, Printed(share.TakeSSAndShare));
            // None of the share calls may have logged an exception.
            Assert.Empty(Player.Exceptions);
        }

        [Fact]
        public void Notice_banners_popup_banner_and_support_links_show_what_the_portal_holds()
        {
            Player.FixedDelta = 0; // real time: the notice's answer is in before the menu's first 0.2 s pass
            LobbyUser.SignUp("Sona");
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Menu.Notice.activeSelf);
            Player.Frame();
            // Fixed steps of 0.05 s are restored once the notice is shown.
            Player.FixedDelta = 0.05f;
            Assert.Equal("Welcome to the lobby. Play responsibly.", Menu.Notice.GetComponent<noticepanel_manager>().notice_txt.text);

            // Two banners take turns, one at a time; the pop-up banner is named after its image.
            RunUntil(() => Shown(ScreenType.MAIN_MENU) && GlobalGameManager.instance.banner_imageList.Count == 2);
            var banner = autoscroll_banner_ad.instance.transform;
            var shown = new List<Sprite>();
            for (int i = 0; i < 30; i++) // 15 s: three turns of 5 s
            {
                Player.Run(0.5f);
                Assert.InRange(banner.childCount, 0, 1);
                // A sprite is added only when it differs from the last one, so the list counts
                // changes; at least 3 entries over two images shows they alternate.
                if (banner.childCount == 1 && banner.GetChild(0).GetComponent<Image>().sprite is Sprite s && shown.LastOrDefault() != s) shown.Add(s);
            }
            Assert.Equal(GlobalGameManager.instance.banner_imageList.Count, shown.Distinct().Count());
            Assert.True(shown.Count >= 3);
            // The pop-up holder has a single child, popupbanner1, showing the first pop-up image.
            Assert.Equal(new[] { "popupbanner1" }, Menu.popupbanner_image_transform.transform.Cast<Transform>().Select(t => t.name));
            Assert.Same(GlobalGameManager.instance.Popup_banner_imageList[0], Menu.popupbanner_image_transform.transform.GetChild(0).GetComponent<Image>().sprite);

            RunUntil(() => !Menu.IsButtonLock() && !Shown(ScreenType.FETCHING_DATA));
            Menu.HandleUiEvents(MainMenuButtonEvent.SUPPORT_BUTTON);
            // Support is sub-screen index 10 of the profile manager.
            RunUntil(() => PlayerProfileManager.instance && PlayerProfileManager.instance.subScreens[10].activeSelf);
            var support = PlayerProfileManager.instance.subScreens[10].GetComponent<support_controller>();
            // All four handlers run in one Printed block; only the OpenURL lines are kept, and
            // they must appear in this order.
            string opened = Printed(() => { support.onclickonwhatsaap(); support.onclickonYoutube(); support.onclickTelegram(); support.onclickmail(); });
            Assert.Equal(new[] { "https://social.example/whatsapp", "https://social.example/youtube", "https://social.example/telegram", "mailto:support@cardhelpdesk.example" },
                opened.Split('\n').Where(l => l.StartsWith("OpenURL: ")).Select(l => l.Substring(9).Trim()));
            Assert.Empty(Player.Exceptions);
        }

        [Fact]
        public void Logout_returns_to_the_login_screen_and_forgets_the_session()
        {
            // Logout starts from the screen object that Profile returns and needs a Yes on the
            // confirmation.
            Profile(MainMenuButtonEvent.PLAYER_PROFILE, "Uma", 50, 0).OnClickOnLogOut();
            RunUntil(() => Message.Contains("Are you sure you want to logout"));
            MessageScript.instance.OnClickOnYes();
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            // After logout the menu shows Guest and 000, the global and stored user ids are both
            // 0, and the saved session is no longer OTP-verified.
            Assert.Equal(("Guest", "000", 0, 0), (Menu.userName.text, Menu.coinText.text, GlobalGameManager.USER_ID, PlayerPrefsData.GetInt(PrefsKey.UserId)));
            Assert.False(Stored().IsOtpVerified);
        }

        [Fact]
        public void The_push_token_is_sent_once_the_player_has_logged_in()
        {
            int userId = LobbyUser.SignUp("Tara");
            var session = Stored();
            // Clearing prefs and the global id makes the next load start logged out, while the
            // server still holds the user.
            PlayerPrefs.DeleteAll();
            GlobalGameManager.USER_ID = 0;
            SceneManager.LoadScene(0);
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            Player.Run(6); // the token came and was kept: nobody to send it for
            Assert.DoesNotContain("deviceToken", OnServer(userId).Keys);

            // Logs in with the saved mobile number and password.
            Type(RegistrationScreens.LOGIN_SCREEN, "Mobile", session.mobileNo);
            Type(RegistrationScreens.LOGIN_SCREEN, "Password", session.password);
            Submit(RegistrationScreens.LOGIN_SCREEN);
            RunUntil(() => Shown(ScreenType.MAIN_MENU) && GlobalGameManager.USER_ID == userId);
            // The token reaches the server only after login; the wait then requires the fixed test
            // token on the user's record.
            Player.Run(5.5f);
            RunUntil(() => OnServer(userId).Keys.Contains("deviceToken"), 2);
            Assert.Equal("standin-push-token-0001", OnServer(userId)["deviceToken"].ToString());
        }

        [Fact]
        public void Ambience_and_card_styles_are_chosen_and_kept_and_the_table_screen_opens_and_closes()
        {
            InMainMenu("Neha");
            // The menu starts on Table0 and Ambience0.
            Assert.Equal(("Table0", "Ambience0"), (Menu.TableSelected.sprite.name, Menu.AmbienceSelected.sprite.name));
            Menu.HandleUiEvents(MainMenuButtonEvent.AMBIENCE);
            RunUntil(() => Object.FindObjectOfType<BackgroundSelection>() is BackgroundSelection b && b.tableImage.sprite);
            var ambience = Object.FindObjectOfType<BackgroundSelection>();
            string Shows() => $"{ambience.leftTableImage.sprite.name} {ambience.tableImage.sprite.name} {ambience.rightTableImage.sprite.name}";
            // The selector shows previous, current and next, wrapping over three ambiences: with 0
            // current, 2 is left and 1 is right. ChangeTable(false) makes 2 current.
            Assert.Equal("Ambience2 Ambience0 Ambience1", Shows());
            ambience.ChangeTable(false);
            Assert.Equal("Ambience1 Ambience2 Ambience0", Shows());
            // OnSelectBG applies the choice to the menu and closes the selector; reopening shows 2
            // as current again, so the choice is kept.
            ambience.OnSelectBG();
            Assert.Equal("Ambience2", Menu.AmbienceSelected.sprite.name);
            RunUntil(() => !Object.FindObjectOfType<BackgroundSelection>() && !Menu.IsButtonLock());
            Menu.HandleUiEvents(MainMenuButtonEvent.AMBIENCE);
            RunUntil(() => Object.FindObjectOfType<BackgroundSelection>() is BackgroundSelection b && b.tableImage.sprite);
            ambience = Object.FindObjectOfType<BackgroundSelection>();
            Assert.Equal("Ambience1 Ambience2 Ambience0", Shows());

            RunUntil(() => !Menu.IsButtonLock());
            Menu.HandleUiEvents(MainMenuButtonEvent.CARD_BUTTON);
            // Four CardSelect objects, two backs and two fronts, are keyed by their object names.
            RunUntil(() => Object.FindObjectsOfType<CardSelect>().Length == 4);
            var cards = Object.FindObjectsOfType<CardSelect>().ToDictionary(c => c.name);
            Player.Frame();
            Assert.Equal("RockBack1", cards["Back1"].GetComponent<Image>().sprite.name);
            cards["Back1"].OnClickCard();
            cards["Front1"].OnClickCard();
            Player.Frame();
            // After choosing Back1 and Front1, only those two show their icon.
            Assert.Equal(new[] { false, true, false, true }, new[] { "Back0", "Back1", "Front0", "Front1" }.Select(n => cards[n].CardIcon.activeSelf));

            // The table button opens the table screen and closes it again.
            RunUntil(() => !Menu.IsButtonLock());
            Menu.HandleUiEvents(MainMenuButtonEvent.SELECT_TABLE);
            // Pressing the table button a second time closes the screen it opened.
            RunUntil(() => Shown(ScreenType.TABLE_SELECTION) && !Menu.IsButtonLock());
            Menu.HandleUiEvents(MainMenuButtonEvent.SELECT_TABLE);
            RunUntil(() => !Shown(ScreenType.TABLE_SELECTION));

            SceneManager.LoadScene(0); // back from a game: the lobby again
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU));
            // After the reload the global manager still returns index 1 for both the card back and
            // the card front.
            Assert.Equal((1, 1), (GlobalGameManager.instance.GetCardBackIndex(), GlobalGameManager.instance.GetCardFrontIndex()));
        }
    }
}
