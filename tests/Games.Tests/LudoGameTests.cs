using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BestHTTP.SocketIO;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    using Ludo2;
    using Player = UnityEngine.StandIn.Player;
    using LudoManager = Ludo2.GlobalGameManager;

    /// <summary>Ludo's game side (Ludo2), entered from Ludo's menu: the board, its seats, tokens and dice, the
    /// match socket against the stand-in Ludo server and the board's screens.</summary>
    public class LudoGameTests : StandInTest
    {
        /// <summary>A lobby user (the lobby's sign-up) in Ludo's main menu, entered from the lobby.</summary>
        static LudoManager Menu(string name, float money, out string userId)
        {
            userId = LobbyUser.SignUp(name, mainWallet: money).ToString();
            SceneManager.LoadScene(0);
            Player.Frame();
            var ludo = LudoMenuTests.EnterLudo();
            RunUntil(() => MenuScreen(MainMenuScreens.MainMenu) != null && ludo.GetPlayerPersonalDetails().coins == money.ToString());
            return ludo;
        }

        static GameObject MenuScreen(MainMenuScreens screen) => MainMenuController.instance ? MainMenuController.instance.GetScreen(screen) : null;

        /// <summary>A main-menu button, once the menu's button lock (0.5 s after a screen opens) has passed.</summary>
        static void MenuButton(string eventName)
        {
            Player.Run(0.6f);
            MenuHandller.instance.OnClickOnButton(eventName);
        }

        /// <summary>A button of the board's screens, once the board's button lock has passed.</summary>
        static void Later(Action tap)
        {
            Player.Run(0.6f);
            tap();
        }

        static void Tap(Component c) => c.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));

        /// <summary>The table rows the colour-selection screen lists (online or with friends).</summary>
        static Transform Rows(string list) => MenuScreen(MainMenuScreens.ColorSelection)?.transform.Find(list + "/Viewport/Content");

        /// <summary>What the stand-in server holds in a user's wallets.</summary>
        static JsonData Wallets(string userId) => LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/credit", new Dictionary<string, object> { ["userId"] = int.Parse(userId) })["result"];

        static double Balance(string userId) => double.Parse(Wallets(userId)["mainWallet"].ToString()) + double.Parse(Wallets(userId)["winWallet"].ToString());

        static bool Running() => SocketController.instance && SocketController.instance.GetSocketState() == SocketState.Game_Running && InGameManager.instance.GetCurrentPlayer() != null;

        /// <summary>The local player's part on its turn: roll when the dice is offered, then move the first token offered.</summary>
        static void PlayTurn(PlayerScript me)
        {
            if (InGameManager.instance.GetCurrentPlayer() != me) return;
            var dice = me.GetDice().GetComponent<Button>();
            if (dice.interactable) Tap(dice);
            var token = me.GetAllTokens().FirstOrDefault(t => t.IsActive());
            if (token != null && !me.GetAllTokens().Any(t => t.IsTokenMoving())) token.OnClickOnToken();
        }

        /// <summary>Another player on its own socket. On each of its turns it rolls what brings its first
        /// unfinished token home fastest (a six, then the exact rest), so every roll earns another.</summary>
        sealed class OtherPlayer
        {
            readonly SocketManager manager;
            readonly string userId;
            public int turns;
            public string tableId, lastTableSeen;
            public readonly List<Dictionary<string, object>> received = new List<Dictionary<string, object>>();

            public OtherPlayer(string userId, string joinEvent = null, Dictionary<string, object> join = null)
            {
                this.userId = userId;
                manager = new SocketManager(new Uri("http://game-server.example:3002/socket.io/"));
                manager.Socket.On(SocketIOEventTypes.Connect, (s, p, a) =>
                {
                    Emit("connnectsenduserid", new Dictionary<string, object> { ["socketId"] = s.Id });
                    if (joinEvent != null) Emit(joinEvent, join);
                });
                manager.Socket.On("playerObject", (s, p, a) => OnPlayers((List<object>)a[0]));
                manager.Socket.On("getPrivateRoomDetails", (s, p, a) => tableId = ((Dictionary<string, object>)a[0])["tableId"].ToString());
                manager.Socket.On("getPendingMatches", (s, p, a) => lastTableSeen = ((List<object>)a[0]).Cast<Dictionary<string, object>>().Last()["tableId"].ToString());
                foreach (var e in new[] { "sendMessage", "approveJoinRequest" })
                    manager.Socket.On(e, (s, p, a) => received.Add(new Dictionary<string, object>((Dictionary<string, object>)a[0]) { ["event"] = e }));
                manager.Open();
            }

            public string SocketId => manager.Socket.Id;

            public void Emit(string e, Dictionary<string, object> data)
            {
                data ??= new Dictionary<string, object>();
                data["userId"] = userId;
                manager.Socket.Emit(e, data);
            }

            void OnPlayers(List<object> players)
            {
                var me = players.Cast<Dictionary<string, object>>().FirstOrDefault(p => p["userId"].ToString() == userId);
                if (me == null || !(bool)me["isturn"]) return;
                turns++;
                var tokens = ((List<object>)me["fourToken"]).Cast<Dictionary<string, object>>().Select(t => Convert.ToInt32(t["position"])).ToList();
                int index = tokens.FindIndex(pos => pos < TokenScript.END_POS);
                int roll = tokens[index] == 0 ? 6 : Math.Min(6, TokenScript.END_POS - tokens[index]);
                var game = new Dictionary<string, object> { ["tableId"] = me["tableId"].ToString(), ["playerType"] = "Real" };
                Emit("diceRoll", new Dictionary<string, object>(game) { ["isTest"] = "Yes", ["diceNumber"] = roll });
                Emit("moveToken", new Dictionary<string, object>(game) { ["status"] = "active", ["tokenIndex"] = index });
            }

            public void Close() => manager.Close();
        }

        static Dictionary<string, object> Room(string roomId, string entry) => new Dictionary<string, object>
        {
            ["roomId"] = roomId, ["players"] = "2", ["gameMode"] = "Classic", ["value"] = entry, ["betValue"] = entry,
            ["color"] = "Red", ["type"] = "Real", ["isFree"] = "No", ["playerType"] = "Real",
        };

        /// <summary>Ludo's menu, "online" with two players: the colour-selection screen lists the tables.</summary>
        static Transform OnlineTables()
        {
            MenuButton("online2");
            RunUntil(() => Rows("OnlineRooms") != null && Rows("OnlineRooms").childCount == 2);
            return Rows("OnlineRooms");
        }

        [Fact]
        public void Picking_a_table_checks_the_balance_and_enters_the_search_for_an_opponent()
        {
            Menu("Asha", 20, out string asha);
            var tables = OnlineTables();
            Assert.Equal("10", tables.GetChild(0).Find("Entry").GetComponent<Text>().text);
            Assert.Equal("50", tables.GetChild(1).Find("Entry").GetComponent<Text>().text);
            Assert.Equal("18", tables.GetChild(0).Find("winamt").GetComponent<Text>().text);

            Tap(tables.GetChild(1));
            RunUntil(() => MessageScript.instance != null);
            Assert.Equal("You don't have sufficient balance please add balance to continue", MessageScript.instance.descText.text);
            Player.Run(0.5f);
            Assert.True(InGameManager.instance == null);

            MessageScript.instance.OnClickOnOk();
            Tap(tables.GetChild(0));
            RunUntil(() => SearchingScreenManager.instance != null && SearchingScreenManager.instance.messageField.text == "Waiting For Opponent");
            var match = LudoManager.instance.GetMatchDetails();
            Assert.Equal(("1", "10.00", "18.00", GameMode.ONLINE), (match.roomId, match.entryAmount, match.winnigAmount, match.gameMode));
            Assert.Equal("CLASSIC > Entry Amount :10.00", SearchingScreenManager.instance.Entry_and_win_amount_txt.text);

            Later(() => SearchingScreenManager.instance.OnClickOnBackButton());
            RunUntil(() => InGameManager.instance == null && MenuScreen(MainMenuScreens.LudoMenu) != null);
            Assert.Equal(20, Balance(asha));
        }

        [Fact]
        public void Online_match_finds_an_opponent_plays_to_a_winner_and_shows_the_results()
        {
            string bilal = LobbyUser.SignUp("Bilal", mainWallet: 100).ToString();
            var ludo = Menu("Asha", 100, out string asha);
            Tap(OnlineTables().GetChild(1));
            RunUntil(() => SearchingScreenManager.instance != null && SearchingScreenManager.instance.messageField.text == "Waiting For Opponent");
            var other = new OtherPlayer(bilal, "joinRoom", Room("2", "50.00"));
            try
            {
                RunUntil(Running);
                Assert.True(SearchingScreenManager.instance == null);
                var me = InGameManager.instance.GetMyPlayerObject();
                var opponent = InGameManager.instance.GetPlayerObject(bilal);
                Assert.Equal("Bilal", opponent.GetPlayerData().userName);
                Assert.Equal(26, opponent.GetGlobalValue());
                Assert.Same(me, InGameManager.instance.GetCurrentPlayer());

                RunUntil(() =>
                {
                    PlayTurn(me);
                    return InGameUiManager.instance.IsScreenActive(InGameScreens.WinnerScreen);
                }, 120);
                Assert.Equal(new[] { bilal }, ludo.GetMatchDetails().winnersList);
                Assert.True(other.turns >= 11);
                Assert.All(opponent.GetAllTokens(), t => Assert.Equal(TokenScript.END_POS, t.GetCurrentPos()));
                var rows = UnityEngine.Object.FindObjectOfType<WinnerScreenManager>().Container;
                RunUntil(() => rows.childCount == 2);
                Assert.Equal("Bilal", rows.GetChild(0).Find("Name").GetComponent<Text>().text);
                Assert.Equal("90.00", rows.GetChild(0).Find("Coins").GetComponent<Text>().text);
                Assert.Equal("Asha", rows.GetChild(1).Find("Name").GetComponent<Text>().text);
                Assert.Equal("Loser", rows.GetChild(1).Find("Coins").GetComponent<Text>().text);
                Assert.Equal(140, Balance(bilal));
                Assert.Equal(50, Balance(asha));

                Later(() => UnityEngine.Object.FindObjectOfType<WinnerScreenManager>().OnClickOnButton("home"));
                RunUntil(() => InGameManager.instance == null && MenuScreen(MainMenuScreens.LudoMenu) != null);
            }
            finally { other.Close(); }
        }
    }
}
