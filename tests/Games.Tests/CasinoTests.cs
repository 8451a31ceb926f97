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
        static readonly HttpClient http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:3000") };

        internal static JsonData Http(HttpMethod method, string path, object body = null, string bearer = null)
        {
            var request = new HttpRequestMessage(method, path);
            if (body != null) request.Content = new StringContent(JsonMapper.ToJson(body), Encoding.UTF8, "application/json");
            if (bearer != null) request.Headers.Add("Authorization", "Bearer " + bearer);
            return JsonMapper.ToObject(http.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The server's view of a user's balance (main + win), as the casino's /api/auth/me gives it.</summary>
        static int ServerAmount(string userId) => (int)Http(HttpMethod.Get, "/api/auth/me", null, userId)["data"]["amount"];

        /// <summary>Scene 0 with a signed-up, logged-in lobby user holding the given wallets, as the lobby leaves them.</summary>
        internal static string LobbySession(int main, int bonus, string password = "secret1")
        {
            SceneManager.LoadScene(0);
            Player.Frame();
            string mobile = "8" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            string email = "p" + mobile + "@example.com";
            var signUp = Http(HttpMethod.Post, "/signUp", new { userName = "Ravi", mobile, email, password });
            string userId = signUp["result"]["userId"].ToString();
            Http(HttpMethod.Post, "/standin/credit", new { userId = int.Parse(userId), mainWallet = main, bonus });
            Menu();
            GlobalGameManager.USER_ID = int.Parse(userId);
            var details = GlobalGameManager.instance.GetPlayerPersonalDetails();
            details.userName = "Ravi";
            details.emailId = email;
            details.password = password;
            details.gamePoints = new[] { main.ToString(), "0", "0" };
            details.bonusCoins = bonus;
            return userId;
        }

        /// <summary>The lobby's main menu, with blank screen layers and screens, until the lobby's own scene data holds them.</summary>
        static void Menu()
        {
            var menu = MainMenuController.instance ?? new GameObject("MainMenu").AddComponent<MainMenuController>();
            if (menu.screenLayer.Length > 0) return;
            menu.screenLayer = Enumerable.Range(0, 8).Select(i => Scenery.Placeholder("layer" + i, false, menu.transform).transform).ToArray();
            menu.screens = Enum.GetNames(typeof(ScreenType)).Select(n => Scenery.Placeholder(n, true)).ToArray();
        }

        /// <summary>What DataManager.PlayButton_Click copies from the lobby for the casino's own screens.</summary>
        static void CasinoSwitch()
        {
            var details = GlobalGameManager.instance.GetPlayerPersonalDetails();
            global_game_casino_switch.instance.email = details.emailId;
            global_game_casino_switch.instance.password = details.password;
            global_game_casino_switch.instance.playerpersonal_details = details;
        }

        /// <summary>The lobby's two taps on a roulette icon: the bundle into its slot, then DataManager.PlayButton_Click.</summary>
        static void EnterFromLobby(bool twelve)
        {
            var slot = twelve ? gameassetsdownloadlist.Roulette12 : gameassetsdownloadlist.Roulette36;
            Loadassetsbundle.instance.StartCoroutine(Loadassetsbundle.instance.loadassets(
                "https://assets.example/games/" + (twelve ? "roulette12" : "roulette"), twelve ? "table_12_casino" : "table_casino_36",
                Scenery.Placeholder("roulette_icon"), slot));
            RunUntil(() => global_all_scene_manager.instance.assetsbundlelistgameobject[(int)slot] != null);
            DataManager.Instance.PlayButton_Click(twelve ? 4 : 2);
        }

        static void AtTable()
        {
            RunUntil(() => TableScreenManager.instance != null && DataManager.Instance.roomId != "" && DataManager.Instance.roomId != null
                && TableScreenManager.instance.lf5.text != "");
            Player.Run(0.5f);
        }

        static int Spot(string name) => Array.FindIndex(MakeBet.instance.allimages, g => g.name == name);

        /// <summary>A tap on a spot of the 12 table: the button is the selected object.</summary>
        static void Tap12(string name)
        {
            EventSystem.current.SetSelectedGameObject(MakeBet.instance.allbutton.First(b => b.name == name).gameObject);
            MakeBet.instance.AllButton_Click(0);
        }

        static Text Label() => TableScreenManager.instance.losscoinGenrateTarget.GetComponentsInChildren<Text>().LastOrDefault(t => t.text != "");

        [Fact]
        public void Entering_from_the_lobby_joins_a_table_with_a_balance_and_not_without_one()
        {
            LobbySession(0, 0);
            EnterFromLobby(false);
            Player.Run(2f);
            Assert.Null(SocketIO_tp.SocketIOComponent.instance.socketManager);
            Assert.True(TableScreenManager.instance == null);

            LobbySession(1000, 0);
            EnterFromLobby(false);
            AtTable();
            Assert.Equal(2, PlayerPrefs.GetInt("game_mode"));
            Assert.Equal(DataManager.game_type.One_36, DataManager.Instance.GameType);
            Assert.Equal("1000", MakeBet.instance.coinTxt.text);
            Assert.StartsWith("casino36-", DataManager.Instance.roomId);
            Assert.Contains(DataManager.Instance.playerdata, p => p.userId == DataManager.Instance.userId && p.name == "Ravi");
        }

        [Fact]
        public void Chips_are_chosen_placed_and_undone_with_a_tenth_from_the_bonus()
        {
            string userId = LobbySession(1000, 100);
            EnterFromLobby(false);
            AtTable();
            var chips = new GameObject("chips").AddComponent<set_bet_coin_buttons>();
            var chip200 = new GameObject("200");
            chip200.transform.SetParent(chips.transform);
            new GameObject("highlight").transform.SetParent(chip200.transform);
            EventSystem.current.SetSelectedGameObject(chip200);
            chips.SetCoinButton("200");
            Assert.Equal(200, PlayerPrefs.GetInt("mybetamount"));
            Assert.Equal("200", TableScreenManager.instance.coinTxt.text);

            MakeBet.instance.AllButton_Click(Spot("17"));
            MakeBet.instance.AllButton_Click(Spot("Red"));
            Assert.Equal(1000 - 2 * 180, DataManager.Instance.amount);
            Assert.Equal(60f, GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins);
            Assert.Equal("400", TableScreenManager.instance.TotalBetAmtTxt.text);
            Assert.Single(MakeBet.instance.allimages[Spot("Red")].transform.Cast<Transform>());
            RunUntil(() => ServerAmount(userId) == 640);

            MakeBet.instance.UndoButton();
            Assert.Equal(1000 - 180, DataManager.Instance.amount);
            Assert.Equal(80f, GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins);
            Assert.Equal("200", TableScreenManager.instance.TotalBetAmtTxt.text);
            RunUntil(() => ServerAmount(userId) == 820);

            PlayerPrefs.SetInt("mybetamount", 5000);
            MakeBet.instance.AllButton_Click(Spot("Black"));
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
            var spots = twelve ? new[] { "Red", "Black", "0" } : new[] { "Red", "Black", "0", "00" };
            foreach (var s in spots)
                if (twelve) Tap12(s); else MakeBet.instance.AllButton_Click(Spot(s));
            int staked = 100 * spots.Length;
            Assert.Equal(1000 - staked, DataManager.Instance.amount);

            RunUntil(() => MakeBet.instance.Addedlist.Count == 0, 40f);
            int number = PlayerPrefs.GetInt("casinoNo");
            bool green = number == 0 || number == 37;
            int win = green ? (twelve ? 1100 : 3600) : 200;
            Assert.Equal(1000 - staked + win, DataManager.Instance.amount);
            Assert.StartsWith((win > staked ? "+" : "-") + Math.Abs(win - staked), Label().text);
            RunUntil(() => ServerAmount(userId) == 1000 - staked + win);
            var history = Http(HttpMethod.Get, "/api/history", null, userId)["userHistory"];
            Assert.Equal(win, (int)history[0]["win"]);
            Assert.Equal(number, (int)history[0]["number"]);
            DataManager.Instance.token = userId;
            var screen = new GameObject("history").AddComponent<HistoryManager>();
            screen.PanelButtonClick(3);
            RunUntil(() => screen.gamelist.Count == 1);
        }
    

        [Fact]
        public void The_casinos_own_start_goes_from_splash_to_home_to_login_to_the_table()
        {
            LobbySession(1000, 0);
            CasinoSwitch();
            SceneManager.LoadScene(GameConstants.roulette_scene_splace);
            RunUntil(() => HomeScreenManager.instance != null);
            RunUntil(() => SceneManager.GetActiveScene().buildIndex == 6 && TableScreenManager.instance != null && DataManager.Instance.roomId.StartsWith("casino36-"));
            Assert.Equal(1000, DataManager.Instance.amount);
            Assert.Equal(2, PlayerPrefs.GetInt("game_mode"));
        }

        [Fact]
        public void Offline_practice_spins_with_silver_coins_and_checks_the_number_the_ball_lands_on()
        {
            LobbySession(0, 0);
            CasinoSwitch();
            PlayerPrefs.SetInt("silvercoin", 5000);
            var home = new GameObject("home").AddComponent<HomeScreenManager>();
            home.enabled = false;
            home.PlayButton_Click(1);
            RunUntil(() => TableScreenManager.instance != null && SceneManager.GetActiveScene().buildIndex == 6);
            Player.Frame();
            var table = TableScreenManager.instance;
            Assert.True(table.spinButton.activeSelf);
            Assert.Equal("5000", table.CoinWindows[0].transform.Find("Text").GetComponent<Text>().text);
            MakeBet.instance.AllButton_Click(Spot("Red"));
            Assert.Empty(MakeBet.instance.Addedlist);

            var ball = PlayerInnerMovement.instance;
            for (int spin = 0; spin < 3; spin++)
            {
                table.spinWinButton(1);
                RunUntil(() => table.Wheel_object.transform.localScale.x > 1.5f);
                RunUntil(() => table.Wheel_object.transform.localScale.x < 1f, 30f);
                int number = PlayerPrefs.GetInt("casinoNo");
                Assert.Same(ball.target[number].transform, ball.transform.parent);
            }
            Assert.Equal(5000, PlayerPrefs.GetInt("silvercoin"));
        }

        [Fact]
        public void Other_players_chips_and_seats_follow_the_table_and_the_strip_shows_the_last_five()
        {
            LobbySession(1000, 0);
            EnterFromLobby(false);
            AtTable();
            var last = ((string)typeof(DataManager).GetField("lastfive", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(DataManager.Instance)).Split(',');
            var strip = new[] { TableScreenManager.instance.lf1, TableScreenManager.instance.lf2, TableScreenManager.instance.lf3, TableScreenManager.instance.lf4, TableScreenManager.instance.lf5 };
            for (int i = 0; i < 5; i++) Assert.Equal(last[last.Length - 1 - i], strip[i].text);

            var other = Http(HttpMethod.Post, "/signUp", new { userName = "Bina", mobile = "7" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9"), password = "secret2" });
            string otherId = other["result"]["userId"].ToString();
            var socket = new SocketIOClient.SocketIO(new Uri("http://127.0.0.1:3012/"));
            socket.ConnectAsync().Wait();
            try
            {
                socket.EmitAsync("join", new object[] { new { token = otherId, gameType = 36 } }).Wait();
                RunUntil(() => casino_roulette.GameManager.Instance.AllUsers.Count == 2);
                Assert.Contains(casino_roulette.GameManager.Instance.AllUsers, u => u.GetComponent<PlayerDataList>().userId == otherId && u.name == "Bina");
                string room = DataManager.Instance.roomId;

                socket.EmitAsync("placeBet", new object[] { new { userId = otherId, betAmount = -100, position = 5, roomId = room } }).Wait();
                RunUntil(() => MakeBet.instance.coinInOther.Count == 1);
                Assert.Same(MakeBet.instance.allimages[5].transform, MakeBet.instance.coinInOther[0].transform.parent);
                socket.EmitAsync("removeBet", new object[] { new { userId = otherId, betAmount = 100, position = 5, roomId = room } }).Wait();
                RunUntil(() => MakeBet.instance.coinInOther.Count == 0);

                socket.EmitAsync("leaveRoom", new object[] { new { userId = otherId, roomId = room } }).Wait();
                RunUntil(() => casino_roulette.GameManager.Instance.AllUsers.Count == 1);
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
            MakeBet.instance.AllButton_Click(Spot("Red"));
            Player.Run(0.5f);
            var first = DataManager.Instance;
            TableScreenManager.instance.LeaveRoomBTN(1);
            Assert.True(TableScreenManager.instance.confirmationCanvas.activeSelf);
            TableScreenManager.instance.LeaveRoomBTN(3);
            Assert.Equal("900", global_game_casino_switch.instance.playerpersonal_details.gamePoints[0]);
            RunUntil(() => first == null && DataManager.Instance != null && SceneManager.GetActiveScene().buildIndex == 0);
            Player.Run(0.5f);
            Assert.True(TableScreenManager.instance == null);

            // Back in the lobby, which refreshes the session from the server; then the casino again.
            Assert.Equal(900, ServerAmount(userId));
            Menu();
            GlobalGameManager.USER_ID = int.Parse(userId);
            GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints = new[] { "900", "0", "0" };
            EnterFromLobby(false);
            AtTable();
            Assert.Equal("900", MakeBet.instance.coinTxt.text);
        }

        [Fact]
        public void Account_sign_in_profile_withdraw_private_code_and_music()
        {
            string userId = LobbySession(1000, 0, "secret1");
            string email = GlobalGameManager.instance.GetPlayerPersonalDetails().emailId;
            var login = new GameObject("login").AddComponent<Login_Screen_Management>();
            login.email_login_txt.text = email;
            login.password_login_txt.text = "secre";
            login.signIn_Btn_Click();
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
            Assert.Equal(1000, DataManager.Instance.amount);

            var home = new GameObject("home").AddComponent<HomeScreenManager>();
            home.enabled = false;
            var profile = new GameObject("profile").AddComponent<ProfileUpdate>();
            profile.ChnageAvtarButtons(3);
            RunUntil(() => (int)Http(HttpMethod.Get, "/api/auth/me", null, userId)["data"]["avtarId"] == 3);
            profile.oldpass_txt.text = "secret1";
            profile.newpass_txt.text = profile.confirm_txt.text = "secret9";
            profile.UpdateData();
            RunUntil(() => (bool)Http(HttpMethod.Post, "/api/auth/login", new { email, password = "secret9" })["success"]);

            home.PaymentModeSelectionBTN(1);
            home.withdraw_mobile.text = "9000000000";
            foreach (var (coins, message) in new[] { ("5000", "insufficient balance."), ("100", "Minimum Withdraw limit is 500z"), ("600", "Request Submitted Successfully.") })
            {
                home.withdraw_coin.text = coins;
                home.sendRequestBTN();
                RunUntil(() => home.error_msg_with.text == message || home.success_msg_with.text == message);
            }
            Assert.Equal(400, DataManager.Instance.amount);
            Assert.Equal(400, ServerAmount(userId));

            var code = new GameObject("private").AddComponent<PrivateTabel>();
            code.PrivateRoom_Buttons(1);
            Assert.Matches("^[1-9][0-9]{7}$", code.roomCode_txt.text);

            PlayerPrefs.SetInt("is_BG_Music_On", 0);
            var music = new GameObject("music").AddComponent<casino_roulette.ToggleSwitch>();
            music.OnPointerDown(null);
            Assert.Equal(1, PlayerPrefs.GetInt("is_BG_Music_On"));
        }
    }
}
