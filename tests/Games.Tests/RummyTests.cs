/*
 * Plays rummy through the lobby and the table the way a user would, and checks the card rules
 * directly. The helpers chain together. SignedIn creates a user with a given wallet and waits for
 * the lobby to show that balance. Table downloads the rummy bundle once and starts a room.
 * AtTheTable waits for a new InGameManager and for the lobby to unload. The turn helpers read the
 * table's singletons, so they only make sense once AtTheTable has returned. Offline games seed the
 * random generator first; online and private games go through the server, with Friend acting as a
 * second client. The last tests build hands from short card codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>Rummy: the table (the GamePlay prefab of the rummy bundle) offline and online, and its rules.</summary>
    public class RummyTests : StandInTest
    {
        /// <summary>The lobby (scene 0) open on the main menu with the session of a new user holding this balance.</summary>
        static int SignedIn(float balance)
        {
            int userId = LobbyUser.SignUp("Ravi", mainWallet: balance);
            SceneManager.LoadScene(0);
            // The lobby counts as ready only when the coin label parses to the new user's balance,
            // not merely when MainMenuController exists. For example, SignedIn(100) waits until
            // coinText reads a number equal to 100.
            RunUntil(() => MainMenuController.instance && float.TryParse(MainMenuController.instance.coinText.text, out var coins) && coins == balance);
            return userId;
        }

        /// <summary>The rummy bundle downloaded as the lobby's rummy icon does it (into gameScensPrefabs[1]), then
        /// the lobby's StartGame for the room: the table.</summary>
        static void Table(RoomData room)
        {
            RummyBundle();
            MainMenuController.instance.StartGame(room);
            AtTheTable();
        }

        static void RummyBundle()
        {
            // gameScensPrefabs[1] is the rummy slot. Once an earlier call has filled it, the
            // download is skipped, so several Table calls within one test reuse the same bundle.
            if (GlobalGameManager.instance.gameScensPrefabs[1] != null) return;
            // The prefab is GamePlay from the rummy path. The icon passed is the lobby's point
            // rummy icon, the same one that OpenRoomList taps.
            Loadassetsbundle.instance.StartCoroutine(Loadassetsbundle.instance.loadassets_and_wait(Constants.ASSETS_BASE_PATH + "rummy", "GamePlay",
                MainMenuRoomHandller.instance.Point_Rummy_gameicon, false, Teenpatti_Games.AK47, false));
            RunUntil(() => GlobalGameManager.instance.gameScensPrefabs[1] != null);
            // Exceptions logged while the bundle loads are cleared. That way the final
            // Assert.Empty(Player.Exceptions) judges only the game itself.
            Player.Exceptions.Clear();
        }

        /// <summary>Waits for a new table (the one left goes a second later) and for the lobby to go (a second later: a
        /// lobby login still under way loads the table again).</summary>
        static void AtTheTable()
        {
            var left = InGameManager.instance;
            // The previous instance is captured first. The old table stays for a second after
            // leaving, so a plain non-null check could pass on it.
            RunUntil(() => InGameManager.instance != null && !ReferenceEquals(InGameManager.instance, left));
            RunUntil(() => MainMenuController.instance == null);
        }

        /// <summary>
        /// Sends the click straight to the Button, so the object does not need to be visible or on
        /// top. Unity's Button still ignores the click when it is inactive or not interactable.
        /// </summary>
        static void TapObject(GameObject go) => go.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));

        /// <summary>
        /// Returns null until the room list has built an entry with this name, which is what the
        /// waits on Room(...) depend on.
        /// </summary>
        static GameObject Room(string name) => MainMenuRoomHandller.instance.container.Cast<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;

        /// <summary>The lobby's message pop-up that is not closing, or null.</summary>
        static MessageScript LobbyMessage()
        {
            // GetScreenLayer maps the message screen type to its layer index. Pop-ups that are
            // hiding are skipped, so a closing pop-up is not mistaken for a new one.
            var layer = MainMenuController.instance.screenLayer[(int)MainMenuController.instance.GetScreenLayer(ScreenType.MESSAGE)];
            return layer.Cast<Transform>().Select(t => t.GetComponent<ScreenScript>())
                .FirstOrDefault(s => !s.IsHiding() && s.GetScreenType() == (int)ScreenType.MESSAGE)?.GetComponent<MessageScript>();
        }

        /// <summary>The lobby's point rummy icon: the first tap downloads the rummy bundle, the next opens the room list.</summary>
        static void OpenRoomList()
        {
            var icon = MainMenuRoomHandller.instance.Point_Rummy_gameicon;
            // The lobby ignores taps while its button lock is on, so the helper waits for the lock
            // to clear first.
            RunUntil(() => !MainMenuController.instance.IsButtonLock());
            TapObject(icon);
            // The first tap's download lands in slot 0. Only after that does the second tap open
            // the list, and the appearance of POINTS_2x1 shows the list is built.
            RunUntil(() => global_all_scene_manager.instance.assetsbundlelistgameobject[0] != null);
            TapObject(icon);
            RunUntil(() => Room("POINTS_2x1") != null);
        }

        static PrivateTableMainMenu PrivateRoom() => UnityEngine.Object.FindObjectOfType<PrivateTableMainMenu>();

        [Fact]
        public void Room_list_offers_the_point_tables_and_lets_in_only_a_balance_that_covers_the_entry()
        {
            SignedIn(100);
            OpenRoomList();
            // Room names encode players and value, and the entry fee is the value times 80. For
            // example, POINTS_6x5 seats six players at value 5 for an entry of 400.
            Assert.Equal(new[] { "POINTS_2x1", "POINTS_2x5", "POINTS_6x1", "POINTS_6x5" }, MainMenuRoomHandller.instance.container.Cast<Transform>().Select(t => t.name));
            Assert.Equal("400", Room("POINTS_6x5").transform.Find("Entry").GetComponent<Text>().text);
            Assert.Equal("6 Players", Room("POINTS_6x5").transform.Find("Players").GetComponent<Text>().text);

            // POINTS_2x5 costs 5 × 80 = 400, more than the balance of 100. The lobby refuses with
            // a message, and closing it leaves no table behind.
            TapObject(Room("POINTS_2x5"));
            RunUntil(() => LobbyMessage() != null);
            Assert.StartsWith("You don't have enough coins", LobbyMessage().descText.text);
            LobbyMessage().OnClickOnNo();
            Assert.True(InGameManager.instance == null);

            // POINTS_2x1 costs 1 × 80 = 80, which the balance of 100 covers, so the tap goes
            // straight to the table.
            TapObject(Room("POINTS_2x1"));
            AtTheTable();
            var room = GlobalGameManager.instance.GetRoomDetails();
            Assert.Equal(("1", "1", "2", "80", GameType.POINT, true), (room.roomId, room.values, room.playersCount, room.requireAmountForEntry, room.gameType, room.isDropAvailable));
            // The label is the player count, "Pl.  ", then the table id. The private table test
            // sees the six-digit code in place of the id.
            RunUntil(() => InGameUiManager.instance.tableId.text.StartsWith("2Pl.  T"), 15f);
            Assert.Equal(2, InGameManager.instance.GetMatchDetals().players.Count);
        }

        /// <summary>
        /// Creates an offline two-player point room at value 1. The drop values are strings so that
        /// tests can pass empty or non-numeric ones.
        /// </summary>
        static RoomData Offline(string firstDrop = "20", string middleDrop = "40")
            => new RoomData { roomId = "1", gameMode = GameMode.OFFLINE, gameType = GameType.POINT, playersCount = "2", values = "1", firstDrop = firstDrop, middleDrop = middleDrop, isDropAvailable = true };

        /// <summary>
        /// A commission of 10 makes the win amount 1 × 2 × 0.9 = 1.80. An entry of 80 suits value
        /// 1.
        /// </summary>
        static RoomData Online(GameMode mode = GameMode.ONLINE)
            => new RoomData { roomId = "1", gameMode = mode, gameType = GameType.POINT, playersCount = "2", values = "1", commission = "10", firstDrop = "20", middleDrop = "40", maxPointLimit = "80", isDropAvailable = true, requireAmountForEntry = "80" };

        /// <summary>A button of the table (the GamePlay prefab's HUD, ButtonScript binds it on Start) or of one of its screens.</summary>
        static Button TableButton(string name, InGameScreens screen = InGameScreens.NULL)
            => (screen == InGameScreens.NULL ? InGameUiManager.instance.transform : Screen(screen)).Find(name).GetComponent<Button>();

        /// <summary>
        /// The wait comes before each tap, so several Tap calls in a row need no waits of their own
        /// between them.
        /// </summary>
        static void Tap(Button button)
        {
            Player.Run(0.6f); // the table buttons lock for 0.5 s after a discard or a group
            TapObject(button.gameObject);
        }

        /// <summary>
        /// The global:: prefix is needed because Player in this file is aliased to the player-loop
        /// class. This is the game's Player object for the user's seat.
        /// </summary>
        static global::Player Me => InGameManager.instance.GetMyPlayerObject();
        /// <summary>
        /// Is true only while the round runs and the user's next action is TakeCard, meaning a card
        /// must be drawn. Me?. keeps it false before the user's seat exists.
        /// </summary>
        static bool MyTurn() => InGameManager.instance.GetCurrentInGameState() == InGameState.RoundStarted && Me?.GetPlayerAction() == PlayerAction.TakeCard;
        static bool RoundOver() => InGameManager.instance.GetCurrentInGameState() == InGameState.RoundFinished;
        /// <summary>
        /// Reads a Text child of seat i. Seat 0 is the user's, as the checks that follow the user's
        /// own drops show.
        /// </summary>
        static string Seat(int i, string child) => InGameManager.instance.playersUiParent[i].Find(child).GetComponent<Text>().text;
        static Transform Screen(InGameScreens screen) => InGameUiManager.instance.GetScreen(screen)?.transform;

        /// <summary>The message pop-up on the table that is not closing, or null.</summary>
        static MessageScript Message()
        {
            // Table pop-ups live on LAYER_6. As in LobbyMessage, pop-ups that are hiding are
            // skipped.
            var layer = InGameUiManager.instance.screenLayers[(int)UIScreenLayers.LAYER_6];
            return layer.Cast<Transform>().Select(t => t.GetComponent<ScreenScript>())
                .FirstOrDefault(s => !s.IsHiding() && s.GetScreenType() == (int)InGameScreens.MessageScreen)?.GetComponent<MessageScript>();
        }

        /// <summary>The user's turn as a careful player: draw from the stack, then throw the card the project's AI
        /// would, or group the melds and finish when the hand is complete.</summary>
        static void PlayMyTurn(Button discard, Button group, Button finish)
        {
            // Always draws from the closed stack, never the discard pile, so the hand goes from 13
            // to 14 cards.
            DragHandller.instance.OnClickOnTableCard(CardType.Stack);
            Assert.Equal(14, Me.GetAllCards().Count);
            List<List<Card>> melds = null;
            int points = -1;
            Card toThrow = null;
            // The callback hands back the AI's grouping, the points of the unmelded cards and the
            // card it would throw. A result of 0 points means the hand can be declared.
            AIBrainScript.instance.FindBestCardSequence(Me.GetAllCards(), (g, p, c) => { melds = g; points = p; toThrow = c; }, true);
            if (points == 0)
            {
                foreach (var meld in melds)
                {
                    // Each meld is selected card by card and then grouped. Group clears the
                    // selection, as the button test checks, so the next meld starts from nothing.
                    foreach (var card in meld) DragHandller.instance.OnClickOnCard(card);
                    Tap(group);
                }
            }
            // The card left out of the melds is selected last. It is either discarded, or used
            // with Finish to declare the grouped hand.
            DragHandller.instance.OnClickOnCard(toThrow);
            Tap(points == 0 ? finish : discard);
        }

        [Fact]
        public void Offline_game_against_a_bot_ends_with_a_declared_winner_and_the_losers_points()
        {
            // Seeding the random generator makes the deal repeat from run to run.
            UnityEngine.Random.InitState(7);
            SignedIn(0);
            Table(Offline());
            var discard = TableButton("Discard");
            var group = TableButton("Group");
            var finish = TableButton("Finish");
            // Allows at most 80 turns. Each pass waits for either the end of the round or the
            // user's next turn, and the bot plays in between.
            for (int turn = 0; turn < 80 && !RoundOver(); turn++)
            {
                RunUntil(() => RoundOver() || MyTurn(), 30f);
                if (!RoundOver()) PlayMyTurn(discard, group, finish);
            }

            Assert.True(RoundOver());
            var players = InGameManager.instance.GetMatchDetals().players;
            Assert.Equal(new[] { "Ravi", "Bot 1" }, players.Select(p => p.GetPlayerData().userName));
            // The user won only if every final group in the user's hand is a meld, not NORMAL;
            // otherwise the bot won.
            var winner = Me.GetAllCardsGroup().TrueForAll(g => CardsManager.GetGroupType(g) != CardsGroupType.NORMAL) ? players[0] : players[1];
            var loser = players.Single(p => p != winner);
            Assert.Equal(winner.GetPlayerData().userName + " won this round", InGameUiManager.instance.tableMessage.text);
            // The bot's loss is its own best-sequence count. The user's loss is recomputed from
            // the hand's groups. Either way it must lie between 1 and 80, the cap.
            int lost = loser == players[1] ? loser.GetBestCardCalculatedPoint() : AIBrainScript.CalculateHandPoints(loser.GetAllCardsGroup());
            Assert.InRange(lost, 1, 80);
            Assert.Equal("LOST Point : " + lost, Seat(players.IndexOf(loser), "Message"));
            // The winner's hand is back to 13 cards once the finishing card has left it.
            Assert.Equal(13, winner.GetAllCards().Count);
            Assert.Empty(Player.Exceptions);
        }

        [Fact]
        public void Table_buttons_sort_group_discard_show_history_ask_before_a_drop_and_leave()
        {
            UnityEngine.Random.InitState(3);
            SignedIn(0);
            Table(Offline());
            var sort = TableButton("sortButton");
            var group = TableButton("Group");
            var discard = TableButton("Discard");
            var next = TableButton("Next");
            var drop = TableButton("dropButton");
            var leave = TableButton("Leave_Room");
            RunUntil(MyTurn, 30f);
            // The seat shows the name followed directly by the user id, so Ravi with id 42 reads
            // "Ravi42".
            Assert.Equal("Ravi" + GlobalGameManager.USER_ID, Seat(0, "Name"));

            DragHandller.instance.OnClickOnTableCard(CardType.Stack);
            Assert.Equal(14, Me.GetAllCards().Count);
            Tap(sort);
            // After sorting, each group equals its own sorted order.
            foreach (var g in Me.GetAllCardsGroup()) Assert.Equal(CardsManager.SortCard(g), g);

            // Picks the first card of the first group and the first card of the last group, so the
            // new group mixes two old ones.
            var picked = new[] { Me.GetAllCardsGroup()[0][0], Me.GetAllCardsGroup().Last()[0] };
            foreach (var card in picked) DragHandller.instance.OnClickOnCard(card);
            Assert.True(picked[0].IsSelected());
            Tap(group);
            // The grouped cards become the hand's first group, in sorted order, and their
            // selection is cleared.
            Assert.Equal(CardsManager.SortCard(picked.ToList()), Me.GetAllCardsGroup()[0]);
            Assert.False(picked[0].IsSelected());

            Player.Run(0.6f);
            DragHandller.instance.OnTouch(Vector3.zero); // the hand's middle card, not the stack above it
            // Single throws unless the touch selected exactly one card.
            var thrown = Me.GetAllCards().Single(c => c.IsSelected());
            Tap(discard);
            Assert.Equal(13, Me.GetAllCards().Count);
            Assert.DoesNotContain(thrown, Me.GetAllCards());
            // The top of the discard pile is now the thrown card.
            Assert.Equal(thrown.GetCardData().cardId, CardsManager.GetDiscardedCard().cardId);

            RunUntil(MyTurn, 30f);
            Tap(next);
            RunUntil(() => Screen(InGameScreens.OpenCardHistory) != null);
            // The extra frame lets the history panel build its rows.
            Player.Frame();
            var rows = OpenCardHistoryUIManager.instance.playerRecordsParentTransform.Cast<Transform>().ToList();
            // The names are sorted before comparing because this check does not depend on row
            // order. The online history test checks that the user's row comes first.
            Assert.Equal(new[] { "Bot 1", "Ravi" }, rows.Select(r => r.Find("Name").GetComponent<Text>().text).OrderBy(n => n));
            var mine = rows.Single(r => r.Find("Name").GetComponent<Text>().text == "Ravi").Find("ScrollRect/Cards").GetChild(0).GetComponent<Image>();
            Assert.Equal(thrown.GetCardData().cardsSprite, mine.sprite);
            // The user's thrown card is drawn with discardedCardColor.
            Assert.Equal(CardsManager.instance.discardedCardColor, mine.color);
            OpenCardHistoryUIManager.instance.ClosePanel();

            Tap(drop);
            Assert.Equal("Are you sure you wanted to drop this round?", Message().descText.text);
            Message().OnClickOnNo();
            Player.Frame();
            // Answering No to the drop question keeps the round going, with the user still to
            // draw.
            Assert.True(MyTurn());

            Tap(leave);
            Assert.NotNull(Screen(InGameScreens.LeavePopUp));
            Tap(TableButton("QuitGame", InGameScreens.LeavePopUp));
            RunUntil(() => Message() != null);
            Assert.Equal("Are you sure you wants to Quit this game?", Message().descText.text);
            // Yes to the second question returns to the main menu scene, and the table's
            // InGameManager goes away.
            Message().OnClickOnYes();
            RunUntil(() => GlobalGameManager.instance.GetSceneName() == GameScenes.MainMenu);
            RunUntil(() => InGameManager.instance == null);
        }

        [Fact]
        public void Online_game_deals_takes_turns_through_the_server_and_a_drop_ends_it_with_the_servers_results()
        {
            // A balance of 500 covers the entry of 1 × 80.
            int me = SignedIn(500);
            Table(Online());
            var discard = TableButton("Discard");
            var drop = TableButton("dropButton");
            RunUntil(MyTurn, 20f);
            var players = InGameManager.instance.GetMatchDetals().players;
            Assert.Equal(2, players.Count);
            Assert.Equal(me, players[0].GetPlayerData().userId);
            Assert.StartsWith("2Pl.  T", InGameUiManager.instance.tableId.text);
            Assert.Equal("1.80", InGameUiManager.instance.winAmountText.text); // 1 x 2 players less 10%
            Assert.Equal(13, Me.GetAllCards().Count);
            Assert.Equal(SocketState.Game_Running, SocketController.instance.GetSocketState());

            DragHandller.instance.OnClickOnTableCard(CardType.Stack);
            // Online, the drawn card comes from the server, so the test waits for the 14th card
            // instead of checking right away.
            RunUntil(() => Me.GetAllCards().Count == 14);
            var thrown = Me.GetAllCards()[0];
            DragHandller.instance.OnClickOnCard(thrown);
            Tap(discard);
            // The discard lowers the count at once, without waiting for the server.
            Assert.Equal(13, Me.GetAllCards().Count);
            // The turn passes to the second player and then back. By then the bot has drawn and
            // thrown, so the top of the pile is no longer the user's card.
            RunUntil(() => InGameManager.instance.GetCurrentTurnUserId() == players[1].GetPlayerData().userId);
            RunUntil(MyTurn, 20f);
            Assert.Equal(13, players[1].GetAllCards().Count);
            Assert.NotEqual(thrown.GetCardData().cardId, CardsManager.GetDiscardedCard().cardId);

            Tap(drop);
            Message().OnClickOnYes();
            RunUntil(RoundOver, 10f);
            Assert.Equal("Middle-Drop", InGameManager.instance.playersUiParent[0].Find("DropText").GetComponent<Text>().text);
            // Dropping on a turn after an earlier draw is a middle drop, and it costs the room's
            // middleDrop of 40.
            Assert.Equal("LOST Point : 40", Seat(0, "Message"));
            Assert.Equal(players[1].GetPlayerData().userName + " won this round", InGameUiManager.instance.tableMessage.text);
        }

        [Fact]
        public void Discarded_card_history_online_comes_from_the_server_per_player()
        {
            SignedIn(500);
            Table(Online());
            var discard = TableButton("Discard");
            var next = TableButton("Next");
            RunUntil(MyTurn, 20f);
            DragHandller.instance.OnClickOnTableCard(CardType.Stack);
            RunUntil(() => Me.GetAllCards().Count == 14);
            // The user's only throw can be matched later by its sprite in the first image of the
            // user's row.
            var thrown = Me.GetAllCards().Last();
            DragHandller.instance.OnClickOnCard(thrown);
            Tap(discard);
            RunUntil(MyTurn, 20f);
            // When the user's turn comes back, the top of the pile is the bot's discard.
            var botsThrow = CardsManager.GetDiscardedCard();

            Tap(next);
            // Waits until both players' rows have arrived from the server.
            RunUntil(() => OpenCardHistoryUIManager.instance != null && OpenCardHistoryUIManager.instance.playerRecordsParentTransform.childCount == 2);
            var rows = OpenCardHistoryUIManager.instance.playerRecordsParentTransform.Cast<Transform>().ToList();
            Assert.Equal("Ravi", rows[0].Find("Name").GetComponent<Text>().text);
            Assert.Equal(thrown.GetCardData().cardsSprite, rows[0].Find("ScrollRect/Cards").GetChild(0).GetComponent<Image>().sprite);
            var botsCards = rows[1].Find("ScrollRect/Cards");
            // The bot's latest throw is the last image in its row.
            Assert.Equal(botsThrow.cardsSprite, botsCards.GetChild(botsCards.childCount - 1).GetComponent<Image>().sprite);
            // Six seconds pass so that a late failure message would have time to show.
            Player.Run(6f);
            Assert.False(OpenCardHistoryUIManager.instance.messageField.gameObject.activeSelf); // no "Response not found"
            OpenCardHistoryUIManager.instance.ClosePanel();

            // The socket controller is saved before leaving so that its socket can be checked once
            // the table is gone.
            var socket = SocketController.instance;
            Tap(TableButton("Leave_Room"));
            Tap(TableButton("QuitGame", InGameScreens.LeavePopUp));
            RunUntil(() => Message() != null);
            Message().OnClickOnYes();
            RunUntil(() => GlobalGameManager.instance.GetSceneName() == GameScenes.MainMenu, 10f);
            Player.Run(2f); // no reconnect after leaving: no "ReConnecting" in the lobby, the table's socket stays closed
            Assert.Null(GameObject.Find("RummySocketMessage(Clone)"));
            Assert.False(socket.socketManager.Socket.IsOpen);
        }

        /// <summary>A friend on another device: a plain socket.io client of the rummy server.</summary>
        sealed class Friend
        {
            /// <summary>
            /// Opens its own connection to the rummy server's socket.io path, acting as a second
            /// player.
            /// </summary>
            public readonly BestHTTP.SocketIO.SocketManager socket = new BestHTTP.SocketIO.SocketManager(new Uri(GameConstants.Rummy_socket_url + "/socket.io/"));
            public Dictionary<string, object> details;
            public List<object> players;
            /// <summary>
            /// Registers a fresh number with the server, and userId is parsed from the reply. Field
            /// initialisers run before the constructor body, so this happens before the handlers
            /// are attached.
            /// </summary>
            public readonly int userId = int.Parse(LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Registration],
                new RegistrationData { userName = "Asha", mobile = "7" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9"), password = "pw" })["result"]["userId"].ToString());

            public Friend()
            {
                // The handlers store the first argument of the server's events. Tests poll these
                // fields, which stay null until the matching event comes.
                socket.Socket.On("getPrivateRoomDetails", (s, p, args) => details = (Dictionary<string, object>)args[0]);
                socket.Socket.On("playerObject", (s, p, args) => players = (List<object>)args[0]);
                // The constructor runs frames until the connection opens, so Send can be used
                // right after new Friend().
                Assert.True(Player.RunUntil(() => socket.Socket.IsOpen, 10f));
            }

            /// <summary>
            /// The data is serialised with LitJson and decoded back into the socket library's plain
            /// dictionaries and lists, so Emit gets a JSON object instead of the typed one.
            /// </summary>
            public void Send(string eventName, object data) => socket.Socket.Emit(eventName, BestHTTP.JSON.Json.Decode(JsonMapper.ToJson(data)));
        }

        static Text ScreenText(Transform screen, string path) => screen.Find(path).GetComponent<Text>();

        [Fact]
        public void Private_table_created_at_the_table_shows_its_code_and_starts_when_a_friend_joins_with_it()
        {
            int me = SignedIn(500);
            OpenRoomList();
            MainMenuRoomHandller.instance.OnChangeMode((int)GameMode.PLAY_WITH_FRIENDS); // the room list's friends tab
            // The friends tab lists four choices, and the name field starts out holding the user's
            // name.
            RunUntil(() => PrivateRoom() != null && PrivateRoom().container.childCount == 4);
            Assert.Equal("Ravi", PrivateRoom().nameField.text);
            // Choosing entry 2 moves the selection mark off entry 0. The table later shows
            // avatarSprites[2] as the user's photo.
            TapObject(PrivateRoom().container.Find("2").gameObject);
            Assert.True(PrivateRoom().container.Find("2/Select").gameObject.activeSelf);
            Assert.False(PrivateRoom().container.Find("0/Select").gameObject.activeSelf);
            // Passing true chooses creating a table; the joining test passes false.
            PrivateRoom().OnSelectMode(true);
            RunUntil(() => !MainMenuController.instance.IsButtonLock());
            PrivateRoom().OnClickOnPlay();
            // Play closes the private panel and returns to the room list. The room tapped next
            // decides the table's value and player count.
            RunUntil(() => PrivateRoom() == null && !MainMenuController.instance.IsButtonLock());
            TapObject(Room("POINTS_2x1"));
            AtTheTable();
            RunUntil(() => PlayWithFriendsModeManager.instance != null && !PlayWithFriendsModeManager.instance.loadingScreen.activeSelf);
            // At the table, screens[0] is the code shown to the creator, screens[1] is where a
            // joiner enters a code, and screens[2] shows the details of the joined table.
            var roomCode = PlayWithFriendsModeManager.instance.screens[0].transform;
            Assert.False(PlayWithFriendsModeManager.instance.screens[1].activeSelf);
            string code = ScreenText(roomCode, "RoomCode/Text").text;
            // The code is six digits, and the friend joins with it below.
            Assert.Matches("^[0-9]{6}$", code);
            Assert.Equal("POINT", ScreenText(roomCode, "Heading").text);
            Assert.Equal("Players : 2", ScreenText(roomCode, "Players").text);
            // "play" closes the friends manager, leaving the table waiting for the friend.
            PlayWithFriendsModeManager.instance.HandleEvents("play");
            RunUntil(() => PlayWithFriendsModeManager.instance == null);

            var friend = new Friend();
            friend.Send("getPrivateRoomDetails", new JoinPrivateTableData { tableId = code, userId = "" + friend.userId });
            RunUntil(() => friend.details != null);
            // The socket library decodes JSON numbers as double, hence 1.0. The value 1 is the
            // value of the room the user chose.
            Assert.Equal(1.0, friend.details["success"]);
            Assert.Equal("1", friend.details["value"]);
            friend.Send("joinPrivateRoom", new JoinPrivateTableData { tableId = code, userId = "" + friend.userId, privateName = "Asha", privateAvatarIndex = "1" });

            RunUntil(() => InGameManager.instance.GetMatchDetals().players.Count == 2 && Me != null);
            // The creator is listed first and the friend second. The friend's seat name is the
            // name followed by the user id.
            Assert.Equal(new[] { me, friend.userId }, InGameManager.instance.GetMatchDetals().players.Select(p => p.GetPlayerData().userId));
            Assert.Equal("Asha" + friend.userId, Seat(1, "Name"));
            // The table label shows the code in place of a generated table id.
            Assert.Equal("2Pl.  " + code, InGameUiManager.instance.tableId.text);
            Assert.Equal(GlobalGameManager.instance.avatarSprites[2].texture, InGameManager.instance.playersUiParent[0].Find("Profile_Frame/Mask/Photo").GetComponent<RawImage>().texture);
            RunUntil(() => Me.GetAllCards().Count == 13 && friend.players != null);
            Assert.Equal(2, friend.players.Count);
            Player.Run(2.5f); // the deal
            // After the deal, the user's cards respond to selection.
            DragHandller.instance.OnClickOnCard(Me.GetAllCards()[0]);
            Assert.True(Me.GetAllCards()[0].IsSelected());
            friend.socket.Close();
        }

        [Fact]
        public void Joining_a_private_table_by_code_shows_its_details_and_asks_for_the_tables_value()
        {
            // A balance of 3 is below the 400 entry of a value 5 table (5 × 80), so the first play
            // is refused.
            SignedIn(3);
            var friend = new Friend();
            friend.Send("createPrivateRoom", new JoiningRequestData { userId = "" + friend.userId, roomId = "1", players = "2", value = "5" });
            RunUntil(() => friend.details != null);
            // The reply's data[0].tableId is the code the friend's new table received.
            string code = (string)((Dictionary<string, object>)((List<object>)friend.details["data"])[0])["tableId"];
            // The friend joins its own table, so one seat is already taken when the user arrives.
            friend.Send("joinPrivateRoom", new JoinPrivateTableData { tableId = code, userId = "" + friend.userId, privateName = "Asha", privateAvatarIndex = "1" });

            RummyBundle();
            RunUntil(() => !MainMenuController.instance.IsButtonLock());
            MainMenuController.instance.HandleUiEvents(MainMenuButtonEvent.PRIVATE_TABLE);
            RunUntil(() => PrivateRoom() != null && !MainMenuController.instance.IsButtonLock());
            // Passing false chooses joining by code, which shows screens[1] at the table.
            PrivateRoom().OnSelectMode(false);
            PrivateRoom().OnClickOnPlay();
            AtTheTable();
            RunUntil(() => PlayWithFriendsModeManager.instance != null);
            Player.Frame();
            Assert.True(PlayWithFriendsModeManager.instance.screens[1].activeSelf);
            Assert.False(PlayWithFriendsModeManager.instance.screens[2].activeSelf);
            PlayWithFriendsModeManager.instance.roomCodeInputField.text = code;
            // "submit" sends the code. The details screen then shows the friend's table, and the
            // room details become value 5 with an entry of 400.
            PlayWithFriendsModeManager.instance.HandleEvents("submit");
            RunUntil(() => PlayWithFriendsModeManager.instance.screens[2].activeSelf);
            var details = PlayWithFriendsModeManager.instance.screens[2].transform;
            Assert.Equal("POINT", ScreenText(details, "Heading").text);
            Assert.Equal("Players : 2", ScreenText(details, "Players").text);
            Assert.Equal("5", GlobalGameManager.instance.GetRoomDetails().values);
            Assert.Equal("400", GlobalGameManager.instance.GetRoomDetails().requireAmountForEntry);

            Player.Run(0.6f);
            PlayWithFriendsModeManager.instance.HandleEvents("play");
            RunUntil(() => Message() != null);
            Assert.Equal("You don't have sufficent coins to play this game", Message().descText.text);
            Player.Run(1f);
            // After the refusal, the friend receives no playerObject within a second.
            Assert.Null(friend.players);

            // The balance is raised by writing the session's gamePoints[0] directly, and play is
            // pressed again.
            GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0] = "500";
            PlayWithFriendsModeManager.instance.HandleEvents("play");
            RunUntil(() => friend.players != null && Me != null && Me.GetAllCards().Count == 13);
            // The user is listed first, even though the friend was seated before.
            Assert.Equal(new[] { GlobalGameManager.USER_ID, friend.userId }, InGameManager.instance.GetMatchDetals().players.Select(p => p.GetPlayerData().userId));
            friend.socket.Close();
        }

        [Fact]
        public void Result_screen_lays_out_the_winners_groups_in_two_rows_with_the_points_of_the_unmelded()
        {
            UnityEngine.Random.InitState(11);
            SignedIn(0);
            Table(Offline());
            var drop = TableButton("dropButton");
            RunUntil(MyTurn, 30f);
            // Dropping on the first turn ends the offline round with the bot as winner, which
            // opens the result screen.
            Tap(drop);
            Message().OnClickOnYes();
            RunUntil(() => Screen(InGameScreens.ResultScreen) != null);
            Player.Frame();

            var winner = InGameManager.instance.GetMatchDetals().players[1];
            // The screen's 13 card images follow the winner's best grouping, group by group.
            var groups = winner.GetBestCardSequence();
            var screen = Screen(InGameScreens.ResultScreen);
            var images = Enumerable.Range(0, 13).Select(i => screen.Find("Cards/" + i).GetComponent<Image>()).ToList();
            var cards = groups.SelectMany(g => g).ToList();
            for (int i = 0; i < 13; i++)
            {
                var data = cards[i].GetCardData();
                // A printed joker shows jokerCardSprite. A card made wild by the cut joker keeps
                // its own sprite and turns on Joker_Icon.
                Assert.Equal(data.cardNumber == CardNumber.JOKER ? CardsManager.instance.jokerCardSprite : data.cardsSprite, images[i].sprite);
                Assert.Equal(CardsManager.IsJokerCard(data) && data.cardNumber != CardNumber.JOKER, screen.Find("Cards/" + i + "/Joker_Icon").gameObject.activeSelf);
            }
            Vector3 first = screen.Find("FirstCardPos").position, last = screen.Find("LastCardPos").position;
            // FirstCardPos lies left of and above LastCardPos, so the first row is the upper one.
            Assert.True(first.x < last.x && first.y > last.y);
            Assert.Equal(first, images[0].transform.position);
            // Each card lies right of the one before it, unless it sits at the lower row's height.
            // So the only step back to the left is onto the lower row.
            Assert.True(images.Take(12).Zip(images.Skip(1)).All(p => p.Second.transform.position.x > p.First.transform.position.x || p.Second.transform.position.y == last.y));
            for (int i = 0; i < 6; i++)
            {
                var text = screen.Find("Points/" + i).GetComponent<Text>();
                if (i >= groups.Count) { Assert.False(text.gameObject.activeSelf); continue; }
                // There is one label per group, up to six, and unused labels are hidden. A meld
                // shows 0. A NORMAL group shows its points counted with the true flag. Only
                // non-zero points are red.
                int points = CardsManager.GetGroupType(groups[i]) == CardsGroupType.NORMAL ? CardsManager.CalculateCardPoints(groups[i], true) : 0;
                Assert.Equal("" + points, text.text);
                Assert.Equal(points != 0, text.color == Color.red);
            }
        }

        [Fact]
        public void Drop_points_are_the_rooms_first_drop_before_the_first_draw_else_the_rules_defaults()
        {
            UnityEngine.Random.InitState(5);
            SignedIn(0);
            // firstDrop is 25. middleDrop is empty, which plays no part in a drop before the first
            // draw.
            Table(Offline(firstDrop: "25", middleDrop: ""));
            var drop = TableButton("dropButton");
            RunUntil(MyTurn, 30f);
            Assert.Equal(1, Me.GetMyTurnCount());
            Tap(drop);
            Message().OnClickOnYes();
            Player.Frame();
            // On the first turn, before drawing, the drop is a first drop and costs the room's 25.
            Assert.Equal("First-Drop", InGameManager.instance.playersUiParent[0].Find("DropText").GetComponent<Text>().text);
            Assert.Equal("LOST Point : 25", Seat(0, "Message"));
            Assert.True(RoundOver());
            // Offline, the result comes as a pop-up naming the bot. OK returns to the lobby, so
            // Table can start again.
            Assert.Equal("Bot 1 won this round", Message().descText.text);
            Message().OnClickOnOk();
            RunUntil(() => MainMenuController.instance != null);

            // Neither "" nor "x" reads as a number, and the middle drop below still costs 40.
            Table(Offline(firstDrop: "", middleDrop: "x"));
            drop = TableButton("dropButton");
            var discard = TableButton("Discard");
            RunUntil(MyTurn, 30f);
            DragHandller.instance.OnClickOnTableCard(CardType.Stack);
            Tap(drop); // only before the draw
            // After drawing, the drop button brings up no question.
            Assert.Null(Message());
            DragHandller.instance.OnClickOnCard(Me.GetAllCards()[0]);
            Tap(discard);
            RunUntil(MyTurn, 30f);
            // On the next turn, before drawing, drop works again. With middleDrop unreadable it
            // costs 40.
            Tap(drop);
            Message().OnClickOnYes();
            Player.Frame();
            Assert.Equal("LOST Point : 40", Seat(0, "Message"));
        }

        [Fact]
        public void A_joker_on_the_discard_pile_is_taken_by_neither_user_nor_bot_and_a_wrong_show_costs_80()
        {
            UnityEngine.Random.InitState(9);
            SignedIn(0);
            Table(Offline());
            var discard = TableButton("Discard");
            var finish = TableButton("Finish");
            // Builds a printed joker from server-style data with id 999, so it can be picked out
            // in the history.
            var joker = CardsManager.GetCardData(new ServerCardObject { cardId = 999, cardTitle = "Joker", cardType = "JOKER" });
            RunUntil(MyTurn, 30f);
            CardsManager.SetDiscardedCard(joker, false);
            DragHandller.instance.OnClickOnTableCard(CardType.DiscardedCard);
            // The user's tap on the joker on the pile is refused with a message, and the hand
            // stays at 13 cards.
            RunUntil(() => Message() != null);
            Assert.Equal("You cannot take a joker from the discard pile.", Message().descText.text);
            Assert.Equal(13, Me.GetAllCards().Count);
            Message().OnClickOnOk();

            DragHandller.instance.OnClickOnTableCard(CardType.Stack);
            DragHandller.instance.OnClickOnCard(Me.GetAllCards()[0]);
            Tap(discard);
            // After the user's discard, the joker is put back on top for the bot's turn.
            CardsManager.SetDiscardedCard(joker, false);
            var bot = InGameManager.instance.GetMatchDetals().players[1].GetPlayerData().userId;
            RunUntil(MyTurn, 30f);
            var botsHistory = DiscardedCardHistoryManager.instance.GetDiscardedCardHistoryData().playerDiscardedCardHistory.Single(h => h.userId == bot).cards;
            // The bot's history holds no entry with id 999 that is not a discard.
            Assert.DoesNotContain(botsHistory, c => !c.isDiscarded && c.cardId == 999);

            DragHandller.instance.OnClickOnTableCard(CardType.Stack);
            // The hand still has unmelded points, so Finish is a wrong show. It costs the user 80
            // and gives the round to the bot.
            Assert.NotEqual(0, AIBrainScript.CalculateHandPoints(Me.GetAllCardsGroup()));
            DragHandller.instance.OnClickOnCard(Me.GetAllCards()[0]);
            Tap(finish);
            Assert.True(RoundOver());
            Assert.Equal("LOST Point : 80", Seat(0, "Message"));
            Assert.Equal("Bot 1 won this round", InGameUiManager.instance.tableMessage.text);
        }

        /// <summary>Cards for the rules, as ArrangeCard makes them: "10H", "AS", "JK" (the printed joker).</summary>
        static List<Card> Hand(string cards)
        {
            // Created only when missing, so a test already in a loaded scene keeps that scene's
            // instance.
            if (GlobalGameManager.instance == null) new GameObject("GlobalGameManager").AddComponent<GlobalGameManager>();
            // The last character is the suit and the rest is the rank, so "10H" gives rank "10"
            // and suit "H". Ids are positions, so two equal codes are still different cards.
            return cards.Split(' ').Select((c, i) =>
            {
                var data = new CardData
                {
                    cardId = i,
                    cardNumber = c == "JK" ? CardNumber.JOKER : CardsManager.GetCardNumber(c.Substring(0, c.Length - 1)),
                    cardIcon = c == "JK" ? CardIcon.JOKER : CardsManager.GetCardIcon(c.Substring(c.Length - 1)),
                };
                var card = new Card();
                card.Init_tmp(data);
                return card;
            }).ToList();
        }

        /// <summary>
        /// Returns the data of a single code. It is used both to set the cut joker and to ask about
        /// one card.
        /// </summary>
        static CardData Joker(string card) => Hand(card)[0].GetCardData();

        [Fact]
        public void Sequences_and_sets_pure_impure_and_with_jokers()
        {
            // With 5D cut, every five is wild; 5H counts as a joker below.
            CardsManager.SetJokerCard(Joker("5D"));
            Assert.True(AIBrainScript.IsPureSequence(Hand("4S 5S 6S")));        // a wild rank in its own place keeps it pure
            Assert.True(AIBrainScript.IsPureSequence(Hand("QH KH AH")));        // ace high
            Assert.True(AIBrainScript.IsPureSequence(Hand("AH 2H 3H 4H")));     // ace low
            Assert.False(AIBrainScript.IsPureSequence(Hand("KH AH 2H")));       // no wrap round
            Assert.False(AIBrainScript.IsPureSequence(Hand("4S 5S")));
            Assert.False(AIBrainScript.IsPureSequence(Hand("4S 5H 6S")));
            Assert.False(AIBrainScript.IsPureSequence(Hand("4S JK 6S")));
            Assert.False(AIBrainScript.IsPureSequence(Hand("4S 4S 5S")));       // the two decks' twins

            Assert.True(AIBrainScript.IsImPureSequence(Hand("4S JK 6S")));
            Assert.True(AIBrainScript.IsImPureSequence(Hand("6S 5C 8S")));      // a wild five of another suit stands for the seven
            Assert.True(AIBrainScript.IsImPureSequence(Hand("9C JK JK")));
            Assert.False(AIBrainScript.IsImPureSequence(Hand("4S 5S 6S")));     // pure is not counted twice
            Assert.False(AIBrainScript.IsImPureSequence(Hand("4S JK 8S")));
            Assert.False(AIBrainScript.IsImPureSequence(Hand("4S JK 6H")));

            Assert.True(AIBrainScript.IsSet(Hand("9S 9H 9C")));
            Assert.True(AIBrainScript.IsSet(Hand("9S 9H 9C 9D")));
            // Jokers may stand in for missing suits: the printed joker and the wild 5H fill out
            // the nines of spades and clubs.
            Assert.True(AIBrainScript.IsSet(Hand("9S JK 9C 5H")));
            Assert.False(AIBrainScript.IsSet(Hand("9S 9S 9C")));                // one suit twice
            Assert.False(AIBrainScript.IsSet(Hand("9S 9H 8C")));
            // Five cards is one too many for a set, even when the fifth is a joker.
            Assert.False(AIBrainScript.IsSet(Hand("9S 9H 9C 9D JK")));
            Assert.False(AIBrainScript.IsSet(Hand("9S 9H")));

            Assert.True(CardsManager.IsJokerCard(Joker("5H")));
            Assert.True(CardsManager.IsJokerCard(Joker("JK")));
            Assert.False(CardsManager.IsJokerCard(Joker("AS")));
            CardsManager.SetJokerCard(Joker("JK"));                             // a printed joker cut: the aces are wild
            Assert.True(CardsManager.IsJokerCard(Joker("AS")));
            // With aces wild, AS stands for 8C between 7C and 9C, and for the third king in KC KD
            // AS.
            Assert.Equal(CardsGroupType.IMPURE_SEQUENCE, CardsManager.GetGroupType(Hand("7C AS 9C")));
            Assert.Equal(CardsGroupType.SET, CardsManager.GetGroupType(Hand("KC KD AS")));
            Assert.Equal(CardsGroupType.NORMAL, CardsManager.GetGroupType(Hand("7C 2S 9C")));
        }

        [Fact]
        public void Card_and_hand_points_count_only_what_the_melds_allow_up_to_80()
        {
            // With 2D cut, twos are wild and score 0. Aces and face cards score 10, and the others
            // score their rank.
            CardsManager.SetJokerCard(Joker("2D"));
            Assert.Equal(10, CardsManager.GetCardPoint(Joker("AS")));
            Assert.Equal(10, CardsManager.GetCardPoint(Joker("QS")));
            Assert.Equal(7, CardsManager.GetCardPoint(Joker("7S")));
            Assert.Equal(0, CardsManager.GetCardPoint(Joker("2C")));
            Assert.Equal(0, CardsManager.GetCardPoint(Joker("JK")));
            // Nine cards worth 10 each make 90. The true flag caps that at 80.
            Assert.Equal(80, CardsManager.CalculateCardPoints(Hand("KS KH KD QS QH QD JS JH JD"), true));
            Assert.Equal(90, CardsManager.CalculateCardPoints(Hand("KS KH KD QS QH QD JS JH JD"), false));

            var pure = Hand("4S 5S 6S");
            var impure = Hand("7H JK 9H");
            var set = Hand("9C 9D 9S");
            var rest = Hand("KC 3D 4C 7D");
            Assert.Equal(0, AIBrainScript.CalculateHandPoints(new List<List<Card>> { pure, impure, set, Hand("KC KD KH") }));
            // A pure and an impure sequence free the set, so only KC 3D 4C 7D count: 10 + 3 + 4 +
            // 7 = 24.
            Assert.Equal(24, AIBrainScript.CalculateHandPoints(new List<List<Card>> { pure, impure, set, rest }));       // only the unmelded
            // A pure sequence alone does not free the set, so its 9 × 3 = 27 is added: 27 + 24 =
            // 51.
            Assert.Equal(51, AIBrainScript.CalculateHandPoints(new List<List<Card>> { pure, set, rest }));               // one sequence: sets count
            // Without a pure sequence, every card counts. 7H JK 9H gives 16, the nines 27 and KC
            // QD JC 10D 40, for 83, which is capped at 80.
            Assert.Equal(80, AIBrainScript.CalculateHandPoints(new List<List<Card>> { impure, set, Hand("KC QD JC 10D") })); // no pure sequence: all, capped
        }

        [Fact]
        public void The_bots_brain_finds_a_declarable_hand_and_the_card_to_throw()
        {
            CardsManager.SetJokerCard(Joker("5D"));
            var brain = new GameObject("AIBrainScript").AddComponent<AIBrainScript>();
            List<List<Card>> groups = null;
            int points = -1;
            Card toThrow = null;
            var hand = Hand("4S 5S 6S 7S 7H 5C 9H 9C 9D 9S KC KD KH QD"); // the pure sequence needs the wild 5S as itself
            // With the true flag, a declarable hand gives 0 points, 13 cards in melds and one card
            // to throw.
            brain.FindBestCardSequence(hand, (g, p, c) => { groups = g; points = p; toThrow = c; }, true);
            Assert.Equal(0, points);
            // One such grouping is 4S–7S, 7H 5C 9H with the wild 5C as 8H, 9C 9D 9S, and KC KD KH,
            // which leaves QD out.
            Assert.Equal("QD", toThrow.GetCardData().cardNumber == CardNumber.QUEEN && toThrow.GetCardData().cardIcon == CardIcon.DIAMOND ? "QD" : "?");
            Assert.Equal(13, groups.Sum(g => g.Count));
            Assert.All(groups, g => Assert.NotEqual(CardsGroupType.NORMAL, CardsManager.GetGroupType(g)));

            // Scattered cards with the false flag reach the 80 cap, and no card to throw is
            // chosen.
            brain.FindBestCardSequence(Hand("2S 8H KC 3D 4C 6D JS 9H 10C QD 7S AH 3C"), (g, p, c) => { groups = g; points = p; toThrow = c; }, false);
            Assert.Equal(80, points);
            Assert.Null(toThrow);
        }
    }
}
