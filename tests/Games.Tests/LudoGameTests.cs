/*
 * Plays Ludo2 from the lobby onwards. Each fact signs a user up, loads the lobby, enters Ludo's
 * menu, and then drives menus, tables and the board by calling their handlers and tapping their
 * buttons while RunUntil pumps frames. Online facts add OtherPlayer, a second client on its own
 * Socket.IO connection that joins rooms, plays its own turns and records events, and they read
 * wallets back from the server's credit endpoint. Offline facts place tokens with OnTurnWith and
 * move them with Move to check the board's rules. Every OtherPlayer is closed in a finally.
 */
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
            // The lobby user id is returned as text, the form GetPlayerObject and the server's
            // userId fields take.
            userId = LobbyUser.SignUp(name, mainWallet: money).ToString();
            SceneManager.LoadScene(0);
            Player.Frame();
            var ludo = LudoMenuTests.EnterLudo();
            // Waits up to 30 s for Ludo's main menu screen and for its session coins to equal the
            // signed-up amount as text.
            RunUntil(() => MenuScreen(MainMenuScreens.MainMenu) != null && ludo.GetPlayerPersonalDetails().coins == money.ToString(), 30);
            return ludo;
        }

        /// <summary>
        /// Null while no MainMenuController exists, so it can be polled across scene changes.
        /// </summary>
        static GameObject MenuScreen(MainMenuScreens screen) => MainMenuController.instance ? MainMenuController.instance.GetScreen(screen) : null;

        /// <summary>A main-menu button, once the menu's button lock (0.5 s after a screen opens) has passed.</summary>
        static void MenuButton(string eventName)
        {
            // 0.6 s outlasts the 0.5 s lock, so the click is not swallowed by it.
            Player.Run(0.6f);
            MenuHandller.instance.OnClickOnButton(eventName);
        }

        /// <summary>A button of the board's screens, once the board's button lock has passed.</summary>
        static void Later(Action tap)
        {
            Player.Run(0.6f);
            tap();
        }

        /// <summary>
        /// Clicks the Button on the component's object, as Tap in the lobby facts does.
        /// </summary>
        static void Tap(Component c) => c.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));

        /// <summary>The table rows the colour-selection screen lists (online or with friends).</summary>
        static Transform Rows(string list) => MenuScreen(MainMenuScreens.ColorSelection)?.transform.Find(list + "/Viewport/Content");

        /// <summary>What the stand-in server holds in a user's wallets.</summary>
        static JsonData Wallets(string userId) => LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/credit", new Dictionary<string, object> { ["userId"] = int.Parse(userId) })["result"];

        /// <summary>
        /// Asks the credit endpoint twice, once per wallet, and adds main and win.
        /// </summary>
        static double Balance(string userId) => double.Parse(Wallets(userId)["mainWallet"].ToString()) + double.Parse(Wallets(userId)["winWallet"].ToString());

        /// <summary>
        /// Counts a match as started once the socket state is Game_Running and the board has a
        /// current player.
        /// </summary>
        static bool Running() => SocketController.instance && SocketController.instance.GetSocketState() == SocketState.Game_Running && InGameManager.instance.GetCurrentPlayer() != null;

        /// <summary>The local player's part on its turn: once its tokens stand still (a captured one walks home first),
        /// roll when the dice is offered, then move the first token offered.</summary>
        static void PlayTurn(PlayerScript me)
        {
            // Does nothing while another seat is on turn or a token is still moving, so polling
            // this every frame acts only when the seat can play.
            if (InGameManager.instance.GetCurrentPlayer() != me || me.GetAllTokens().Any(t => t.IsTokenMoving())) return;
            var dice = me.GetDice().GetComponent<Button>();
            // Rolls only when the dice is offered. If no token is active yet, ?. taps nothing and
            // a later poll tries again.
            if (dice.interactable) Tap(dice);
            me.GetAllTokens().FirstOrDefault(t => t.IsActive())?.OnClickOnToken();
        }

        /// <summary>Another player on its own socket. On each of its turns it rolls what brings its first
        /// unfinished token home fastest (a six, then the exact rest), so every roll earns another.</summary>
        sealed class OtherPlayer
        {
            readonly SocketManager manager;
            readonly string userId;
            /// <summary>
            /// Counts the playerObject updates in which this player was on turn.
            /// </summary>
            public int turns;
            /// <summary>
            /// tableId comes from getPrivateRoomDetails. lastTableSeen and lastTableSocket come
            /// from the last pending match listed.
            /// </summary>
            public string tableId, lastTableSeen, lastTableSocket;
            /// <summary>
            /// Every sendMessage, approveJoinRequest and receiveJoinRequest payload, copied with an
            /// added "event" key naming it.
            /// </summary>
            public readonly List<Dictionary<string, object>> received = new List<Dictionary<string, object>>();

            public OtherPlayer(string userId, string joinEvent = null, Dictionary<string, object> join = null)
            {
                this.userId = userId;
                manager = new SocketManager(new Uri("http://game-server.example:3002/socket.io/"));
                // On connect it first sends its socket id, then, if one was given, the join event
                // with its data.
                manager.Socket.On(SocketIOEventTypes.Connect, (s, p, a) =>
                {
                    Emit("connnectsenduserid", new Dictionary<string, object> { ["socketId"] = s.Id });
                    if (joinEvent != null) Emit(joinEvent, join);
                });
                manager.Socket.On("playerObject", (s, p, a) => OnPlayers((List<object>)a[0]));
                manager.Socket.On("getPrivateRoomDetails", (s, p, a) => tableId = ((Dictionary<string, object>)a[0])["tableId"].ToString());
                // Keeps the last pending table's id and the socket id of that table's first listed
                // player.
                manager.Socket.On("getPendingMatches", (s, p, a) =>
                {
                    var table = ((List<object>)a[0]).Cast<Dictionary<string, object>>().Last();
                    lastTableSocket = ((Dictionary<string, object>)((List<object>)table["players1"])[0])["socketId"].ToString();
                    lastTableSeen = table["tableId"].ToString();
                });
                // The foreach variable is a fresh copy on each pass, so each handler tags received
                // messages with its own event name.
                foreach (var e in new[] { "sendMessage", "approveJoinRequest", "receiveJoinRequest" })
                    manager.Socket.On(e, (s, p, a) => received.Add(new Dictionary<string, object>((Dictionary<string, object>)a[0]) { ["event"] = e }));
                manager.Open();
            }

            public string SocketId => manager.Socket.Id;

            public void Emit(string e, Dictionary<string, object> data)
            {
                // Creates the data when null, then adds this player's userId. A dictionary that is
                // passed in is changed in place.
                data ??= new Dictionary<string, object>();
                data["userId"] = userId;
                manager.Socket.Emit(e, data);
            }

            void OnPlayers(List<object> players)
            {
                // Acts only on this user's entry, and only when its isturn is true.
                var me = players.Cast<Dictionary<string, object>>().FirstOrDefault(p => p["userId"].ToString() == userId);
                if (me == null || !(bool)me["isturn"]) return;
                turns++;
                var tokens = ((List<object>)me["fourToken"]).Cast<Dictionary<string, object>>().Select(t => Convert.ToInt32(t["position"])).ToList();
                // Picks the first token not yet at END_POS. A token still at 0 rolls a six;
                // otherwise the roll is six or the exact rest. With END_POS 57, as the board facts
                // show, one token needs a six to reach 1, nine sixes to reach 55 and then a two,
                // eleven rolls in all.
                int index = tokens.FindIndex(pos => pos < TokenScript.END_POS);
                int roll = tokens[index] == 0 ? 6 : Math.Min(6, TokenScript.END_POS - tokens[index]);
                var game = new Dictionary<string, object> { ["tableId"] = me["tableId"].ToString(), ["playerType"] = "Real" };
                // isTest with diceNumber sets the roll, and moveToken then moves the chosen token
                // by its index.
                Emit("diceRoll", new Dictionary<string, object>(game) { ["isTest"] = "Yes", ["diceNumber"] = roll });
                Emit("moveToken", new Dictionary<string, object>(game) { ["status"] = "active", ["tokenIndex"] = index });
            }

            public void Close() => manager.Close();
        }

        /// <summary>
        /// Join data for a two-player Classic table; the entry fills both value and betValue.
        /// </summary>
        static Dictionary<string, object> Room(string roomId, string entry) => new Dictionary<string, object>
        {
            ["roomId"] = roomId, ["players"] = "2", ["gameMode"] = "Classic", ["value"] = entry, ["betValue"] = entry,
            ["color"] = "Red", ["type"] = "Real", ["isFree"] = "No", ["playerType"] = "Real",
        };

        /// <summary>Ludo's menu, "online" with two players: the colour-selection screen lists the tables.</summary>
        static Transform OnlineTables()
        {
            MenuButton("online2");
            // Two players online lists two tables.
            RunUntil(() => Rows("OnlineRooms") != null && Rows("OnlineRooms").childCount == 2);
            return Rows("OnlineRooms");
        }

        [Fact]
        public void Picking_a_table_checks_the_balance_and_enters_the_search_for_an_opponent()
        {
            Menu("Asha", 20, out string asha);
            var tables = OnlineTables();
            Assert.Equal("Blue1", MenuScreen(MainMenuScreens.ColorSelection).GetComponent<PlayerSelectionScript>().tokensSprite[0].sprite.name); // no token set chosen: the first
            Assert.Equal("10", tables.GetChild(0).Find("Entry").GetComponent<Text>().text);
            Assert.Equal("50", tables.GetChild(1).Find("Entry").GetComponent<Text>().text);
            // Two players at 10 each make a pot of 20, and the row's prize reads 18.
            Assert.Equal("18", tables.GetChild(0).Find("winamt").GetComponent<Text>().text);

            // The 50 entry against a balance of 20 is refused with a popup, and half a second
            // later no board exists.
            Tap(tables.GetChild(1));
            RunUntil(() => MessageScript.instance != null);
            Assert.Equal("You don't have sufficient balance please add balance to continue", MessageScript.instance.descText.text);
            Player.Run(0.5f);
            Assert.True(InGameManager.instance == null);

            MessageScript.instance.OnClickOnOk();
            Tap(tables.GetChild(0));
            RunUntil(() => SearchingScreenManager.instance != null && SearchingScreenManager.instance.messageField.text == "Waiting For Opponent");
            var match = LudoManager.instance.GetMatchDetails();
            // The match details take the table's room 1, entry 10.00, prize 18.00 and online mode.
            Assert.Equal(("1", "10.00", "18.00", GameMode.ONLINE), (match.roomId, match.entryAmount, match.winnigAmount, match.gameMode));
            Assert.Equal("CLASSIC > Entry Amount :10.00", SearchingScreenManager.instance.Entry_and_win_amount_txt.text);

            // No one else comes: the server's wait runs out and the search goes back to the menu.
            RunUntil(() => SearchingScreenManager.instance == null || SearchingScreenManager.instance.messageField.text == "Opponent waiting time out.", 30);
            RunUntil(() => InGameManager.instance == null && MenuScreen(MainMenuScreens.LudoMenu) != null);
            // After the timed-out search the balance is still 20, so no entry fee stays taken.
            Assert.Equal(20, Balance(asha));

            // A timer game's list keeps one row a table when the player count changes and back.
            MenuButton("timer_game2");
            RunUntil(() => Rows("TimerRooms") != null && Rows("TimerRooms").childCount == 1);
            var selection = MenuScreen(MainMenuScreens.ColorSelection).GetComponent<PlayerSelectionScript>();
            // Switching player buttons 2 and then 0 must leave the timer list at one row per
            // table.
            selection.OnSelectPlayer(2);
            selection.OnSelectPlayer(0);
            Player.Frame();
            Assert.Equal(1, Rows("TimerRooms").childCount);

            // Four players' tables first, then two: each two-player row shows its prize for two players.
            Later(() => selection.OnClickOnButton("back"));
            MenuButton("online4");
            RunUntil(() => Rows("OnlineRooms") != null && Rows("OnlineRooms").childCount == 1);
            // Player button 0 switches to two players, and the list grows to two rows with prizes
            // 18 and 90, where 90 comes from a pot of 2 × 50.
            MenuScreen(MainMenuScreens.ColorSelection).GetComponent<PlayerSelectionScript>().OnSelectPlayer(0);
            RunUntil(() => Rows("OnlineRooms").childCount == 2);
            Assert.Equal(new[] { "18", "90" }, Rows("OnlineRooms").Cast<Transform>().Select(r => r.Find("winamt").GetComponent<Text>().text));
        }

        [Fact]
        public void Online_match_finds_an_opponent_plays_to_a_winner_and_shows_the_results()
        {
            string bilal = LobbyUser.SignUp("Bilal", mainWallet: 100).ToString();
            var ludo = Menu("Asha", 100, out string asha);
            Tap(OnlineTables().GetChild(1));
            RunUntil(() => SearchingScreenManager.instance != null && SearchingScreenManager.instance.messageField.text == "Waiting For Opponent");
            // The other client joins room 2 at 50.00, the table this device picked, which lets the
            // server pair the two.
            var other = new OtherPlayer(bilal, "joinRoom", Room("2", "50.00"));
            try
            {
                RunUntil(Running);
                // Once running, the search screen is gone, the opponent sits at global value 26,
                // and this device moves first.
                Assert.True(SearchingScreenManager.instance == null);
                var me = InGameManager.instance.GetMyPlayerObject();
                var opponent = InGameManager.instance.GetPlayerObject(bilal);
                Assert.Equal("Bilal", opponent.GetPlayerData().userName);
                Assert.Equal(26, opponent.GetGlobalValue());
                Assert.Same(me, InGameManager.instance.GetCurrentPlayer());
                // The board refreshes the session from the server's login: the entry fee is gone from the main wallet.
                RunUntil(() => ludo.GetPlayerPersonalDetails().mainWallet == Wallets(asha)["mainWallet"].ToString() && Balance(asha) == 50);

                // Each poll plays this device's turn when it can, while the other client plays its
                // own, until the winner screen shows or 120 s pass.
                RunUntil(() =>
                {
                    PlayTurn(me);
                    return InGameUiManager.instance.IsScreenActive(InGameScreens.WinnerScreen);
                }, 120);
                // The other client wins: each of its rolls brings a token home fastest and earns
                // it another turn.
                Assert.Equal(new[] { bilal }, ludo.GetMatchDetails().winnersList);
                Assert.True(other.turns >= 11);
                Assert.All(opponent.GetAllTokens(), t => Assert.Equal(TokenScript.END_POS, t.GetCurrentPos()));
                var rows = UnityEngine.Object.FindObjectOfType<WinnerScreenManager>().Container;
                RunUntil(() => rows.childCount == 2);
                Assert.Equal("Bilal", rows.GetChild(0).Find("Name").GetComponent<Text>().text);
                Assert.Equal("90.00", rows.GetChild(0).Find("Coins").GetComponent<Text>().text);
                Assert.Equal("Asha", rows.GetChild(1).Find("Name").GetComponent<Text>().text);
                Assert.Equal("Loser", rows.GetChild(1).Find("Coins").GetComponent<Text>().text);
                // Pot 2 × 50, prize 90. The winner ends with 100 − 50 + 90 = 140 and the loser
                // with 100 − 50 = 50.
                Assert.Equal(140, Balance(bilal));
                Assert.Equal(50, Balance(asha));

                // Home on the winner screen leaves the board for Ludo's menu.
                Later(() => UnityEngine.Object.FindObjectOfType<WinnerScreenManager>().OnClickOnButton("home"));
                RunUntil(() => InGameManager.instance == null && MenuScreen(MainMenuScreens.LudoMenu) != null);
            }
            finally { other.Close(); }
        }

        /// <summary>Asha (this device) and Bilal (another client) at a running two-player table of 10.</summary>
        static OtherPlayer OnlineMatch(out string asha, out string bilal)
        {
            bilal = LobbyUser.SignUp("Bilal", mainWallet: 100).ToString();
            Menu("Asha", 100, out asha);
            Tap(OnlineTables().GetChild(0));
            RunUntil(() => SearchingScreenManager.instance != null && SearchingScreenManager.instance.messageField.text == "Waiting For Opponent");
            // The other client joins room 1 at 10.00, the first table this device picked.
            var other = new OtherPlayer(bilal, "joinRoom", Room("1", "10.00"));
            RunUntil(Running);
            return other;
        }

        [Fact]
        public void An_unfinished_match_resumes_when_the_app_opens_again()
        {
            var other = OnlineMatch(out string asha, out string bilal);
            try
            {
                string table = LudoManager.instance.GetMatchDetails().tableId;
                // A running online match has a table id.
                Assert.NotEqual("", table);
                // The app is closed mid-match and opened again: the stored session and match stay.
                var prefs = (Dictionary<string, object>)typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // A copy of PlayerPrefs' private static values dictionary, taken by reflection.
                // Player.Reset then clears everything, the copy is written back, and the restart
                // keeps the stored session and match.
                var kept = new Dictionary<string, object>(prefs);
                Player.Reset();
                foreach (var pair in kept) prefs[pair.Key] = pair.Value;
                SceneManager.LoadScene(0);
                Player.Frame();
                LudoMenuTests.EnterLudo();
                // Entering Ludo with the saved match raises the resume popup. Yes rejoins the same
                // table and opponent, and the found-table flag is cleared afterwards.
                RunUntil(() => MessageScript.instance != null && MessageScript.instance.descText.text.StartsWith("Previous match is not ended yet"));
                MessageScript.instance.OnClickOnYes();
                RunUntil(Running);
                Assert.Equal(table, LudoManager.instance.GetMatchDetails().tableId);
                Assert.False(LudoManager.isPreviousMatchTableFound);
                Assert.Equal("Bilal", InGameManager.instance.GetPlayerObject(bilal).GetPlayerData().userName);
                Assert.Same(InGameManager.instance.GetMyPlayerObject(), InGameManager.instance.GetCurrentPlayer());
            }
            finally { other.Close(); }
        }

        /// <summary>The friend sits at the private room it made; the player opens the friends' tables with the menu's Request.</summary>
        static void SitAndRequest(OtherPlayer other)
        {
            // The creator's private room is reported first. joinPrivateRoom then seats the creator
            // at it.
            RunUntil(() => other.tableId != null);
            other.Emit("joinPrivateRoom", new Dictionary<string, object> { ["tableId"] = other.tableId });
            MenuButton("Request");
        }

        /// <summary>The room details' play: the match starts at the friend's table, the friend seated.</summary>
        static void PlayAtTheFriendsTable(OtherPlayer other, string friend)
        {
            // Play on the room details starts the match at the friend's table with the friend
            // seated.
            Later(() => PlayWithFriendsModeManager.instance.OnClickOnButton("play_details"));
            RunUntil(Running);
            Assert.Equal(other.tableId, LudoManager.instance.GetMatchDetails().tableId);
            Assert.Equal("Bilal", InGameManager.instance.GetPlayerObject(friend).GetPlayerData().userName);
        }

        [Fact]
        public void A_private_room_made_by_a_friend_is_joined_by_its_code()
        {
            string bilal = LobbyUser.SignUp("Bilal", mainWallet: 100).ToString();
            Menu("Asha", 100, out string asha);
            var other = new OtherPlayer(bilal, "createPrivateRoom", Room("5", "10"));
            try
            {
                SitAndRequest(other);
                RunUntil(() => PlayWithFriendsModeManager.instance != null);
                Later(() => PlayWithFriendsModeManager.instance.OnClickOnButton("join_room"));
                RunUntil(() => PlayWithFriendsModeManager.instance.screens[1].activeSelf);
                var friends = PlayWithFriendsModeManager.instance;
                // The room code typed here is the private table's id.
                friends.screens[1].transform.Find("RoomCode").GetComponent<InputField>().text = other.tableId;
                Later(() => friends.OnClickOnButton("submit_room_code"));
                RunUntil(() => friends.screens[2].activeSelf);
                // The room details show the table's entry of 10.
                Assert.Equal("10", friends.screens[2].transform.Find("Entry/Text").GetComponent<Text>().text);

                PlayAtTheFriendsTable(other, bilal);
            }
            finally { other.Close(); }
        }

        [Fact]
        public void A_pending_private_table_is_joined_by_a_request_that_its_creator_accepts()
        {
            string bilal = LobbyUser.SignUp("Bilal", mainWallet: 100).ToString();
            Menu("Asha", 100, out string asha);
            var other = new OtherPlayer(bilal, "createPrivateRoom", Room("5", "10"));
            try
            {
                SitAndRequest(other);
                // The pending-matches list fills, and its first row names the table's creator.
                RunUntil(() => UnityEngine.Object.FindObjectOfType<pendingprivatematchplayer>()?.leadreBoardContainer.childCount > 0);
                var row = UnityEngine.Object.FindObjectOfType<pendingprivatematchplayer>().leadreBoardContainer.GetChild(0);
                Assert.Equal("Bilal", row.Find("no").GetComponent<Text>().text);
                Tap(row.Find("Button"));
                // The row's button sends a join request that reaches the creator with this
                // player's name and the table id.
                RunUntil(() => other.received.Any(m => (string)m["event"] == "receiveJoinRequest"));
                var request = other.received.First(m => (string)m["event"] == "receiveJoinRequest");
                Assert.Equal(("Asha", other.tableId), ((string)request["senderUserName"], request["tableIdTOJoin"].ToString()));
                // The creator approves, sending back the requester's socket id, and this device
                // then shows the room details.
                other.Emit("approveJoinRequest", new Dictionary<string, object> { ["tableIdTOJoin"] = other.tableId, ["senderSocketId"] = request["senderSocketId"] });
                RunUntil(() => PlayWithFriendsModeManager.instance != null && PlayWithFriendsModeManager.instance.screens[2].activeSelf);
                PlayAtTheFriendsTable(other, bilal);
            }
            finally { other.Close(); }
        }

        /// <summary>Ludo's menu button for a game on this device, then the selection screen's play.</summary>
        static void PlayOnThisDevice(string menuButton, MainMenuScreens selection)
        {
            MenuButton(menuButton);
            // Waits for the selection screen of that mode before checking its lists.
            RunUntil(() => MenuScreen(selection) != null);
            // No online table is listed: a row's tap would check the balance against its entry and copy its prize.
            Assert.False(Player.RunUntil(() => MenuScreen(selection).transform.Find("OnlineRooms/Viewport/Content").childCount > 0, 1f));
            // Play on the selection screen starts a board with a current player.
            Later(() => MenuScreen(selection).GetComponent<PlayerSelectionScript>().OnClickOnButton("play"));
            RunUntil(() => InGameManager.instance != null && InGameManager.instance.GetCurrentPlayer() != null);
        }

        /// <summary>Plays every turn the given seats take on this device until the winner screen shows.</summary>
        static void PlayToTheEnd(Func<PlayerScript> seatToPlay)
        {
            RunUntil(() =>
            {
                // The seat is asked for on each poll, so with two seats on one device it follows
                // whichever is on turn. Null skips that poll.
                var seat = seatToPlay();
                if (seat != null) PlayTurn(seat);
                return InGameUiManager.instance.IsScreenActive(InGameScreens.WinnerScreen);
            }, 120);
        }

        [Fact]
        public void Offline_against_the_computer_plays_to_a_winner()
        {
            var ludo = Menu("Asha", 0, out string asha);
            PlayOnThisDevice("offline", MainMenuScreens.OfflineColorSelection);
            // No socket is made for a game against the computer.
            Assert.True(SocketController.instance == null);
            var me = InGameManager.instance.GetMyPlayerObject();
            // The computer's seat is looked up as -99, and it shows as CPU_1.
            var cpu = InGameManager.instance.GetPlayerObject("-99");
            Assert.Equal(("You", "CPU_1"), (me.GetPlayerData().userName, cpu.GetPlayerData().userName));
            Assert.Same(me, InGameManager.instance.GetCurrentPlayer());

            PlayToTheEnd(() => me);
            var winner = InGameManager.instance.GetPlayerObject(ludo.GetMatchDetails().winnersList[0]);
            Assert.All(winner.GetAllTokens(), t => Assert.Equal(TokenScript.END_POS, t.GetCurrentPos()));
            // The computer has moved at least one token off its base.
            Assert.Contains(cpu.GetAllTokens(), t => t.GetCurrentPos() > 0);
        }

        [Fact]
        public void Two_players_on_one_device_take_turns_to_a_winner_with_no_stake()
        {
            var ludo = Menu("Asha", 0, out string asha);
            PlayOnThisDevice("localplayer", MainMenuScreens.LocalPlayerSelection);
            Assert.True(SocketController.instance == null);
            var first = InGameManager.instance.GetCurrentPlayer();
            var second = InGameManager.instance.GetPlayerObject("-99");
            Assert.Equal(("Player 1", "Player 2"), (first.GetPlayerData().userName, second.GetPlayerData().userName));
            // Both seats belong to this device.
            Assert.True(first.IsMe() && second.IsMe());

            PlayToTheEnd(() => InGameManager.instance.GetCurrentPlayer());
            var winner = InGameManager.instance.GetPlayerObject(ludo.GetMatchDetails().winnersList[0]);
            Assert.All(winner.GetAllTokens(), t => Assert.Equal(TokenScript.END_POS, t.GetCurrentPos()));
            var loser = winner == first ? second : first;
            Assert.Contains(loser.GetAllTokens(), t => t.GetCurrentPos() > 0);
            var rows = UnityEngine.Object.FindObjectOfType<WinnerScreenManager>().Container;
            RunUntil(() => rows.childCount == 2);
            // No stake is played, so the winner's coins read 0.
            Assert.Equal("0", rows.GetChild(0).Find("Coins").GetComponent<Text>().text);
        }

        [Fact]
        public void Chat_messages_and_gifts_go_between_the_players_of_a_match()
        {
            var other = OnlineMatch(out string asha, out string bilal);
            try
            {
                var me = InGameManager.instance.GetMyPlayerObject();
                var opponent = InGameManager.instance.GetPlayerObject(bilal);
                // This device's board row holds a Chat button, disabled until game chat is
                // switched on in the settings.
                var chat = InGameManager.instance.playerBoardUI[0].Find("Chat").GetComponent<Button>();
                Assert.False(chat.interactable);
                Later(() => InGameUiManager.instance.ShowScreen(InGameScreens.Settings));
                RunUntil(() => UnityEngine.Object.FindObjectOfType<SetingsInGame>() != null);
                Player.Frame();
                Tap(UnityEngine.Object.FindObjectOfType<SetingsInGame>().gameChatButton);
                // The settings' chat toggle enables the board's Chat button.
                Assert.True(chat.interactable);
                Later(() => Tap(chat));
                RunUntil(() => InGameUiManager.instance.IsScreenActive(InGameScreens.Chat));
                // Opening chat closes the settings screen.
                Assert.False(InGameUiManager.instance.IsScreenActive(InGameScreens.Settings));
                // Sending shows the text on this device's own popup, and the other client receives
                // sendMessage with from, to, title and desc.
                SocketController.instance.SendMessage(bilal, "m", "Good luck");
                Player.Run(0.5f);
                Assert.Equal("Good luck", me.GetMessagePopUp().transform.GetChild(0).GetComponent<Text>().text);
                Assert.True(me.GetMessagePopUp().activeSelf);
                RunUntil(() => other.received.Any(m => (string)m["event"] == "sendMessage"));
                var sent = other.received.First(m => (string)m["event"] == "sendMessage");
                Assert.Equal((asha, bilal, "m", "Good luck"), (sent["from"].ToString(), sent["to"].ToString(), sent["title"].ToString(), sent["desc"].ToString()));

                other.Emit("sendMessage", new Dictionary<string, object> { ["from"] = bilal, ["to"] = asha, ["title"] = "m", ["desc"] = "Thanks", ["tableId"] = LudoManager.instance.GetMatchDetails().tableId });
                // A message from the other client shows on the opponent's popup, which closes by
                // itself.
                RunUntil(() => opponent.GetMessagePopUp().activeSelf);
                Assert.Equal("Thanks", opponent.GetMessagePopUp().transform.GetChild(0).GetComponent<Text>().text);
                RunUntil(() => !opponent.GetMessagePopUp().activeSelf);
                // Two messages close together show one after the other, and the popup keeps its full size.
                var popup = opponent.GetMessagePopUp();
                var size = popup.transform.localScale;
                foreach (var desc in new[] { "Well played", "Again" })
                    other.Emit("sendMessage", new Dictionary<string, object> { ["from"] = bilal, ["to"] = asha, ["title"] = "m", ["desc"] = desc, ["tableId"] = LudoManager.instance.GetMatchDetails().tableId });
                RunUntil(() => popup.activeSelf && popup.transform.GetChild(0).GetComponent<Text>().text == "Again");
                RunUntil(() => !popup.activeSelf);
                // A second after the last popup closes, its scale equals the one read before the
                // two messages.
                Player.Run(1f);
                Assert.Equal(size, popup.transform.localScale);

                // A message titled c shows a LudoGift clone on UI layer 1, which then goes away.
                other.Emit("sendMessage", new Dictionary<string, object> { ["from"] = bilal, ["to"] = asha, ["title"] = "c", ["desc"] = "rose", ["tableId"] = LudoManager.instance.GetMatchDetails().tableId });
                var layer = InGameUiManager.instance.GetLayers()[1];
                RunUntil(() => layer.Cast<Transform>().Any(t => t.name == "LudoGift(Clone)"));
                RunUntil(() => !layer.Cast<Transform>().Any(t => t.name == "LudoGift(Clone)"));
            }
            finally { other.Close(); }
        }

        [Fact]
        public void In_game_settings_switch_music_and_chat_and_the_back_key_closes_screens_then_leaves_the_results()
        {
            var ludo = Menu("Asha", 0, out string asha);
            PlayOnThisDevice("offline", MainMenuScreens.OfflineColorSelection);
            // OnClickOnBackKey is not public, so it is fetched by reflection and invoked as the
            // back key would be.
            var backKey = typeof(BackButtonHandller).GetMethod("OnClickOnBackKey", BindingFlags.NonPublic | BindingFlags.Instance);
            var back = UnityEngine.Object.FindObjectOfType<BackButtonHandller>();

            Later(() => InGameUiManager.instance.ShowScreen(InGameScreens.Settings));
            RunUntil(() => UnityEngine.Object.FindObjectOfType<SetingsInGame>() != null);
            var settings = UnityEngine.Object.FindObjectOfType<SetingsInGame>();
            Player.Frame();
            bool music = ludo.GetSettingsData().isMusicOn, chat = ludo.GetSettingsData().gameChat;
            Tap(settings.musicButton);
            Tap(settings.gameChatButton);
            // Each tap flips its setting, the music image takes the sprite for the new state, and
            // SettingsData in PlayerPrefs holds isMusicOn in lower case.
            Assert.Equal((!music, !chat), (ludo.GetSettingsData().isMusicOn, ludo.GetSettingsData().gameChat));
            Assert.Same(music ? settings.offSprite : settings.onSprite, settings.musicImage.sprite);
            Assert.Contains("\"isMusicOn\":" + (!music).ToString().ToLower(), PlayerPrefs.GetString("SettingsData"));

            Later(() => backKey.Invoke(back, null));
            Player.Frame();
            // The back key closes the settings screen.
            Assert.False(InGameUiManager.instance.IsScreenActive(InGameScreens.Settings));

            Later(() => InGameManager.instance.ShowWinnerScreen());
            RunUntil(() => InGameUiManager.instance.IsScreenActive(InGameScreens.WinnerScreen));
            // On the winner screen the back key leaves the board for Ludo's menu.
            Later(() => backKey.Invoke(back, null));
            RunUntil(() => InGameManager.instance == null && MenuScreen(MainMenuScreens.LudoMenu) != null);
        }

        /// <summary>An offline board against the computer (two players, or four with the selection's third
        /// player button), entered from Ludo's menu; this device's seat is 0.</summary>
        static PlayerScript OfflineBoard(int playersButton = 0, bool quick = false)
        {
            Menu("Asha", 0, out _);
            MenuButton("offline");
            RunUntil(() => MenuScreen(MainMenuScreens.OfflineColorSelection) != null);
            var selection = MenuScreen(MainMenuScreens.OfflineColorSelection).GetComponent<PlayerSelectionScript>();
            Player.Frame();
            // Player button 0 keeps two players and button 2 gives four. isQuickMode is set on the
            // match details before play, so the board starts in that mode.
            selection.OnSelectPlayer(playersButton);
            LudoManager.instance.GetMatchDetails().isQuickMode = quick;
            Later(() => selection.OnClickOnButton("play"));
            RunUntil(() => InGameManager.instance != null && InGameManager.instance.GetCurrentPlayer() != null);
            return InGameManager.instance.GetMyPlayerObject();
        }

        /// <summary>
        /// True when no token of any seated player is moving. Empty seats are null and are skipped.
        /// </summary>
        static bool Still() => InGameManager.instance.GetAllPlayers().Where(p => p != null).All(p => p.GetAllTokens().All(t => !t.IsTokenMoving()));

        /// <summary>Waits for the seat's turn with every token at rest, then puts the tokens at those positions.</summary>
        static void OnTurnWith(PlayerScript seat, params (TokenScript token, int pos)[] places)
        {
            // Waits up to 30 s for the seat's turn with the board at rest.
            RunUntil(() => InGameManager.instance.GetCurrentPlayer() == seat && Still(), 30);
            // Every token on the board goes back to 0 first, so only the listed positions stand.
            foreach (var p in InGameManager.instance.GetAllPlayers().Where(p => p != null).SelectMany(p => p.GetAllTokens())) p.ValidatePos(0);
            foreach (var (token, pos) in places) token.ValidatePos(pos);
        }

        /// <summary>The seat moves the token by the roll (as a roll and a tap would) and the move ends.</summary>
        static void Move(PlayerScript seat, int token, DiceNumber roll)
        {
            // Calls the seat's move handler with the roll directly, without the dice. It then
            // waits for the moved token and all others to stop, plus 0.2 s for the turn to settle.
            seat.OnTokenMoveEventFound(token, roll);
            RunUntil(() => !seat.GetAllTokens()[token].IsTokenMoving() && Still());
            Player.Run(0.2f);
        }

        [Fact]
        public void A_token_leaves_the_base_only_on_a_six_reaches_home_only_by_the_exact_roll_and_a_six_plays_again()
        {
            var me = OfflineBoard();
            var t = me.GetAllTokens();
            OnTurnWith(me, (t[1], 10), (t[2], 54), (t[3], 52));
            // Tokens at 0, 10, 54 and 52 with a five: 54 + 5 = 59 overshoots END_POS 57, 52 + 5
            // lands on it exactly, and the base token needs a six.
            Assert.Equal(new[] { false, true, false, true }, t.Select(x => x.CheckMovableToken(DiceNumber.FIVE)));
            Assert.Equal(new[] { false, true, true, true }, t.Select(x => x.CheckMovableToken(DiceNumber.THREE)));
            // A six frees the base token and moves the one at 10, but 54 and 52 would overshoot.
            Assert.Equal(new[] { true, true, false, false }, t.Select(x => x.CheckMovableToken(DiceNumber.SIX)));

            // A six from the base puts the token on 1 and keeps the turn.
            Move(me, 0, DiceNumber.SIX);
            Assert.Equal(1, t[0].GetCurrentPos());
            Assert.Same(me, InGameManager.instance.GetCurrentPlayer());
            // 54 + 3 reaches END_POS, and reaching home also keeps the turn.
            Move(me, 2, DiceNumber.THREE);
            Assert.Equal(TokenScript.END_POS, t[2].GetCurrentPos());
            Assert.Same(me, InGameManager.instance.GetCurrentPlayer());
            // 10 + 2 = 12 is a plain move, so the turn passes on.
            Move(me, 1, DiceNumber.TWO);
            Assert.Equal(12, t[1].GetCurrentPos());
            Assert.NotSame(me, InGameManager.instance.GetCurrentPlayer());
        }

        [Fact]
        public void A_landing_captures_one_three_or_four_tokens_two_make_a_block_and_star_cells_are_safe()
        {
            var me = OfflineBoard();
            var cpu = InGameManager.instance.GetPlayerObject("-99");
            // The two seats' global values differ by 26, half of the 52-cell ring.
            Assert.Equal((0, 26), (me.GetGlobalValue(), cpu.GetGlobalValue()));
            var t = me.GetAllTokens();
            var c = cpu.GetAllTokens();
            // My position 6 and the computer's 32 are one cell (6 = 32 + 26 - 52); 9 and 35 are a star cell.
            foreach (int opponents in new[] { 1, 3, 4 })
            {
                // Each pass stacks 1, 3 or 4 computer tokens at 32 and moves my token from 3 onto
                // 6. The fact expects 1, 1 and 4 of them back at base, and the capturing seat
                // keeps the turn.
                OnTurnWith(me, new[] { (t[0], 3) }.Concat(c.Take(opponents).Select(x => (x, 32))).ToArray());
                Move(me, 0, DiceNumber.THREE);
                Assert.Equal(opponents == 3 ? 1 : opponents, c.Take(opponents).Count(x => x.GetCurrentPos() == 0));
                Assert.Same(me, InGameManager.instance.GetCurrentPlayer());
            }
            // 6 + 3 = 9 is the star cell where the computer's 35 stands. Nothing is captured and
            // the turn passes.
            OnTurnWith(me, (t[0], 6), (c[0], 35));
            Move(me, 0, DiceNumber.THREE);
            Assert.Equal((9, 35), (t[0].GetCurrentPos(), c[0].GetCurrentPos()));
            Assert.Same(cpu, InGameManager.instance.GetCurrentPlayer());

            // Two computer tokens on 32 form a block. My token stops at 6 beside them, neither is
            // sent home, and the turn passes.
            OnTurnWith(me, (t[0], 3), (c[0], 32), (c[1], 32));
            Move(me, 0, DiceNumber.THREE);
            Assert.Equal((6, 32, 32), (t[0].GetCurrentPos(), c[0].GetCurrentPos(), c[1].GetCurrentPos()));
            Assert.Same(cpu, InGameManager.instance.GetCurrentPlayer());
        }

        [Fact]
        public void Turns_go_round_the_board_seat_0_3_2_1_with_the_computer_choosing_its_moves()
        {
            var me = OfflineBoard(2);
            var seats = InGameManager.instance.GetAllPlayers().ToList();
            Assert.Equal(4, seats.Count(p => p != null));
            // Seats 0 to 3 sit at global values 0, 39, 26 and 13.
            Assert.Equal(new[] { 0, 39, 26, 13 }, seats.Select(p => p.GetGlobalValue()));
            var order = new List<int> { 0 };
            // Only seat 0 is played here; the computer plays the rest. The first nine changes of
            // current seat are recorded, for up to 60 s.
            RunUntil(() =>
            {
                PlayTurn(me);
                int now = seats.IndexOf(InGameManager.instance.GetCurrentPlayer());
                if (now != order.Last()) order.Add(now);
                return order.Count >= 9;
            }, 60);
            // Each next seat is (previous + 3) % 4, which gives the order 0, 3, 2, 1, 0 and so on.
            for (int i = 1; i < order.Count; i++) Assert.Equal((order[i - 1] + 3) % 4, order[i]);
        }

        [Fact]
        public void Quick_mode_keeps_a_seat_on_the_ring_until_its_first_capture_opens_the_gate()
        {
            OfflineBoard(2, quick: true);
            foreach (var seat in InGameManager.instance.GetAllPlayers())
            {
                // In quick mode each seat starts on its 52-point ring with its gate shown. A first
                // capture, set through SetIsOneKill, hides the gate and gives the full 57-point
                // path.
                Assert.True(seat.IsStillOnQuickModePath());
                Assert.Equal(52, seat.GetWayPoint().Length);
                Assert.True(seat.transform.Find("Gate").gameObject.activeSelf);
                seat.SetIsOneKill(true);
                Assert.False(seat.transform.Find("Gate").gameObject.activeSelf);
                Assert.Equal(57, seat.GetWayPoint().Length);
                // The ring starts where the seat's own path does.
                Assert.Equal(seat.GetWayPoint()[0].layer, seat.GetQickModeWayPoints()[0].layer);
            }
        }
    }
}
