using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using BestHTTP.SocketIO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    using Ludo2;
    using Player = UnityEngine.StandIn.Player;
    using LudoManager = Ludo2.GlobalGameManager;

    /// <summary>Ludo's game side (Ludo2): the board, its seats, tokens and dice, the match socket and its screens.</summary>
    public class LudoGameTests : StandInTest
    {
        static readonly HttpClient http = new HttpClient();

        static JObject Post(string path, object body)
        {
            var content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            return JObject.Parse(http.PostAsync("http://127.0.0.1:3000" + path, content).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>A user signed up through the lobby's route, with money in the main wallet.</summary>
        static (string id, string name, string mobile) SignUp(string name, int money)
        {
            string mobile = "9" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            string id = Post("/signUp", new { userName = name, mobile })["result"]["userId"].ToString();
            Post("/standin/credit", new { userId = int.Parse(id), mainWallet = money });
            return (id, name, mobile);
        }

        static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(_ => new Sprite()).ToArray();

        static GameObject Asset(string name, Transform parent = null) => Scenery.Placeholder(name, true, parent);

        static Transform Points(string name, Transform parent, int count, Vector3 start, Vector3 step)
        {
            var t = Asset(name, parent).transform;
            for (int i = 0; i < count; i++)
            {
                var point = Asset((i + 1).ToString(), t);
                point.transform.position = start + step * i;
                Asset("dot", point.transform).AddComponent<SpriteRenderer>();
            }
            return t;
        }

        static GameObject Screen<T>(InGameScreens type) where T : Component
        {
            var go = Asset(type.ToString());
            var screen = go.AddComponent<ScreenScript>();
            screen.screenCategory = ScreenCategory.InGame;
            screen.inGameScreens = type;
            if (typeof(T) != typeof(ScreenScript)) go.AddComponent<T>();
            return go;
        }

        /// <summary>The in-game prefab: the board (four seats, their panels, the 52-cell track, four home
        /// lanes), its screens, the match socket and the computer player.</summary>
        static GameObject BoardPrefab()
        {
            var root = Asset("InGame");
            var board = Asset("Board", root.transform).AddComponent<InGameManager>();
            board.room_is_timer = Asset("Timer", Asset("TimerPanel", root.transform).transform).AddComponent<Text>();
            board.mainWayPoints = Points("Main", board.transform, 52, new Vector3(1, 1, 0), Vector3.right);
            board.childWayPoint = Enumerable.Range(0, 4).Select(i => Points("Lane" + i, board.transform, 6, new Vector3(1, 10 + i, 0), Vector3.right)).ToArray();
            board.playersScript = new PlayerScript[4];
            board.playerBoardUI = new Transform[4];
            board.playerBoardscore_text = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                board.playersScript[i] = Asset("Seat" + i, board.transform).AddComponent<PlayerScript>();
                board.playersScript[i].transform.position = new Vector3(-10 - i, -10, 0);
                board.playerBoardUI[i] = Asset("Panel" + i, root.transform).transform;
                board.playerBoardscore_text[i] = Asset("Score" + i, root.transform).AddComponent<Text>().transform;
            }
            board.UiPosRef = Points("UiPos", root.transform, 4, Vector3.zero, Vector3.up);
            board.Ui_score_PosRef = Points("ScorePos", root.transform, 4, Vector3.zero, Vector3.up);
            board.tokenSprites = Sprites(5);
            board.leftPlayerSprites = Sprites(5);
            board.player_score_sprite = Sprites(5);
            board.defaultboardSprites = Sprites(5);
            board.playerProfileSprites = Sprites(5);
            board.userNameSprites = Sprites(1);
            board.background.sprite = new Sprite();
            board.tokensHorizontalPosPrefab = board.tokensVerticalPosPrefab = Asset("TokensOnOneCell");
            for (int k = 0; k < 4; k++)
            {
                var group = Asset(k.ToString(), board.tokensHorizontalPosPrefab.transform);
                for (int j = 0; j <= k; j++) Asset(j.ToString(), group.transform).AddComponent<SpriteRenderer>();
            }

            var ui = Asset("Ui", root.transform).AddComponent<InGameUiManager>();
            ui.screenLayers = Enumerable.Range(1, 4).Select(i => Asset("Layer" + i, ui.transform).transform).ToArray();
            ui.giftObject = Asset("GiftImage");
            ui.giftObject.AddComponent<Image>();
            var searching = Screen<SearchingScreenManager>(InGameScreens.SearchingScreen);
            searching.GetComponent<SearchingScreenManager>().searchingPlayerTransform = Enumerable.Range(2, 3).Select(n => Asset(n + "Players", searching.transform).transform).ToArray();
            var winner = Screen<WinnerScreenManager>(InGameScreens.WinnerScreen);
            winner.GetComponent<WinnerScreenManager>().rankSprites = Sprites(4);
            ui.screens = new[]
            {
                searching, Screen<MessageScript>(InGameScreens.Message),
                Screen<ScreenScript>(InGameScreens.SocketMessage), Screen<ScreenScript>(InGameScreens.LoadingScreen), winner,
                Screen<SetingsInGame>(InGameScreens.Settings), Screen<ScreenScript>(InGameScreens.Chat), Screen<ScreenScript>(InGameScreens.Gift),
                Screen<PlayWithFriendsModeManager>(InGameScreens.PlayWithFriends), Screen<MessageScript>(InGameScreens.JoinRequest_msg),
                Screen<pendingprivatematchplayer>(InGameScreens.pending),
            };
            Asset("Socket", root.transform).AddComponent<SocketController>();
            Asset("AI", root.transform).AddComponent<AIManager>();
            return root;
        }

        /// <summary>The lobby is up with a signed-in user, and Ludo's manager (as the lobby's "ludo" bundle
        /// holds it) has opened its menu; the match is the one the menu set up.</summary>
        static LudoManager Enter((string id, string name, string mobile) user, GameMode mode, int players, string roomId = "", string entry = "0")
        {
            SceneManager.LoadScene(0);
            Player.Frame();
            global::GlobalGameManager.USER_ID = int.Parse(user.id);
            PlayerPrefs.SetString("PersonalDetails", JsonUtility.ToJson(new global::PlayerPersonalDetails { userName = user.name, mobileNo = user.mobile, mainWallet = "0", winWallet = "0" }));
            var go = Scenery.Placeholder("LudoGlobalGameManager");
            var sound = go.AddComponent<Ludo2.SoundManager>();
            sound.sounds = Enumerable.Range(0, 8).Select(i => Asset("Sound" + i)).ToArray();
            foreach (var s in sound.sounds) s.AddComponent<AudioSource>().clip = new AudioClip { length = 0.1f };
            var manager = go.AddComponent<LudoManager>();
            manager.gameScensPrefabs = new[] { Asset("LudoMenu"), null };
            manager.ingameScensPrefabs = new[] { BoardPrefab() };
            Player.Frame();
            var match = manager.GetMatchDetails();
            match.gameMode = mode;
            match.numberOfPlayers = players;
            match.roomId = roomId;
            match.entryAmount = entry;
            match.tableId = "";
            match.userChoosenColor = BoardColors.BLUE;
            return manager;
        }

        static void Tap(Component c) => c.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));

        /// <summary>The local player's part on its turn: roll when the dice is offered, then move the first token offered.</summary>
        static void PlayMyTurn(PlayerScript me)
        {
            if (InGameManager.instance.GetCurrentPlayer() != me) return;
            var dice = me.GetDice().GetComponent<Button>();
            if (dice.interactable) Tap(dice);
            var token = me.GetAllTokens().FirstOrDefault(t => t.IsActive());
            if (token != null && !me.GetAllTokens().Any(t => t.IsTokenMoving())) token.OnClickOnToken();
        }

        /// <summary>A second player on its own socket: it joins the same table and, on each of its turns,
        /// rolls what brings its first unfinished token home fastest (six, then the exact rest).</summary>
        sealed class OtherPlayer
        {
            readonly SocketManager manager;
            readonly string userId;
            public int turns;

            public OtherPlayer(string userId, Dictionary<string, object> joinRoom, string joinEvent = "joinRoom")
            {
                this.userId = userId;
                manager = new SocketManager(new Uri("http://game-server.example:3002/socket.io/"));
                manager.Socket.On(SocketIOEventTypes.Connect, (s, p, a) =>
                {
                    s.Emit("connnectsenduserid", new Dictionary<string, object> { ["userId"] = userId, ["socketId"] = s.Id });
                    if (joinRoom != null) s.Emit(joinEvent, joinRoom);
                });
                manager.Socket.On("playerObject", (s, p, a) => OnPlayers((List<object>)a[0]));
                manager.Open();
            }

            public Socket Socket => manager.Socket;

            void OnPlayers(List<object> players)
            {
                var me = players.Cast<Dictionary<string, object>>().FirstOrDefault(p => p["userId"].ToString() == userId);
                if (me == null || !(bool)me["isturn"]) return;
                turns++;
                var tokens = ((List<object>)me["fourToken"]).Cast<Dictionary<string, object>>().Select(t => Convert.ToInt32(t["position"])).ToList();
                int index = tokens.FindIndex(pos => pos < TokenScript.END_POS);
                int roll = tokens[index] == 0 ? 6 : Math.Min(6, TokenScript.END_POS - tokens[index]);
                var game = new Dictionary<string, object> { ["tableId"] = me["tableId"].ToString(), ["userId"] = userId, ["playerType"] = "Real" };
                manager.Socket.Emit("diceRoll", new Dictionary<string, object>(game) { ["isTest"] = "Yes", ["diceNumber"] = roll });
                manager.Socket.Emit("moveToken", new Dictionary<string, object>(game) { ["status"] = "active", ["tokenIndex"] = index });
            }

            public void Close() => manager.Close();
        }

        static Dictionary<string, object> JoinRoom(string userId, string roomId, int players, string entry) => new Dictionary<string, object>
        {
            ["userId"] = userId, ["roomId"] = roomId, ["players"] = players.ToString(), ["gameMode"] = "Classic", ["value"] = entry,
            ["color"] = "Red", ["type"] = "Real", ["isFree"] = "No", ["playerType"] = "Real",
        };

        [Fact]
        public void Online_match_finds_an_opponent_plays_to_a_winner_and_shows_the_results()
        {
            var asha = SignUp("Asha", 100);
            var bilal = SignUp("Bilal", 100);
            var manager = Enter(asha, GameMode.ONLINE, 2, "2", "50.00");
            manager.LoadScene(GameScenes.InGame);
            RunUntil(() => SearchingScreenManager.instance != null && SearchingScreenManager.instance.messageField.text == "Waiting For Opponent", 10);
            var other = new OtherPlayer(bilal.id, JoinRoom(bilal.id, "2", 2, "50.00"));
            try
            {
                RunUntil(() => SocketController.instance.GetSocketState() == SocketState.Game_Running && InGameManager.instance.GetCurrentPlayer() != null, 10);
                Assert.True(SearchingScreenManager.instance == null);
                var me = InGameManager.instance.GetMyPlayerObject();
                var opponent = InGameManager.instance.GetPlayerObject(bilal.id);
                Assert.Equal("Bilal", opponent.GetPlayerData().userName);
                Assert.Equal(26, opponent.GetGlobalValue());
                Assert.Same(me, InGameManager.instance.GetCurrentPlayer());

                Assert.True(Player.RunUntil(() =>
                {
                    PlayMyTurn(me);
                    return InGameUiManager.instance.IsScreenActive(InGameScreens.WinnerScreen);
                }, 120), "no winner");
                Assert.Equal(new[] { bilal.id }, manager.GetMatchDetails().winnersList);
                Assert.True(other.turns >= 11);
                Assert.All(opponent.GetAllTokens(), t => Assert.Equal(TokenScript.END_POS, t.GetCurrentPos()));
                var rows = UnityEngine.Object.FindObjectOfType<WinnerScreenManager>().Container;
                RunUntil(() => rows.childCount == 2);
                Assert.Equal("Bilal", rows.GetChild(0).Find("Name").GetComponent<Text>().text);
                Assert.Equal("Asha", rows.GetChild(1).Find("Name").GetComponent<Text>().text);
                Assert.Equal("Loser", rows.GetChild(1).Find("Coins").GetComponent<Text>().text);
                var wallets = Post("/login", new { email = bilal.mobile, LoginType = "phone" })["result"];
                Assert.Equal(140, (double)wallets["mainWallet"] + (double)wallets["winWallet"]);
                Assert.Equal(50, (double)Post("/login", new { email = asha.mobile, LoginType = "phone" })["result"]["mainWallet"]);

                Player.Run(1f);
                UnityEngine.Object.FindObjectOfType<WinnerScreenManager>().OnClickOnButton("home");
                RunUntil(() => InGameManager.instance == null, 10);
                Assert.NotNull(GameObject.Find("LudoMenu(Clone)"));
            }
            finally { other.Close(); }
        }
    }
}
