/*
 * Plays the fruit game end to end through xUnit facts built on StandInTest. Helpers load scenes,
 * call the methods the UI buttons would call, and run frames until a condition holds, while
 * LobbyUser.Post sets up and reads server state. The offline facts open the fruit menu scene and
 * play arcade, classic and split-screen rounds by slicing named children of the spawners. The
 * online facts sign a user up, reach a room or a tournament, and pair them with a second user who
 * talks to the game server through a raw SocketManager. Wallets are read after each match to check
 * fees and payouts, and the last facts walk the register, OTP login, profile, payment and store
 * screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.SocketIO;
using fruit_dagger;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;
    using SocketController = fruit_dagger.SocketController;
    using SocketState = fruit_dagger.SocketState;

    /// <summary>The fruit game (fruit_dagger): its menu scene, the offline modes, the online race against the stand-in server.</summary>
    public class FruitTests : StandInTest
    {
        /// <summary>The start (scene 0), then the fruit menu scene, as the fruit screens are entered.</summary>
        static void OpenFruitMenu()
        {
            // Scene 0 is loaded and given one frame before scene 1 replaces it. The assertion
            // fails fast if MenuManager's singleton has not appeared after the 0.2 s run.
            SceneManager.LoadScene(0);
            Player.Frame();
            SceneManager.LoadScene(1);
            Player.Run(0.2f);
            Assert.NotNull(MenuManager.instance);
        }

        /// <summary>The menu's mode button, then the game scene's Play button.</summary>
        static GameManager Play(System.Action modeButton)
        {
            // modeButton is one of MenuManager's mode methods. After 0.2 s the Play button's
            // StartGame is called directly, and the returned GameManager singleton is where the
            // facts read scores and flags.
            modeButton();
            Player.Run(0.2f);
            UiManager.instance.StartGame();
            return GameManager.instance;
        }

        /// <summary>The blade cuts the first piece of that kind once one is in the air.</summary>
        static void Slice(FroutSpawner spawner, string piece)
        {
            // Thrown pieces are children of the spawner's transform, named by kind, such as
            // "Fruit" or "Bomb". The wait is bounded at 20 s, and the failure message names the
            // missing kind.
            Assert.True(Player.RunUntil(() => spawner.transform.Cast<Transform>().Any(t => t.name == piece), 20f), "no " + piece + " thrown");
            // Slice takes a child index, so names are listed in sibling order and IndexOf picks
            // the first child with that name. One frame runs after the cut before callers read any
            // score.
            var pieces = spawner.transform.Cast<Transform>().Select(t => t.name).ToList();
            spawner.Slice(pieces.IndexOf(piece));
            Player.Frame();
        }

        /// <summary>
        /// Both read a UI Text string. The second first finds a child by a slash-separated path
        /// such as "play_now_btn/Text", so a wrong path ends in a null reference rather than an
        /// empty string.
        /// </summary>
        static string Text(GameObject go) => go.GetComponent<Text>().text;
        static string Text(Transform t, string path) => t.Find(path).GetComponent<Text>().text;

        /// <summary>A user signed up on the stand-in server with that much in the main wallet,
        /// who is not the lobby's session: the opponent. Answers the user id.</summary>
        static string Opponent(string name, int money)
        {
            // Builds a ten-digit mobile starting with 8 from the clock: the ticks modulo 1e9 are
            // padded to nine digits, so a remainder of 12345 gives "8000012345".
            string mobile = "8" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            // The sign-up goes straight to the registration endpoint, and the new id is read from
            // result.userId in its reply.
            string userId = LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Registration], new RegistrationData { userName = name, mobile = mobile, email = "" })["result"]["userId"].ToString();
            // The credit hook puts the given amount into this user's main wallet, so the opponent
            // can afford an entry.
            LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/credit", new Dictionary<string, object> { ["userId"] = userId, ["mainWallet"] = money });
            return userId;
        }

        /// <summary>
        /// The same credit hook, posted with only a user id, serves as a read: its result holds
        /// mainWallet and winWallet, which the facts cast to int and compare.
        /// </summary>
        static JsonData Wallet(string userId) => LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/credit", new Dictionary<string, object> { ["userId"] = userId })["result"];

        /// <summary>The start with a lobby session (the main menu shows the wallet), then the lobby's fruit icon:
        /// the first tap downloads the fruit bundle, the second opens the fruit room list (screens[18]).
        /// Answers the user id and the room rows once the rooms are shown.</summary>
        static (string, List<Transform>) LobbyFruitRooms(string name, int money)
        {
            // The lobby sign-up sets the main wallet. The wait passes once the main menu reports
            // gamePoints[0] equal to that amount as text, for example "30".
            string userId = LobbyUser.SignUp(name, mainWallet: money).ToString();
            SceneManager.LoadScene(0);
            RunUntil(() => MainMenuController.instance && global::GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0] == money.ToString());
            var icon = MainMenuRoomHandller.instance.FruitCutter_gameicon;
            TapIcon(icon);
            // Between the two taps the wait keys on the Fruit_Cutter slot of the bundle list, so
            // the second tap only happens once that entry is non-null.
            RunUntil(() => global_all_scene_manager.instance.assetsbundlelistgameobject[(int)gameassetsdownloadlist.Fruit_Cutter] != null);
            TapIcon(icon);
            var rooms = MainMenuController.instance.screens[18].GetComponent<fruit_room_managment>();
            Assert.True(rooms.isActiveAndEnabled);
            // Context's first child is not a room row, so rows count as shown once a second child
            // exists. The returned list holds only the children after it, in sibling order.
            RunUntil(() => rooms.Context.childCount > 1);
            return (userId, rooms.Context.Cast<Transform>().Skip(1).ToList());
        }

        /// <summary>
        /// TapIcon goes through the Button's pointer-click handler with a fresh event on the
        /// current EventSystem, so Button's own active and interactable checks apply. Tap, by
        /// contrast, invokes onClick directly.
        /// </summary>
        static void TapIcon(GameObject icon) => icon.GetComponent<Button>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));

        static void Tap(Transform button) => button.GetComponent<Button>().onClick.Invoke();

        [Fact]
        public void Arcade_counts_sliced_fruit_and_ends_with_a_high_score_when_its_60_seconds_run_out()
        {
            OpenFruitMenu();
            var game = Play(MenuManager.instance.PlayeArcade);
            Assert.Equal(GameManager.GameMode.Arcade, game.gameMode);
            // One fruit from each of two spawners makes Smashed 2. By then the first spawner's
            // rate has dropped below 1 and time runs at 1.5x, which the end of the round resets to
            // 1.
            Slice(game.Spawners[0], "Fruit");
            Slice(game.Spawners[1], "Fruit");
            Assert.Equal(2, game.Smashed);
            Assert.True(game.Spawners[0].SpawnRate < 1f);
            Assert.Equal(1.5f, Time.timeScale);

            // The wait is bounded at 30 s. At the end ArcadeTime is 0, and the score of 2 is both
            // shown in the game-over text and stored under PlayerHiScore.
            RunUntil(() => game.GameOver, 30f);
            Assert.Equal(0, game.ArcadeTime);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("HIGH SCORE!!\n2", UiManager.instance.GameOverStatusText.text);
            Assert.Equal(2, PlayerPrefs.GetInt("PlayerHiScore"));
            Assert.True(UiManager.instance.GameOverPanel.activeSelf);
        }

        [Fact]
        public void Classic_ends_on_the_third_dropped_fruit_and_after_a_restart_on_a_bomb()
        {
            OpenFruitMenu();
            var game = Play(MenuManager.instance.PlayeClassic);
            Assert.Equal(GameManager.GameMode.Classic, game.gameMode);
            // Nothing is sliced, so thrown fruit fall. The round ends at the third drop, with
            // every life image turned black.
            RunUntil(() => game.GameOver, 30f);
            Assert.Equal(3, game.Droped);
            Assert.All(UiManager.instance.LivesImages, life => Assert.Equal(Color.black, life.color));
            Player.Run(1f);
            Assert.Equal(1f, Time.timeScale);

            // The stored high score is set to 50 before the second StartGame, so the end text
            // compares the new score against 50.
            UiManager.instance.Restart();
            PlayerPrefs.SetInt("PlayerHiScore", 50);
            Player.Run(0.2f);
            UiManager.instance.StartGame();
            // GameManager.instance is read again after StartGame rather than reusing the first
            // round's reference.
            game = GameManager.instance;
            RunUntil(() =>
            {
                // On each pass every spawner cuts a bomb if it has one and the score is already
                // above zero, otherwise a fruit. The round therefore ends on a bomb with a nonzero
                // score and fewer than three drops.
                foreach (var spawner in game.Spawners)
                {
                    var pieces = spawner.transform.Cast<Transform>().Select(t => t.name).ToList();
                    if (pieces.Contains("Bomb") && game.Smashed > 0) spawner.Slice(pieces.IndexOf("Bomb"));
                    else if (pieces.Contains("Fruit")) spawner.Slice(pieces.IndexOf("Fruit"));
                }
                return game.GameOver;
            }, 20f);
            Assert.True(game.Droped < 3);
            // The classic end text shows both scores. 50 stays stored because this round's score
            // is below it.
            Assert.Equal("Your Score : " + game.Smashed + "\nHigh Score : 50", UiManager.instance.GameOverStatusText.text);
            Assert.Equal(50, PlayerPrefs.GetInt("PlayerHiScore"));
        }

        [Fact]
        public void A_bomb_costs_ten_points_floored_at_zero_on_either_side_of_the_split_screen()
        {
            OpenFruitMenu();
            var game = Play(MenuManager.instance.Pla2PlayerSplitScreen);
            // The scores are set directly. The first player's 25 minus 10 gives 15, while the
            // second player's 7 minus 10 would be -3 and is floored at 0, which player two's fruit
            // counter also shows.
            game.Smashed = 25;
            game.SmashedPlayer2 = 7;
            Slice(game.Spawners[0], "Bomb");
            Slice(game.Spawners[1], "Bomb");
            Assert.Equal(15, game.Smashed);
            Assert.Equal(0, game.SmashedPlayer2);
            Assert.Equal("0", Text(UiManager.instance.Player2NumberOfFruits));
            // In split screen a bomb only costs points; the round keeps running.
            Assert.False(game.GameOver);
        }

        [Fact]
        public void Two_players_share_the_screen_for_90_seconds_and_the_higher_score_wins()
        {
            OpenFruitMenu();
            var game = Play(MenuManager.instance.Pla2PlayerSplitScreen);
            Assert.Equal(GameManager.GameMode.MultiplayerSplitScreen, game.gameMode);
            // Spawner 0 scores for player one and spawner 1 for player two, so two cuts against
            // one give 2 and 1.
            Slice(game.Spawners[0], "Fruit");
            Slice(game.Spawners[0], "Fruit");
            Slice(game.Spawners[1], "Fruit");
            Assert.Equal(2, game.Smashed);
            Assert.Equal(1, game.SmashedPlayer2);

            // Player two's side drops fruit while unattended. At the end the higher score is named
            // the winner, and player two's clock reads "0".
            RunUntil(() => game.GameOver, 30f);
            Assert.True(game.DropedPlayer2 > 0);
            Assert.Equal("Player 1 Wins. \n Player 1 Score : 2\nPlayer 2 Score : 1", UiManager.instance.GameOverStatusText.text);
            Assert.Equal("0", UiManager.instance.Player2TimeText.text);
        }

        [Fact]
        public void Room_list_offers_play_within_the_balance_and_play_joins_the_table_in_the_fruit_bundle()
        {
            // With a balance of 30, only the entry-10 row is affordable; the 50 and 100 rows offer
            // Add Money. Each boot value is 1.8 times its entry: 10 gives 18, 50 gives 90 and 100
            // gives 180.
            var (_, rows) = LobbyFruitRooms("Ravi", 30);
            Assert.Equal(new[] { "10", "50", "100" }, rows.Select(r => Text(r, "MIn_entry_v")));
            Assert.Equal(new[] { "18", "90", "180" }, rows.Select(r => Text(r, "Boot_v")));
            Assert.Equal("Add Money", Text(rows[1], "play_now_btn/Text"));
            Assert.Equal("Add Money", Text(rows[2], "play_now_btn/Text"));
            Assert.NotEqual("Add Money", Text(rows[0], "play_now_btn/Text"));

            // Playing the first row stores PlayMode 4 and match details for room "1", with entry
            // "10.00" and win "18.00" as two-decimal strings.
            Tap(rows[0].Find("play_now_btn"));
            Assert.Equal(4, PlayerPrefs.GetInt("PlayMode"));
            var match = fruit_dagger.GlobalGameManager.instance.GetMatchdetails();
            Assert.Equal(("1", "10.00", "18.00"), (match.roomId, match.entryAmount, match.winnigAmount));
            // The lobby's user name carries over into the fruit game's own GlobalGameManager, a
            // different class from the global:: one.
            Assert.Equal("Ravi", fruit_dagger.GlobalGameManager.instance.GetPlayerPersonalDetails().userName);
            // Once the socket reports WaitingForOpponent, a further second still leaves the game
            // unstarted in ClassicMultiplayer mode. The waiting panel's text, such as "57s", has
            // its trailing s trimmed and must lie between 1 and 59.
            RunUntil(() => SocketController.instance != null && SocketController.instance.GetSocketState() == SocketState.WaitingForOpponent);
            Player.Run(1f);
            Assert.False(GameManager.instance.GameStarted);
            Assert.Equal(GameManager.GameMode.ClassicMultiplayer, GameManager.instance.gameMode);
            var waiting = UiManager.instance.StartGamePanel.GetComponent<waitingfor_opponent_timer>();
            Assert.InRange(int.Parse(waiting.timer.text.TrimEnd('s')), 1, 59);

            // Nobody comes within the waiting panel's 60 s: back to the lobby.
            RunUntil(() => !GameManager.instance && MainMenuController.instance, 20f);
            // Back in the lobby, build index 0 is active and the fruit GameManager has been
            // destroyed.
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void Online_race_pairs_two_players_relays_scores_and_pays_the_winner()
        {
            // The player has 30 and the rival 10, exactly one entry to room 1.
            var (me, rows) = LobbyFruitRooms("Ravi", 30);
            string rival = Opponent("Meera", 10);
            Tap(rows[0].Find("play_now_btn"));
            RunUntil(() => SocketController.instance != null && SocketController.instance.GetSocketState() == SocketState.WaitingForOpponent);

            // A second socket client plays the rival. It collects every "res" payload the server
            // emits and joins with the rival's id and bet "1", landing in the same room.
            var opponent = new SocketManager(new Uri("http://game-server.example:3011/socket.io/"));
            var heard = new List<Dictionary<string, object>>();
            opponent.Socket.On("res", (s, p, args) => heard.Add((Dictionary<string, object>)args[0]));
            opponent.Socket.Emit("join", new Dictionary<string, object> { ["userid"] = rival, ["betid"] = "1" });
            var game = GameManager.instance;
            // The start is seen first through GameStarted, then through the remaining-time text
            // filling in. By then the entry of 10 has been taken, leaving 20 of the 30.
            RunUntil(() => game.GameStarted);
            var controller = SocketController.instance;
            RunUntil(() => controller.remTime_text.text != "");
            Assert.Equal(20, (int)Wallet(me)["mainWallet"]);
            // In the online race no life image is active.
            Assert.DoesNotContain(UiManager.instance.LivesImages, life => life.gameObject.activeInHierarchy);

            Slice(game.Spawners[0], "Fruit");
            Slice(game.Spawners[1], "Fruit");
            // The test learns the room id only from the last "res" whose data has gameStarted "1";
            // its first user carries roomId. The rival's score update must name that room.
            var start = heard.Select(h => (Dictionary<string, object>)h["data"]).Last(d => d.ContainsKey("gameStarted") && (string)d["gameStarted"] == "1");
            string roomId = (string)((Dictionary<string, object>)((List<object>)start["users"])[0])["roomId"];
            // The rival reports a total score of 1 with isBom set, and the player's view then
            // shows the opponent's score as "1".
            opponent.Socket.Emit("scoreupdate", new Dictionary<string, object> { ["userid"] = rival, ["roomId"] = roomId, ["isBom"] = 1, ["Totalscore"] = 1 });
            RunUntil(() => controller.Opponent_score.text == "1");

            // No winner panel shows before the player's round ends. A bomb then ends the round at
            // once, and the end text waits for the opponent's result.
            Assert.False(controller.winner_games_pnl.activeSelf);
            Slice(game.Spawners[0], "Bomb");
            Assert.True(game.GameOver);
            Assert.Equal("Your Score : 2\n Waiting For Opponent....", UiManager.instance.GameOverStatusText.text);
            // With 2 against 1 the player wins. winWallet receives 18, the room's win amount, and
            // the rival's two wallets together hold 0 after the 10 entry.
            RunUntil(() => controller.winner_games_pnl.activeSelf);
            Assert.Equal("Congratulations..", controller.winner_msg.text);
            Assert.Equal(18, (int)Wallet(me)["winWallet"]);
            Assert.Equal(0, (int)Wallet(rival)["mainWallet"] + (int)Wallet(rival)["winWallet"]);
            // The winner panel's cards list the winner first, each with a name and a winning
            // amount.
            var cards = controller.winner_games_pnl.GetComponent<winner_mamagment>().context.Cast<Transform>().ToList();
            Assert.Equal(new[] { "Ravi", "Meera" }, cards.Select(c => Text(c, "name")));
            Assert.Equal(new[] { "18", "0" }, cards.Select(c => Text(c, "winamt")));
            opponent.Socket.Disconnect();
        }

        /// <summary>The lobby's session handed to the fruit game (as the room list's play does), then the fruit menu
        /// scene, whose Menusocket tells the server it is the fruit menu; answers the user id.</summary>
        static string FruitMenuWithLobbySession(string name)
        {
            // After the main menu comes up, Init runs on the fruit game's GlobalGameManager before
            // scene 1 loads.
            string userId = LobbyUser.SignUp(name).ToString();
            SceneManager.LoadScene(0);
            RunUntil(() => MainMenuController.instance);
            fruit_dagger.GlobalGameManager.instance.Init();
            SceneManager.LoadScene(1);
            // Menusocket has its own SocketState enum, and the menu counts as ready at
            // WaitingForOpponent. Half a second of play and a 300 ms block of the test thread then
            // pass before the caller goes on.
            RunUntil(() => Menusocket.instance && Menusocket.instance.GetSocketState() == Menusocket.SocketState.WaitingForOpponent);
            Player.Run(0.5f);
            System.Threading.Thread.Sleep(300);
            return userId;
        }

        /// <summary>The admin's tournament (the stand-in's hook); answers its id.</summary>
        static string Tournament(int seconds) => LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/fruitTournament", new Dictionary<string, object> { ["seconds"] = seconds, ["prize"] = 40 })["result"]["TournaId"].ToString();

        [Fact]
        public void A_tournament_announced_to_the_menu_plays_the_multiplayer_game_and_pays_on_the_score_the_player_sees()
        {
            // The tournament lasts 2 s with a prize of 40. The rival joins it by id over the raw
            // socket and never scores.
            string me = FruitMenuWithLobbySession("Ravi");
            string rival = Opponent("Meera", 0);
            string tournament = Tournament(2);
            var opponent = new SocketManager(new Uri("http://game-server.example:3011/socket.io/"));
            opponent.Socket.Emit("jointourna", new Dictionary<string, object> { ["userid"] = rival, ["tournaid"] = tournament });

            // The tournament carries the player from the menu into the game by itself: PlayMode
            // becomes 5, scene 4 is active, and the match's roomId is the tournament id.
            RunUntil(() => SocketController.instance);
            Assert.Equal((5, 4), (PlayerPrefs.GetInt("PlayMode"), SceneManager.GetActiveScene().buildIndex));
            Assert.Equal(tournament, fruit_dagger.GlobalGameManager.instance.GetMatchdetails().roomId);
            var controller = SocketController.instance;
            // A countdown text starting "Game Start in " appears before GameStarted turns true.
            RunUntil(() => controller.Tournament_remTime.text.StartsWith("Game Start in "));
            var game = GameManager.instance;
            RunUntil(() => game.GameStarted);
            Assert.Equal(GameManager.GameMode.ClassicMultiplayer, game.gameMode);
            // One fruit and then a bomb end the player's round at a score of 1.
            Slice(game.Spawners[0], "Fruit");
            Slice(game.Spawners[0], "Bomb");
            Assert.True(game.GameOver);
            Assert.Equal("Your Score : 1\n Waiting For Opponent....", UiManager.instance.GameOverStatusText.text);

            // The rival never scores: the server ends the match when its time is up and pays the prize.
            RunUntil(() => controller.winner_games_pnl.activeSelf);
            var cards = controller.winner_games_pnl.GetComponent<winner_mamagment>().context.Cast<Transform>().ToList();
            Assert.Equal(new[] { "Ravi", "Meera" }, cards.Select(c => Text(c, "name")));
            // The first card's score is checked against the fruit counter shown in the game UI,
            // and the prize of 40 lands in the player's winWallet.
            Assert.Equal("Total score\n" + Text(UiManager.instance.NumberOfFruitsText), Text(cards[0], "score"));
            Assert.Equal(("Congratulations..", "40"), (controller.winner_msg.text, Text(cards[0], "winamt")));
            Assert.Equal(40, (int)Wallet(me)["winWallet"]);
            opponent.Socket.Disconnect();
        }

        [Fact]
        public void A_tournament_nobody_else_joins_ends_and_quits_to_the_lobby()
        {
            string me = FruitMenuWithLobbySession("Ravi");
            // The lobby's manager is kept so its destruction can be checked later. After the quit,
            // the old reference compares false under Unity's object bool, while a new
            // global::GlobalGameManager exists.
            var lobbyManager = global::GlobalGameManager.instance;
            Tournament(3);
            RunUntil(() => SocketController.instance);
            var controller = SocketController.instance;
            // With no rival the controller shows "Tournament Ending....", then scene 0 returns and
            // the fruit controller and GameManager are destroyed.
            RunUntil(() => controller.Tournament_remTime.text == "Tournament Ending....");
            RunUntil(() => SceneManager.GetActiveScene().buildIndex == 0 && MainMenuController.instance);
            Assert.False(controller);
            Assert.False(GameManager.instance);
            Assert.False(lobbyManager);
            Assert.True(global::GlobalGameManager.instance);
            // The new lobby manager keeps the same USER_ID, so the lobby session survives the
            // quit.
            Assert.Equal(me, global::GlobalGameManager.USER_ID.ToString());
        }

        /// <summary>
        /// Reads the OTP the server recorded for that mobile through its otp hook, so the facts can
        /// type the real code.
        /// </summary>
        static string ServerOtp(string mobile) => LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/otp", new Dictionary<string, string> { ["mobile"] = mobile })["otp"].ToString();

        /// <summary>The fruit menu's register panel: name, mobile and email typed, the register button, then the
        /// OTP the server sent typed and verified. Answers the mobile.</summary>
        static string Register(string name)
        {
            var register = UnityEngine.Object.FindObjectOfType<register_manager>();
            // The mobile starts with 7, built from the clock as in Opponent. The email is the
            // lower-cased name followed by the mobile, at a fixed domain.
            string mobile = "7" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            register.name.text = name;
            register.mobile.text = mobile;
            register.email.text = name.ToLower() + mobile + "@mail.example";
            // The OTP panel opening shows the sign-up was accepted; only then is the server's OTP
            // typed and verified.
            register.register();
            RunUntil(() => register.OTP_register_pnl.activeSelf);
            register.otp.text = ServerOtp(mobile);
            register.verify_otp();
            Player.Run(1f);
            return mobile;
        }

        /// <summary>The fruit menu's phone login: the mobile typed, the login button, then the OTP sent by sendotp.</summary>
        static login_manager LogIn(string mobile)
        {
            var login = UnityEngine.Object.FindObjectOfType<login_manager>();
            login.mobile.text = mobile;
            // login_manager's register method sends the OTP request. The wait ends on either the
            // OTP panel or an error, and on an error the manager is returned as is.
            login.register();
            RunUntil(() => login.OTP_register_pnl.activeSelf || login.error.text != "");
            if (login.error.text != "") return login;
            // The server's OTP is polled until it is available, then typed. The final wait ends
            // when the fruit menu's main screen shows or an error appears.
            RunUntil(() => ServerOtp(mobile) != "");
            login.otp.text = ServerOtp(mobile);
            login.verify_otp();
            RunUntil(() => Mainmenucontroller.instance.mainmenuscreen.activeSelf || login.error.text != "");
            return login;
        }

        [Fact]
        public void Register_sends_the_sign_up_and_verifies_its_otp_and_a_taken_mobile_is_refused()
        {
            OpenFruitMenu();
            var register = UnityEngine.Object.FindObjectOfType<register_manager>();
            string mobile = Register("Kavya");
            // No error follows the registration. A direct phone login on the server then returns
            // the same name, and the fruit game's stored details match with coins "0".
            Assert.Equal("", register.error.text);
            var login = LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login], new Dictionary<string, string> { ["email"] = mobile, ["LoginType"] = "phone" });
            Assert.Equal("Kavya", login["result"]["userName"].ToString());
            var details = fruit_dagger.GlobalGameManager.instance.GetPlayerPersonalDetails();
            Assert.Equal(("Kavya", mobile, "0", login["result"]["userId"].ToString()), (details.userName, details.mobileNo, details.coins, details.userId));

            // A wrong code reports "Invalid OTP". Registering the same mobile again reports the
            // taken-mobile error, which is waited for by its change from the previous text.
            register.otp.text = "0000";
            register.verify_otp();
            RunUntil(() => register.error.text != "");
            Assert.Equal("Invalid OTP", register.error.text);
            register.register();
            RunUntil(() => register.error.text != "Invalid OTP");
            Assert.Equal("Mobile number is already exist, Login to Continue", register.error.text);
        }

        [Fact]
        public void Phone_login_refuses_an_empty_mobile_and_opens_the_menu_after_the_otp()
        {
            OpenFruitMenu();
            // An empty mobile gets "Data not found", and the OTP panel stays closed.
            var login = LogIn("");
            Assert.Equal("Data not found", login.error.text);
            Assert.False(login.OTP_register_pnl.activeSelf);

            string mobile = Register("Kavya");
            // The old error is cleared by hand, because LogIn's waits end as soon as the error
            // text is non-empty.
            login.error.text = "";
            LogIn(mobile);
            Assert.True(Mainmenucontroller.instance.mainmenuscreen.activeSelf);
            Assert.False(Mainmenucontroller.instance.Loginscreen.activeSelf);
            var details = fruit_dagger.GlobalGameManager.instance.GetPlayerPersonalDetails();
            Assert.Equal(("Kavya", mobile, "0"), (details.userName, details.mobileNo, details.coins));
            // The same details are also persisted through PlayerPrefsData.
            Assert.Equal("Kavya", fruit_dagger.PlayerPrefsData.GetPlayerPersonalDetails().userName);
        }

        [Fact]
        public void Menu_shows_the_logged_in_player_and_the_avatar_chosen_is_uploaded()
        {
            OpenFruitMenu();
            string mobile = Register("Kavya");
            // The main wallet is credited with 25 after the first login, and a second login
            // reloads the details so the menu shows "25".
            LogIn(mobile);
            string userId = fruit_dagger.GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/credit", new Dictionary<string, object> { ["userId"] = userId, ["mainWallet"] = 25 });
            LogIn(mobile);
            MenuManager.instance.exit_to_main_menu();
            RunUntil(() => profile_manager.instance && profile_manager.instance.name.text != "");
            Assert.Equal(("Kavya", "25"), (MenuManager.instance.Name_txt.text, MenuManager.instance.coin_txt.text));
            Assert.Equal(mobile, profile_manager.instance.mobile.text);

            // A 4×4 sprite on a placeholder image serves as the third avatar. Choosing it sets
            // both the menu's profile image and the shared userProfileSprite to that same sprite
            // object. The upload counts as done once the server's userProfile ends in ".png".
            var avatar = UnityEngine.StandIn.Scenery.Placeholder("avatar3").AddComponent<Image>();
            avatar.sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            editprofile_manager.instance.avtar(avatar);
            Assert.Same(avatar.sprite, MenuManager.instance.profile.sprite);
            Assert.Same(avatar.sprite, fruit_dagger.GlobalGameManager.userProfileSprite);
            string Profile() => LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Login], new Dictionary<string, string> { ["email"] = mobile, ["LoginType"] = "phone" })["result"]["userProfile"].ToString();
            RunUntil(() => Profile() != "");
            Assert.EndsWith(".png", Profile());

            // Logout deletes the PlayerPersonalDetails key and leaves scene 1 active.
            MenuManager.instance.logout();
            Player.Run(0.2f);
            Assert.False(PlayerPrefs.HasKey("PlayerPersonalDetails"));
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void Add_money_opens_the_payment_page_for_the_player_and_amount_and_nothing_is_paid()
        {
            OpenFruitMenu();
            LogIn(Register("Kavya"));
            string userId = fruit_dagger.GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            var addMoney = UnityEngine.Object.FindObjectOfType<addmoney_manager>();
            addMoney.amount.text = "100";
            // Printed captures what openwebview writes. The URL carries ORDER followed by digits,
            // the user id and the amount 100. As the page is never paid, the main wallet is still
            // 0 a second later.
            Assert.Matches("OpenURL: http://[^/]+/PhpApis/index.php/register/pay/ORDER\\d+/" + userId + "/100", Printed(addMoney.openwebview));
            Player.Run(1f);
            Assert.Equal(0, (int)Wallet(userId)["mainWallet"]);
        }

        [Fact]
        public void Store_selects_the_white_trail_offers_locked_trails_to_buy_and_the_volume_button_mutes()
        {
            OpenFruitMenu();
            // Opening the store and running one frame lets the item buttons set their labels.
            MenuManager.instance.OpenStorePanel(true);
            Player.Frame();
            var white = MenuManager.instance.StorePanel.transform.Find("WhiteTrail").GetComponent<StoreItemButton>();
            var red = MenuManager.instance.StorePanel.transform.Find("RedTrail").GetComponent<StoreItemButton>();
            Assert.Equal("Select", white.ButtonText.text);
            // Tapping the white trail selects it, while the locked red trail stays at "BUY".
            // SelectedTrail becomes 1 and the white button reads "Selected".
            Tap(white.transform);
            Tap(red.transform);
            Player.Frame();
            Assert.Equal(1, PlayerPrefs.GetInt("SelectedTrail"));
            Assert.Equal(("Selected", "BUY"), (white.ButtonText.text, red.ButtonText.text));

            // Volume starts at 1. One click mutes: the volume becomes 0, GameVolume is stored as 1
            // and the mute sprite shows. A second click brings the volume back to 1.
            var volume = UnityEngine.Object.FindObjectOfType<SetVolumeButton>();
            Assert.Equal(1f, AudioListener.volume);
            volume.VolumeButtonClicked();
            Assert.Equal((0f, 1), (AudioListener.volume, PlayerPrefs.GetInt("GameVolume")));
            Assert.Same(volume.MuteSprite, volume.GetComponent<Image>().sprite);
            volume.VolumeButtonClicked();
            Assert.Equal(1f, AudioListener.volume);
        }
    }
}
