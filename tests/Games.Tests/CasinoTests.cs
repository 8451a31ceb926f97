using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using casino_roulette;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;
    using DataManager = casino_roulette.DataManager;
    using MakeBet = casino_roulette.MakeBet;
    using PlayerInnerMovement = casino_roulette.PlayerInnerMovement;
    using TableScreenManager = casino_roulette.TableScreenManager;
    using WinnerWinManager = casino_roulette.WinnerWinManager;

    /// <summary>Casino roulette (casino_roulette) entered from the lobby, its own home screen, and its rules.</summary>
    public class CasinoTests : StandInTest
    {
        /// <summary>
        /// One static client is shared by all tests, and the relative paths passed to Http resolve
        /// against the REST port.
        /// </summary>
        static readonly HttpClient http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:5000") };

        internal static JsonData Http(HttpMethod method, string path, object body = null, string bearer = null)
        {
            var request = new HttpRequestMessage(method, path);
            if (body != null) request.Content = new StringContent(JsonMapper.ToJson(body), Encoding.UTF8, "application/json");
            // The tests pass the user id itself as the bearer token, as ServerAmount and the
            // history call do.
            if (bearer != null) request.Headers.Add("Authorization", "Bearer " + bearer);
            // Both the send and the body read block on Result, and the body is parsed as JSON
            // whatever the status code, so callers index straight into it.
            return JsonMapper.ToObject(http.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The server's view of a user's balance (main + win), as the casino's /api/auth/me (its REST port, 5000) gives it.</summary>
        static int ServerAmount(string userId) => (int)Http(HttpMethod.Get, "/api/auth/me", null, userId)["data"]["amount"];

        /// <summary>The start with a lobby session holding the given wallets: the main menu shows the balance.</summary>
        internal static string LobbySession(int main, int bonus)
        {
            // Each call signs up a new lobby user named Ravi with these wallets. The id is
            // returned as text because the tests compare it with DataManager.userId and send it as
            // the bearer.
            string userId = LobbyUser.SignUp("Ravi", mainWallet: main, bonus: bonus).ToString();
            SceneManager.LoadScene(0);
            // The menu counts as ready when its controller exists and the first game point equals
            // the main wallet. For LobbySession(1000, 100) it waits for "1000", so the bonus is
            // not part of that figure.
            RunUntil(() => MainMenuController.instance && GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0] == main.ToString());
            return userId;
        }

        /// <summary>What DataManager.PlayButton_Click copies from the lobby for the casino's own screens.</summary>
        static void CasinoSwitch()
        {
            var details = GlobalGameManager.instance.GetPlayerPersonalDetails();
            // Both callers run this before loading a casino scene directly, so those screens find
            // the lobby's details already set.
            global_game_casino_switch.instance.email = details.emailId;
            global_game_casino_switch.instance.password = details.password;
            global_game_casino_switch.instance.playerpersonal_details = details;
        }

        /// <summary>The lobby's roulette icon: the first tap downloads the table's bundle, the next enters it.</summary>
        static void EnterFromLobby(bool twelve)
        {
            // The 12 and 36 tables have separate download slots and separate icons.
            var slot = twelve ? gameassetsdownloadlist.Roulette12 : gameassetsdownloadlist.Roulette36;
            var icon = twelve ? MainMenuRoomHandller.instance.Roulette12_gameicon : MainMenuRoomHandller.instance.Roulette36_gameicon;
            // While the slot is empty, the first tap only starts the download. The test waits for
            // the bundle to arrive before making the tap that enters the table.
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[(int)slot] == null)
            {
                TapIcon(icon);
                RunUntil(() => global_all_scene_manager.instance.assetsbundlelistgameobject[(int)slot] != null);
            }
            TapIcon(icon);
        }

        /// <summary>
        /// Calls the Button's click handler directly with a new pointer event for the current
        /// EventSystem, with no pointer simulated.
        /// </summary>
        static void TapIcon(GameObject icon) => icon.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));

        static void AtTable()
        {
            // The table counts as joined when its manager exists, DataManager holds a non-empty
            // room id and the fifth strip label has text. Half a second more then gives the join's
            // follow-up work frames to run.
            RunUntil(() => TableScreenManager.instance != null && DataManager.Instance.roomId != "" && DataManager.Instance.roomId != null
                && TableScreenManager.instance.lf5.text != "");
            Player.Run(0.5f);
        }

        /// <summary>
        /// Reads a private instance field of the current DataManager by reflection. A misspelt name
        /// makes GetField return null, and the GetValue call then throws.
        /// </summary>
        static object Internal(string field) => typeof(DataManager).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(DataManager.Instance);

        /// <summary>Waits for the server's next round (its last five change), so a whole betting window is ahead.</summary>
        static void NextRound()
        {
            var now = (string)Internal("lastfive");
            // A round is new once the last-five text differs from the snapshot and the wheel has
            // stopped, which puts the test at the start of betting. The wait is capped at 40
            // seconds.
            RunUntil(() => (string)Internal("lastfive") != now && !(bool)Internal("start_wheel_rotaion"), 40f);
        }

        /// <summary>
        /// Gives the index of the 36 table's spot image with that name, which is the argument
        /// AllButton_Click takes there. An unknown name gives -1.
        /// </summary>
        static int Spot(string name) => Array.FindIndex(MakeBet.instance.allimages, g => g.name == name);

        /// <summary>A tap on a spot of the 12 table: the button is the selected object.</summary>
        static void Tap12(string name)
        {
            // On the 12 table the selected button names the spot, so the selection is set before
            // the click and the index argument stays 0.
            EventSystem.current.SetSelectedGameObject(MakeBet.instance.allbutton.First(b => b.name == name).gameObject);
            MakeBet.instance.AllButton_Click(0);
        }

        /// <summary>
        /// Returns the latest non-empty label under the win/loss target, where results such as
        /// "+100" or "-300" appear.
        /// </summary>
        static Text Label() => TableScreenManager.instance.losscoinGenrateTarget.GetComponentsInChildren<Text>().LastOrDefault(t => t.text != "");

        [Fact]
        public void Entering_from_the_lobby_joins_a_table_with_a_balance_and_not_without_one()
        {
            LobbySession(0, 0);
            EnterFromLobby(false);
            Player.Run(2f);
            // With no coins the taps lead nowhere: two seconds later there is no socket manager
            // and no table.
            Assert.Null(SocketIO_tp.SocketIOComponent.instance.socketManager);
            Assert.True(TableScreenManager.instance == null);

            LobbySession(1000, 0);
            EnterFromLobby(false);
            AtTable();
            // The same steps with a main wallet of 1000 do join. Mode 2 is the online mode (Paid
            // uses 1 for offline), the 36 table is the default, and the coin text shows the lobby
            // balance.
            Assert.Equal(2, PlayerPrefs.GetInt("game_mode"));
            Assert.Equal(DataManager.game_type.One_36, DataManager.Instance.GameType);
            Assert.Equal("1000", MakeBet.instance.coinTxt.text);
            // The server names rooms with a casino36- prefix and lists this user, under the lobby
            // name, among the room's players.
            Assert.StartsWith("casino36-", DataManager.Instance.roomId);
            Assert.Contains(DataManager.Instance.playerdata, p => p.userId == DataManager.Instance.userId && p.name == "Ravi");
        }

        [Fact]
        public void Chips_are_chosen_placed_and_undone_with_a_tenth_from_the_bonus()
        {
            string userId = LobbySession(1000, 100);
            EnterFromLobby(false);
            AtTable();
            // NextRound runs first so that the bets below fall inside an open betting window.
            NextRound();
            TableScreenManager.instance.BetSelectionWinClick(1); // the table's chip window
            var stepper = UnityEngine.Object.FindObjectOfType<BetCoin>();
            stepper.Increase_BetAmount_BTN();
            // One press of the stepper shows 20.
            Assert.Equal("20", stepper.bet_amount_txt.text);
            var chips = UnityEngine.Object.FindObjectOfType<set_bet_coin_buttons>();
            TapIcon(chips.transform.Find("200").gameObject);
            chips.SetCoinButton("200"); // what the chip's tap calls
            Assert.False(TableScreenManager.instance.selectBetAMTWin.activeSelf);
            // Only the 200 chip has its first child active, and the chosen amount is stored in
            // mybetamount and shown as the coin text.
            Assert.Equal(new[] { "200" }, chips.transform.Cast<Transform>().Where(c => c.GetChild(0).gameObject.activeSelf).Select(c => c.name));
            Assert.Equal(200, PlayerPrefs.GetInt("mybetamount"));
            Assert.Equal("200", TableScreenManager.instance.coinTxt.text);

            MakeBet.instance.AllButton_Click(Spot("17"));
            MakeBet.instance.AllButton_Click(Spot("Red"));
            // There are two 200 chips with a bonus of 100. Each takes a tenth (20) from the bonus
            // and 180 from the main amount, which leaves 1000 - 360 = 640, a bonus of 60 and a
            // total bet of 400.
            Assert.Equal(1000 - 2 * 180, DataManager.Instance.amount);
            Assert.Equal(60f, GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins);
            Assert.Equal("400", TableScreenManager.instance.TotalBetAmtTxt.text);
            // Red holds exactly one child, the chip placed on it.
            Assert.Single(MakeBet.instance.allimages[Spot("Red")].transform.Cast<Transform>());

            MakeBet.instance.UndoButton();
            // Undo takes back the last chip, the one on Red. 180 goes back to the amount (820), 20
            // goes back to the bonus (80), and the total falls to 200.
            Assert.Equal(1000 - 180, DataManager.Instance.amount);
            Assert.Equal(80f, GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins);
            Assert.Equal("200", TableScreenManager.instance.TotalBetAmtTxt.text);
            // The server's balance is polled until it agrees with the client's 820.
            RunUntil(() => ServerAmount(userId) == 820);

            Assert.False(MakeBet.instance.ErrorWin.activeSelf);
            PlayerPrefs.SetInt("mybetamount", 5000);
            MakeBet.instance.AllButton_Click(Spot("Black"));
            // With the stake set above the 820 left, the bet on Black is refused: the error window
            // opens and Addedlist still holds only the chip on 17.
            Assert.True(MakeBet.instance.ErrorWin.activeSelf);
            Assert.Single(MakeBet.instance.Addedlist);
        }

        /// <summary>Chips on Red, Black, 0 (and 00): whatever the server draws, one chip wins and the rest lose.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void A_round_pays_the_winning_chip_and_takes_the_others(bool twelve)
        {
            string userId = LobbySession(1000, 0);
            EnterFromLobby(twelve);
            AtTable();
            // Unlike NextRound, this waits only until the wheel is still.
            RunUntil(() => !(bool)Internal("start_wheel_rotaion"), 30f);
            // Both colours plus every green spot are covered, so exactly one chip wins whatever
            // number comes up. The 12 table's list has no 00 spot.
            var spots = twelve ? new[] { "Red", "Black", "0" } : new[] { "Red", "Black", "0", "00" };
            foreach (var s in spots)
                if (twelve) Tap12(s); else MakeBet.instance.AllButton_Click(Spot(s));
            // Each chip is 100 here, so the stake is 400 on the 36 table and 300 on the 12 table.
            int staked = 100 * spots.Length;
            Assert.Equal(1000 - staked, DataManager.Instance.amount);
            Assert.Equal(spots.Length, MakeBet.instance.Addedlist.Count);

            // The round is settled once its chips are cleared from Addedlist.
            RunUntil(() => MakeBet.instance.Addedlist.Count == 0, 40f);
            int number = PlayerPrefs.GetInt("casinoNo");
            bool green = number == 0 || number == 37;
            // Number 37 stands for 00 (see the payout rows below), so 0 and 37 are green. A green
            // chip pays 3600 on the 36 table or 1100 on the 12 table; otherwise the winning colour
            // pays 200. For example, on the 36 table a red number leaves 1000 - 400 + 200 = 800,
            // and the label starts with -200.
            int win = green ? (twelve ? 1100 : 3600) : 200;
            Assert.Equal(1000 - staked + win, DataManager.Instance.amount);
            Assert.StartsWith((win > staked ? "+" : "-") + Math.Abs(win - staked), Label().text);
            RunUntil(() => ServerAmount(userId) == 1000 - staked + win);
            var history = Http(HttpMethod.Get, "/api/history", null, userId)["userHistory"];
            Assert.Equal(win, (int)history[0]["win"]);
            // The server's newest history entry records this round's payout and number.
            Assert.Equal(number, (int)history[0]["number"]);
            DataManager.Instance.token = userId;
            var screen = new GameObject("history").AddComponent<HistoryManager>();
            screen.PanelButtonClick(3);
            // A new HistoryManager reads the history with the token set to the user id. After
            // PanelButtonClick(3) its list comes to hold the one round played.
            RunUntil(() => screen.gamelist.Count == 1);
        }
    

        /// <summary>The casino's home (Home_screen_casino) with a lobby session that has no coins: its login finds too
        /// few coins for the online table.</summary>
        static HomeScreenManager HomeWithoutCoins()
        {
            LobbySession(0, 0);
            CasinoSwitch();
            SceneManager.LoadScene("Home_screen_casino");
            // With no coins, the home screen's login ends in "Not Enough Coins!", and that panel
            // is closed before the home screen is returned.
            RunUntil(() => HomeScreenManager.instance != null && HomeScreenManager.instance.errorMsg.text == "Not Enough Coins!");
            Assert.True(HomeScreenManager.instance.errorwin.activeSelf);
            HomeScreenManager.instance.closeErrorPanel();
            return HomeScreenManager.instance;
        }

        [Fact]
        public void The_casinos_own_start_goes_from_splash_to_home_to_login_to_the_table()
        {
            string userId = LobbySession(1000, 0);
            TapIcon(MainMenuRoomHandller.instance.Roulette36_gameicon); // the table's bundle downloaded once in the lobby
            RunUntil(() => global_all_scene_manager.instance.assetsbundlelistgameobject[(int)gameassetsdownloadlist.Roulette36] != null);
            CasinoSwitch();
            // This is the casino's splash scene. The home screen and its login then lead to scene
            // 6, the table scene, with no tap from the test.
            SceneManager.LoadScene(GameConstants.roulette_scene_splace);
            RunUntil(() => HomeScreenManager.instance != null);
            RunUntil(() => SceneManager.GetActiveScene().buildIndex == 6 && TableScreenManager.instance != null && DataManager.Instance.roomId.StartsWith("casino36-"));
            Assert.Equal(1000, DataManager.Instance.amount);
            Assert.Equal(2, PlayerPrefs.GetInt("game_mode"));

            // The home's join is the only one: one table, and its round settles.
            NextRound();
            Assert.Single(UnityEngine.Object.FindObjectsOfType<TableScreenManager>());
            MakeBet.instance.AllButton_Click(Spot("Red"));
            RunUntil(() => MakeBet.instance.Addedlist.Count == 0, 40f);
            // A 100 chip on Red either wins 200, leaving 1100, or loses, leaving 900.
            Assert.Contains(DataManager.Instance.amount, new[] { 900, 1100 });
            // The test then waits for the server's balance to reach the same result.
            RunUntil(() => ServerAmount(userId) == DataManager.Instance.amount);
        }

        [Fact]
        public void Offline_practice_spins_with_silver_coins_and_checks_the_number_the_ball_lands_on()
        {
            // Button 1 of the home screen starts practice without coins, on the table scene (6).
            HomeWithoutCoins().PlayButton_Click(1);
            RunUntil(() => TableScreenManager.instance != null && SceneManager.GetActiveScene().buildIndex == 6);
            Player.Frame();
            var table = TableScreenManager.instance;
            Assert.True(table.spinButton.activeSelf);
            Assert.Equal("5000", table.CoinWindows[0].transform.Find("Text").GetComponent<Text>().text);
            MakeBet.instance.AllButton_Click(Spot("Red"));
            // The offline table shows a spin button and 5000 silver coins, and a tap on Red leaves
            // Addedlist empty.
            Assert.Empty(MakeBet.instance.Addedlist);

            var ball = PlayerInnerMovement.instance;
            for (int spin = 0; spin < 3; spin++)
            {
                table.spinWinButton(1);
                RunUntil(() => table.Wheel_object.transform.localScale.x > 1.5f);
                RunUntil(() => table.Wheel_object.transform.localScale.x < 1f, 30f);
                int number = PlayerPrefs.GetInt("casinoNo");
                // Each spin scales the wheel above 1.5 and then back below 1. After that, casinoNo
                // holds the number drawn, and the ball must be a child of that number's target.
                Assert.Same(ball.target[number].transform, ball.transform.parent);
            }
            // Three spins with no bets leave the silver coins at 5000.
            Assert.Equal(5000, PlayerPrefs.GetInt("silvercoin"));
        }

        [Fact]
        public void Other_players_chips_and_seats_follow_the_table_and_the_strip_shows_the_last_five()
        {
            LobbySession(1000, 0);
            EnterFromLobby(false);
            AtTable();
            var last = ((string)Internal("lastfive")).Split(',');
            var strip = new[] { TableScreenManager.instance.lf1, TableScreenManager.instance.lf2, TableScreenManager.instance.lf3, TableScreenManager.instance.lf4, TableScreenManager.instance.lf5 };
            // The strip shows lastfive in reverse. For "3,8,12,0,21", lf1 shows 21 and lf5 shows
            // 3.
            for (int i = 0; i < 5; i++) Assert.Equal(last[last.Length - 1 - i], strip[i].text);

            // A second user is signed up directly on the server. The clock builds its mobile
            // number, "7" plus nine digits, so repeated runs differ.
            var other = Http(HttpMethod.Post, "/signUp", new { userName = "Bina", mobile = "7" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9"), password = "secret2" });
            string otherId = other["result"]["userId"].ToString();
            NextRound();
            var socket = new SocketIOClient.SocketIO(new Uri("http://127.0.0.1:3012/"));
            socket.ConnectAsync().Wait();
            try
            {
                socket.EmitAsync("join", new object[] { new { token = otherId, gameType = 36 } }).Wait();
                // The other player is a plain Socket.IO client joining the 36 game with its user
                // id as the token; the table then lists two users.
                RunUntil(() => casino_roulette.GameManager.Instance.AllUsers.Count == 2);
                Assert.Contains(casino_roulette.GameManager.Instance.AllUsers, u => u.GetComponent<PlayerDataList>().userId == otherId && u.name == "Bina");
                string room = DataManager.Instance.roomId;

                foreach (var position in new[] { 5, 7 })
                    socket.EmitAsync("placeBet", new object[] { new { userId = otherId, betAmount = -100, position, roomId = room } }).Wait();
                RunUntil(() => MakeBet.instance.coinInOther.Count == 2);
                // Two bets, at spots 5 and 7, show up as two chips of the other player, and the
                // first sits under spot image 5.
                Assert.Same(MakeBet.instance.allimages[5].transform, MakeBet.instance.coinInOther[0].transform.parent);
                // As MakeBet.UndoButton sends it: the position as text.
                socket.EmitAsync("removeBet", new object[] { new { userId = otherId, betAmount = 100, position = "7", roomId = room } }).Wait();
                // Removing the bet at 7 leaves one of those chips.
                RunUntil(() => MakeBet.instance.coinInOther.Count == 1);

                socket.EmitAsync("leaveRoom", new object[] { new { userId = otherId, roomId = room } }).Wait();
                RunUntil(() => casino_roulette.GameManager.Instance.AllUsers.Count == 1);
                // After leaveRoom, only this user is left in the room's player data.
                Assert.Single(DataManager.Instance.playerdata);
            }
            finally { socket.DisconnectAsync().Wait(); }
        }

        [Fact]
        public void Leaving_the_table_hands_the_balance_to_the_lobby_and_the_next_entry_starts_afresh()
        {
            string userId = LobbySession(1000, 0);
            EnterFromLobby(false);
            AtTable();
            NextRound();
            MakeBet.instance.AllButton_Click(Spot("Red"));
            Player.Run(0.5f);
            var first = DataManager.Instance;
            TableScreenManager.instance.LeaveRoomBTN(1);
            Assert.True(TableScreenManager.instance.confirmationCanvas.activeSelf);
            TableScreenManager.instance.LeaveRoomBTN(3);
            // After a 100 chip on Red, leave button 1 opens the confirmation and button 3 confirms
            // it. The 900 left is written straight away into the details the lobby takes back.
            Assert.Equal("900", global_game_casino_switch.instance.playerpersonal_details.gamePoints[0]);
            // The table's DataManager is destroyed, so the Unity comparison reports null, and a
            // new one exists once scene 0 is active again.
            RunUntil(() => first == null && DataManager.Instance != null && SceneManager.GetActiveScene().buildIndex == 0);
            Player.Run(0.5f);
            Assert.True(TableScreenManager.instance == null);

            // Back in the lobby, which refreshes the session from the server; then the casino again.
            Assert.Equal(900, ServerAmount(userId));
            // The lobby's own session shows 900 before the casino is entered a second time.
            RunUntil(() => MainMenuController.instance && GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0] == "900");
            EnterFromLobby(false);
            AtTable();
            // The second entry starts from the lobby's 900.
            Assert.Equal("900", MakeBet.instance.coinTxt.text);
        }

        [Fact]
        public void Account_sign_up_sign_in_profile_withdraw_private_code_and_music()
        {
            var home = HomeWithoutCoins();
            // The clock ticks make the e-mail, and later the mobile number, unique for each run.
            string email = "p" + DateTime.UtcNow.Ticks % 1000000000 + "@example.com";
            home.FirstTimeLogin_Screen_BtnClick(1); // sign up
            var login = UnityEngine.Object.FindObjectOfType<Login_Screen_Management>();
            login.name_txt.text = "Ravi";
            login.email_txt.text = email;
            login.mobile_txt.text = "12345";
            login.password_txt.text = login.confirm_txt.text = "secret1";
            login.signUpButton_Click();
            // A five-digit mobile number is refused with an error message.
            Assert.Equal("Mobile must be 10 character", login.ErrorMsg.text.Trim());
            login.ErrorMsgClose();
            login.mobile_txt.text = "6" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            login.signUpButton_Click();
            RunUntil(() => PlayerPrefs.GetInt("isLogin") == 1);
            string userId = DataManager.Instance.userId;
            Http(HttpMethod.Post, "/standin/credit", new { userId = int.Parse(userId), mainWallet = 1000 });
            PlayerPrefs.SetInt("isLogin", 0);

            home.FirstTimeLogin_Screen_BtnClick(2); // sign in
            login.email_login_txt.text = email;
            login.password_login_txt.text = "secre";
            login.signIn_Btn_Click();
            // A five-letter password is refused with an error message. The wrong six-letter one
            // that follows comes back as "Invalid Data".
            Assert.Equal("Password must be 6 character", login.ErrorMsg.text.Trim());
            login.ErrorMsgClose();
            login.password_login_txt.text = "wrong-1";
            login.signIn_Btn_Click();
            RunUntil(() => login.ErrorMsg.text == "Invalid Data");
            login.ErrorMsgClose();
            login.password_login_txt.text = "secret1";
            login.signIn_Btn_Click();
            RunUntil(() => PlayerPrefs.GetInt("isLogin") == 1);
            Assert.Equal(userId, DataManager.Instance.userId);
            Assert.Equal("Ravi", DataManager.Instance.userName);
            // Signing in restores the same id, the same name and the credited 1000.
            Assert.Equal(1000, DataManager.Instance.amount);

            home.Profile_Btn();
            var profile = UnityEngine.Object.FindObjectOfType<ProfileUpdate>();
            Assert.Equal("1000", profile.totalAmount.text);
            profile.ChnageAvtarButtons(3);
            // The avatar choice is checked on the server's avtarId field.
            RunUntil(() => (int)Http(HttpMethod.Get, "/api/auth/me", null, userId)["data"]["avtarId"] == 3);
            profile.oldpass_txt.text = "secret1";
            profile.newpass_txt.text = profile.confirm_txt.text = "secret9";
            profile.UpdateData();
            // A direct server login with the new password proves that the change was stored.
            RunUntil(() => (bool)Http(HttpMethod.Post, "/api/auth/login", new { email, password = "secret9" })["success"]);

            home.PaymentModeSelectionBTN(1);
            home.withdraw_mobile.text = "9000000000";
            // There are three withdraw requests: 5000 is more than the balance, 100 is under the
            // minimum, and 600 goes through, which takes 1000 down to 400 on both the client and
            // the server.
            foreach (var (coins, message) in new[] { ("5000", "insufficient balance."), ("100", "Minimum Withdraw limit is 500z"), ("600", "Request Submitted Successfully.") })
            {
                home.withdraw_coin.text = coins;
                home.sendRequestBTN();
                RunUntil(() => home.error_msg_with.text == message || home.success_msg_with.text == message);
            }
            Assert.Equal(400, DataManager.Instance.amount);
            Assert.Equal(400, ServerAmount(userId));

            var code = UnityEngine.Object.FindObjectOfType<PrivateTabel>();
            code.PrivateRoom_Buttons(1);
            // The private room code is eight digits with no leading zero.
            Assert.Matches("^[1-9][0-9]{7}$", code.roomCode_txt.text);

            var music = UnityEngine.Object.FindObjectOfType<casino_roulette.ToggleSwitch>();
            music.OnPointerDown(null);
            // One press on the music switch stores 1 in is_BG_Music_On.
            Assert.Equal(1, PlayerPrefs.GetInt("is_BG_Music_On"));
        }
    

        /// <summary>A 100 chip on the spot of the offline table when the number comes: what WinCheck (36) or
        /// winnumber_12 (12) credits to the silver coins.</summary>
        static int Paid(bool twelve, string spot, int number)
        {
            // Builds the offline table by hand: scene 0 for the singletons, game_mode 1 for
            // offline, the table type on DataManager, and then the 36 or 12 table scene.
            SceneManager.LoadScene(0);
            Player.Frame();
            PlayerPrefs.SetInt("game_mode", 1);
            DataManager.Instance.GameType = twelve ? DataManager.game_type.One_12 : DataManager.game_type.One_36;
            SceneManager.LoadScene(twelve ? "Table12_casino" : "Table_casino");
            Player.Run(0.2f);
            var place = twelve ? MakeBet.instance.allbutton.First(b => b.name == spot).gameObject : MakeBet.instance.allimages[Spot(spot)];
            var chip = new GameObject("chip");
            // A bare chip object under the spot's image (36 table) or button (12 table) stands for
            // the bet, and its 100 goes into amountlist at the same index.
            chip.transform.SetParent(place.transform);
            MakeBet.instance.Addedlist.Add(chip);
            MakeBet.instance.amountlist.Add(100);
            PlayerPrefs.SetInt("totalbetamount", 100);
            PlayerPrefs.SetInt("silvercoin", 0);
            // Silver coins start at 0 so that the result is only the payout, and casinoNo is the
            // drawn number.
            PlayerPrefs.SetInt("casinoNo", number);
            var check = UnityEngine.Object.FindObjectOfType<WinnerWinManager>();
            if (twelve) check.winnumber_12(); else check.WinCheck();
            return PlayerPrefs.GetInt("silvercoin");
        }

        /// <summary>
        /// Payouts include the stake of 100: 3600 for a straight, 1800 for a split, 1200 for a
        /// street or trio, 900 for a corner, 600 for a six-line, 300 for a dozen or column and 200
        /// for even money. Number 37 stands for 00.
        /// </summary>
        [Theory]
        [InlineData("17", 17, 3600)]            // straight
        [InlineData("17_20", 20, 1800)]         // split
        [InlineData("16to18", 17, 1200)]        // street
        [InlineData("2_5_1_4", 5, 900)]         // corner
        [InlineData("13to18", 17, 600)]         // six-line
        [InlineData("2nd12", 20, 300)]          // dozen
        [InlineData("2to1Middle", 20, 300)]     // column
        [InlineData("Red", 19, 200)]            // even money
        [InlineData("Even", 19, 0)]
        [InlineData("0", 0, 3600)]
        [InlineData("00_2_0", 0, 1200)]         // trio
        [InlineData("Red", 0, 0)]               // outside bets lose on 0 and 00
        [InlineData("00", 37, 3600)]
        [InlineData("0_00", 37, 1800)]
        [InlineData("1st12", 37, 0)]
        [InlineData("22_23", 22, 1800)]
        [InlineData("32_35_31_34", 35, 900)]
        [InlineData("29_30", 31, 0)]
        [InlineData("00_2_3", 4, 0)]
        public void The_36_table_pays_each_bet_kind_with_the_stake(string spot, int number, int paid)
            => Assert.Equal(paid, Paid(false, spot, number));

        /// <summary>
        /// The 12 table pays 1100 for a straight, 500 for a split, 300 for a street, a dozen, a
        /// column or the 00_2_0 trio, 900 for a corner, 600 for a six-line and 200 for even money.
        /// </summary>
        [Theory]
        [InlineData("5", 5, 1100)]              // straight
        [InlineData("2_5", 5, 500)]             // split
        [InlineData("4to6", 5, 300)]            // street
        [InlineData("2_5_1_4", 5, 900)]         // corner
        [InlineData("4to9", 5, 600)]            // six-line
        [InlineData("1st12", 5, 300)]           // dozen
        [InlineData("2to1Middle", 5, 300)]      // column
        [InlineData("Red", 5, 200)]             // even money: odd numbers are red here
        [InlineData("Black", 5, 0)]
        [InlineData("0", 0, 1100)]
        [InlineData("00_2_0", 0, 300)]
        [InlineData("Red", 0, 0)]
        [InlineData("00_2_3", 4, 0)]
        public void The_12_table_pays_each_bet_kind_with_the_stake(string spot, int number, int paid)
            => Assert.Equal(paid, Paid(true, spot, number));

        /// <summary>The root copy (net multipliers), its chips as its inspector holds them.</summary>
        [Theory]
        [InlineData("17", 17, 3600)]
        [InlineData("2to1Middle", 20, 300)]
        [InlineData("00", 37, 3600)]
        [InlineData("Red", 0, 0)]
        public void The_root_copy_pays_each_bet_kind_with_the_stake(string spot, int number, int paid)
        {
            SceneManager.LoadScene(0);
            Player.Frame();
            PlayerPrefs.SetInt("game_mode", 1);
            // global:: picks the root-namespace copies of TableScreenManager, MakeBet and
            // WinnerWinManager rather than those in casino_roulette.
            var table = new GameObject("table").AddComponent<global::TableScreenManager>();
            var bets = new GameObject("bets").AddComponent<global::MakeBet>();
            var chip = new GameObject("chip");
            // The chip's parent is a placeholder object named after the spot.
            chip.transform.SetParent(Scenery.Placeholder(spot).transform);
            bets.Addedlist.Add(chip);
            bets.amountlist.Add(100);
            PlayerPrefs.SetInt("totalbetamount", 100);
            PlayerPrefs.SetInt("silvercoin", 0);
            PlayerPrefs.SetInt("casinoNo", number);
            new GameObject("win").AddComponent<global::WinnerWinManager>().WinCheck();
            Assert.Equal(paid, PlayerPrefs.GetInt("silvercoin"));
            // The label shows the net result: a 3600 payout reads +3500, and a loss reads -100.
            Assert.Equal(paid > 100 ? "+" + (paid - 100) : "-100", table.losscoinGenrateTarget.GetComponentsInChildren<Text>().Last().text);
        }
    }
}
