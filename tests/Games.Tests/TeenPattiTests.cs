/*
 * Teen Patti tests walk the client from a signed-up lobby session to a table, then play against
 * rivals that are bare Socket.IO connections to the same server. Lobby taps the game icon twice
 * (download, then open), and Table enters a boot tier before any rival joins, so the client always
 * takes seat 0 and each rival joins in name order. Each rival records every "res" event it hears,
 * and the tests wait on those records and on the client's UI with RunUntil, which steps frames of
 * game time. Moves come either from the client's own button handlers or from rival Emits. Balances
 * are checked both on DataManager.amount and, through ServerBalance, against a fresh server fetch.
 * The hand-ranking test runs the server's teenpatti.js under node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.SocketIO;
using LitJson;
using tp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    /// <summary>Teen Patti (tp): the project's client at a table with other players on plain sockets.</summary>
    public class TeenPattiTests : StandInTest, IDisposable
    {
        /// <summary>Shorter frames than the other tests: the table's 20 s turn and 22 s wait run on game time,
        /// while the server answers and deals in real time.</summary>
        public TeenPattiTests() => Player.FixedDelta = 0.02f;

        /// <summary>The lobby's photo is a static: the next test starts without one, as the app does.</summary>
        public void Dispose() => GlobalGameManager.playerProfileImage = null;

        /// <summary>Another player at the table: a plain socket to the Teen Patti server, as a second phone would be.</summary>
        sealed class Rival : IDisposable
        {
            /// <summary>
            /// The id as the server knows it, as a string, because seats and event payloads compare
            /// ids as strings.
            /// </summary>
            public readonly string UserId;
            /// <summary>
            /// One connection per rival; closing it in Dispose is how the server sees the rival
            /// leave.
            /// </summary>
            readonly SocketManager manager;
            /// <summary>
            /// Every "res" event in arrival order, as the event name and its parsed data; Last and
            /// the Count checks in the tests read this list.
            /// </summary>
            public readonly List<(string en, JSONObject data)> Heard = new List<(string, JSONObject)>();

            /// <summary>
            /// The join argument is the event emitted on connect, "join" for a plain table and
            /// "joinVariation" for a variation table; betIndex is the boot tier.
            /// </summary>
            public Rival(string userId, int betIndex, string join = "join")
            {
                UserId = userId;
                // AutoConnect is off so both handlers are registered before Open; with
                // Reconnection off, one Dispose ends the rival's connection for good.
                manager = new SocketManager(new Uri("http://games.example:3003/socket.io/"), new SocketOptions { AutoConnect = false, Reconnection = false });
                // The server answers every request on the single "res" event: a dictionary whose
                // "en" names the answer and whose "data" is a JSON string, parsed here into a
                // JSONObject.
                manager.Socket.On("res", (s, p, args) =>
                {
                    var d = (Dictionary<string, object>)args[0];
                    Heard.Add(((string)d["en"], new JSONObject((string)d["data"])));
                });
                // The join is sent from the Connect handler, so it cannot go out before the socket
                // is open.
                manager.Socket.On(SocketIOEventTypes.Connect, (s, p, args) => Emit(join, new { userId, betIndex }));
                manager.Open();
            }

            /// <summary>
            /// The body goes to JSON text through Newtonsoft, then back through BestHTTP's decoder
            /// into plain dictionaries and lists, which is the form BestHTTP's Emit serialises, so
            /// anonymous objects work as bodies.
            /// </summary>
            public void Emit(string eventName, object body) => manager.Socket.Emit(eventName, BestHTTP.JSON.Json.Decode(Newtonsoft.Json.JsonConvert.SerializeObject(body)));
            /// <summary>
            /// Returns null when no such event was heard yet: LastOrDefault then gives the default
            /// tuple, whose data is null. The tests use this as their "not yet" check.
            /// </summary>
            public JSONObject Last(string en) => Heard.LastOrDefault(h => h.en == en).data;
            public void Dispose() => manager.Close();
        }

        /// <summary>Another user of the stand-in server with money in the main wallet (no session here); its user id.</summary>
        static string ServerUser(string name, int money)
        {
            // A mobile number built from "8" plus nine digits of the clock, which keeps it apart
            // from the "9" numbers LobbyUser.SignUp makes.
            string mobile = "8" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            // Registers without OTP verification and stores no session, so this user can only play
            // through a Rival socket.
            var user = LobbyUser.Post(GameConstants.GAME_URLS[(int)RequestType.Registration], new RegistrationData { userName = name, mobile = mobile, password = "pw", email = "", countryName = "India" })["result"];
            // The JsonData userId is cast to int for the credit body.
            LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/credit", new Dictionary<string, object> { ["userId"] = (int)user["userId"], ["mainWallet"] = money });
            return user["userId"].ToString();
        }

        /// <summary>
        /// The lobby with a signed-up user's session (scene 0, the main menu), then the lobby's Teen Patti icon: the
        /// first tap downloads the Teen Patti bundle (slot 1), the second turns on its lobby screen (screens[25]),
        /// which fetches the account and the boots.
        /// </summary>
        static string Lobby(string name, int money)
        {
            // SignUp writes the session before scene 0 loads, so the main menu opens already
            // logged in.
            string userId = LobbyUser.SignUp(name, mainWallet: money).ToString();
            SceneManager.LoadScene(0);
            // Waits for the menu instance and for the "assets_version" pref, so the icon is not
            // tapped before both exist.
            RunUntil(() => MainMenuController.instance && PlayerPrefs.HasKey("assets_version"));
            // The session's login has answered and its photo (the default, for a user without one) is set:
            // the table's seat reads it.
            RunUntil(() => GlobalGameManager.playerProfileImage != null);
            // Slot 1 of the scene manager's bundle list is null until the first tap's download
            // finishes.
            var slots = global_all_scene_manager.instance.assetsbundlelistgameobject;
            var icon = MainMenuRoomHandller.instance.teenpatti_gameicon;
            LobbyTests.Tap(icon);
            RunUntil(() => slots[1] != null);
            LobbyTests.Tap(icon);
            // The second tap is done only when DataManager holds this user's id and Boots() has a
            // stored getBoots answer. Table and OnClickBoot rely on both.
            RunUntil(() => tp.DataManager.Instance.userId == userId && Boots() != null);
            return userId;
        }

        /// <summary>The getBoots answer TestSocketIO.getbootslist stored for the table.</summary>
        static string Boots() => (string)typeof(tp.DataManager).GetField("boolresponce_", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tp.DataManager.Instance);

        /// <summary>
        /// Hides the base RunUntil with a 20 s default. On a timeout the message lists the first
        /// line and stack trace of each exception the player caught, so a client-side error shows
        /// in the failure.
        /// </summary>
        static new void RunUntil(Func<bool> condition, float timeoutSeconds = 20f)
            => Assert.True(Player.RunUntil(condition, timeoutSeconds), "timed out; " + string.Join(" | ", Player.Exceptions.Select(e => e.GetBaseException().ToString().Split('\n')[0] + e.GetBaseException().StackTrace)));

        /// <summary>
        /// Finds the seat whose PlayerDataList has this userId; First throws if the user is not
        /// seated.
        /// </summary>
        static PlayerDataList Seat(string userId) => GameManage.Instance.AllUsers.Select(u => u.GetComponent<PlayerDataList>()).First(p => p.userId == userId);
        static string Text(GameObject go) => go.GetComponent<Text>().text;

        /// <summary>
        /// The client sits first at a table of that tier (seat 0), then the rivals (seats 1, 2...); returns once the
        /// first deal is done. The dealer is seat 0, so seat 1 has the first turn.
        /// </summary>
        static string Table(int tier, int money, out Rival[] rivals, params string[] names)
        {
            // The client enters the lobby with the given money before anything else.
            string me = Lobby("Asha", money);
            BetCoin.Instance.OnClickBoot(tier);
            // Waits until the client sits alone, so it holds seat 0 before any rival connects.
            RunUntil(() => GameManage.Instance != null && GameManage.Instance.AllUsers.Count == 1);
            var seated = new List<Rival>();
            foreach (var name in names)
            {
                // Rivals get 100000 each, so only the client's money can limit a test.
                var rival = new Rival(ServerUser(name, 100000), tier);
                seated.Add(rival);
                // Each rival's join answer is awaited before the next rival connects, so seats 1,
                // 2... follow the order of the names.
                RunUntil(() => rival.Last("join") != null);
            }
            rivals = seated.ToArray();
            // Ready when every seat is filled, every rival has heard startGame and isCard is
            // false, which the tests read as the deal being finished.
            RunUntil(() => GameManage.Instance.AllUsers.Count == names.Length + 1 && seated.All(r => r.Last("startGame") != null) && !GameManage.Instance.isCard);
            return me;
        }

        /// <summary>Fetches the account again (api/auth/me): the server's wallet becomes DataManager.amount.</summary>
        static float ServerBalance()
        {
            // -1 marks the old value as gone, so the wait below ends only when GetUserData writes
            // the fresh server balance.
            tp.DataManager.Instance.amount = -1;
            tp.DataManager.Instance.StartCoroutine(tp.DataManager.Instance.GetUserData());
            RunUntil(() => tp.DataManager.Instance.amount != -1);
            return tp.DataManager.Instance.amount;
        }

        static void Move(Rival r, float amount, bool pack = false, bool show = false)
            => r.Emit("move", new { userId = r.UserId, isPack = pack, isShow = show, seen = false, chalAmount = amount });

        [Fact]
        public void Entering_a_boot_seats_the_player_and_a_second_player_starts_a_deal()
        {
            // With 5000 in the main wallet, DataManager.amount starts at 5000.
            string me = Lobby("Asha", 5000);
            Assert.Equal(5000f, tp.DataManager.Instance.amount);
            // Here the rival joins boot 5 before the client, so Ravi takes seat 0.
            using var rival = new Rival(ServerUser("Ravi", 5000), 5);
            RunUntil(() => rival.Last("join") != null);

            BetCoin.Instance.OnClickBoot(5);
            RunUntil(() => GameManage.Instance != null && GameManage.Instance.AllUsers.Count == 2);
            // game_mode is 1 at a plain table; the variation test expects 2.
            Assert.Equal(1, PlayerPrefs.GetInt("game_mode"));
            // The client's seat comes first in AllUsers, even though the server gave it seat 1,
            // behind Ravi.
            Assert.Equal(me, GameManage.Instance.AllUsers[0].GetComponent<PlayerDataList>().userId);
            Assert.Equal(1, Seat(me).seatNo);
            Assert.Equal("Ravi", Seat(rival.UserId).playerNameText.text);
            // Boot 5 is 10, so the numbers after the deal follow from it.
            Assert.Equal(10f, GameManage.Instance.betAmount[5]);

            RunUntil(() => rival.Last("startGame") != null && !GameManage.Instance.isCard);
            // Pot 20 = two boots of 10; the client's balance is 5000 - 10 = 4990.
            Assert.Equal("20", GameManage.Instance.totalAmount_Txt.text);
            Assert.Equal(4990f, tp.DataManager.Instance.amount);
            Assert.Equal(3, Seat(me).myCardNo.Count);
            var dealt = rival.Last("startGame").GetField("users").GetField(me).GetField("cards");
            // The client's cards are the three numbers Ravi saw dealt to it, sorted ascending.
            Assert.Equal(Enumerable.Range(0, 3).Select(i => int.Parse(dealt[i].ToString())).OrderBy(c => c), Seat(me).myCardNo);
            Assert.Equal("BLIND", Seat(me).seeblindtxt.text);
            Assert.True(GameManager.Instance.SeeBtn.activeSelf);
            // The dealer is seat 0 (Ravi), so the first turn is the client's.
            Assert.True(Seat(rival.UserId).DImg.activeSelf);
            RunUntil(() => GameManage.Instance.ActionPanel.activeSelf);
            // A blind player's chaal starts at the boot, 10.
            Assert.Equal("10", ChalAmountPanel.Instance.bet_amount_txt.text);
        }

        [Fact]
        public void A_variation_table_lets_the_dealer_pick_the_variation_before_the_deal()
        {
            // Sets Teenpatti_GameType by reflection.
            string me = Lobby("Asha", 100000);
            // The main menu's AK47 icon (MainMenuController.HandleUiEvents) sets the game type.
            typeof(GlobalGameManager).GetProperty("Teenpatti_GameType").SetValue(GlobalGameManager.instance, Teenpatti_Games.AK47);
            BetCoin.Instance.OnClickBoot(4);
            RunUntil(() => GameManage.Instance != null && GameManage.Instance.AllUsers.Count == 1);
            // A variation game stores game_mode 2.
            Assert.Equal(2, PlayerPrefs.GetInt("game_mode"));
            // Ravi joins with "joinVariation" only after the client is seated, so the client is at
            // seat 0, the dealer.
            using var rival = new Rival(ServerUser("Ravi", 100000), 4, "joinVariation");
            // The client sits at seat 0, the first dealer, so the picker is its own.
            RunUntil(() => VariationManager.Instance.VariationCanvas.activeSelf);
            Assert.Equal("AK47", VariationManager.Instance.variationType_.text);
            // Turning on toggle 4 makes the pick; the deal that follows reports the variation as
            // "ak47".
            VariationManager.Instance.tgl[4].isOn = true;
            RunUntil(() => rival.Last("startGame") != null && !GameManage.Instance.isCard);
            // JSONObject.ToString keeps the quotes around a string value.
            Assert.Equal("\"ak47\"", rival.Last("startGame").GetField("variationType").ToString());
            Assert.Equal("AK47", VariationManager.Instance.variationType.transform.GetChild(0).GetComponent<Text>().text);
            Assert.False(VariationManager.Instance.VariationCanvas.activeSelf);
            // For this variation the test expects the extra-card list to equal the dealt cards.
            Assert.Equal(Seat(me).myCardNo, Seat(me).myExtraCardNo);
        }

        [Fact]
        public void A_player_left_alone_waits_22_seconds_then_leaves_the_room()
        {
            Lobby("Asha", 5000);
            var oldSocket = tp.TestSocketIO.Instance;
            BetCoin.Instance.OnClickBoot(6);
            RunUntil(() => GameManage.Instance != null && GameManage.Instance.AllUsers.Count == 1);
            var label = GameManage.Instance.waitforcard.transform.Find("Text").GetComponent<Text>();
            // The label counts down in game time; 20s shows once the wait is under way.
            RunUntil(() => label.text == "Waiting For Opponent : 20s");
            // Leaving is done when scene 0 is active again and a new TestSocketIO instance has
            // replaced the table's one.
            RunUntil(() => SceneManager.GetActiveScene().buildIndex == 0 && tp.TestSocketIO.Instance != oldSocket, 20f);
            Assert.Equal("Waiting For Opponent : 0s", label.text);
            // Unity's == treats the destroyed GameManage as null.
            Assert.True(GameManage.Instance == null);
        }

        [Fact]
        public void Blind_and_seen_chaal_then_the_timer_packs_a_player_who_does_not_move()
        {
            // Boot 7 is 20: after the deal the pot is 40, and Ravi (seat 1) moves first.
            string me = Table(7, 100000, out var rivals, "Ravi");
            using var rival = rivals[0];
            // Ravi's blind chaal of 20 brings the pot to 60; a blind client then owes 20.
            Move(rival, 20);
            RunUntil(() => GameManage.Instance.ActionPanel.activeSelf);
            Assert.Equal("60", GameManage.Instance.totalAmount_Txt.text);
            Assert.Equal("20", ChalAmountPanel.Instance.bet_amount_txt.text);

            CoinChalGenrator.Instance.ChalButton();
            // Ravi hears two moves here, his own and the client's.
            RunUntil(() => rival.Last("turn") != null && rival.Heard.Count(h => h.en == "move") == 2);
            Assert.Equal("20", rival.Last("move").GetField("chalAmount").ToString());
            Assert.Equal(1, GameManage.Instance.blindCount);
            // The client has paid 40 so far: the boot of 20 and a chaal of 20.
            Assert.Equal(100000f - 40, tp.DataManager.Instance.amount);

            rival.Emit("seen", new { userId = rival.UserId });
            RunUntil(() => Seat(rival.UserId).seeblindtxt.text == "SEEN");
            Move(rival, 40);
            RunUntil(() => GameManage.Instance.ActionPanel.activeSelf);
            // Ravi is seen and chaals 40, so the blind client still owes half of that, 20.
            Assert.Equal("20", ChalAmountPanel.Instance.bet_amount_txt.text);
            GameManager.Instance.SeeButton();
            Assert.Equal("SEEN", Seat(me).seeblindtxt.text);
            Assert.Equal("CHAAL", GameManager.Instance.chalBtnTxt.text);
            Assert.Equal("card" + Seat(me).myCardNo[0], Seat(me).myCards[0].GetComponent<Image>().sprite.name);
            // Once seen, the client owes the full 40; PlusButton doubles it to 80.
            Assert.Equal("40", ChalAmountPanel.Instance.bet_amount_txt.text);
            ChalAmountPanel.Instance.PlusButton();
            Assert.Equal("80", ChalAmountPanel.Instance.bet_amount_txt.text);
            CoinChalGenrator.Instance.ChalButton();
            // Four moves by now: 20, 20, 40 and 80. The "seen" event's data is the client's id.
            RunUntil(() => rival.Last("seen")?.ToString() == me && rival.Heard.Count(h => h.en == "move") == 4);
            Assert.Equal("80", rival.Last("move").GetField("chalAmount").ToString());
            // Seeing stops the blind count at 1.
            Assert.Equal(1, GameManage.Instance.blindCount);

            // Ravi does not move: the turn timer runs out and packs him, so the pot of 200 is the client's.
            RunUntil(() => rival.Last("potLimitOver") != null && Seat(me).animationImg.activeSelf, 20f);
            Assert.True(Seat(rival.UserId).pack.activeSelf);
            Assert.Equal("[\"" + me + "\"]", rival.Last("potLimitOver").GetField("users").ToString());
            // The client put in 20 + 20 + 80 = 120 and took the pot of 200, so 100000 - 120 + 200
            // = 100080.
            Assert.Equal(100000f + 80, tp.DataManager.Instance.amount);
            Assert.True(Seat(me).animationImg.activeSelf);
            // The server's wallet matches the client's number.
            Assert.Equal(100000f + 80, ServerBalance());
        }

        [Fact]
        public void A_chaal_the_balance_cannot_cover_packs_the_player_and_leaves_the_room()
        {
            // With 60 and a boot of 50 at tier 8, the client is left with 10.
            string me = Table(8, 60, out var rivals, "Ravi");
            using var rival = rivals[0];
            Assert.Equal(10f, tp.DataManager.Instance.amount);
            // Ravi's blind 50 is more than the client's 10, so the client gets the error panel
            // instead of the action panel.
            Move(rival, 50);
            RunUntil(() => GameManage.Instance.ErrorMsgPanel.activeSelf);
            Assert.False(GameManage.Instance.ActionPanel.activeSelf);
            // The client packs and disconnects; Ravi hears a "disconnect" whose data is the
            // client's id.
            RunUntil(() => rival.Last("disconnect")?.ToString() == me);
            Assert.True(rival.Heard.Any(h => h.en == "move" && h.data.GetField("userId").ToString().Trim('"') == me && h.data.GetField("isPack").ToString() == "true"));
            // Ravi is the only one left and takes the pot.
            Assert.Equal("[\"" + rival.UserId + "\"]", rival.Last("potLimitOver").GetField("users").ToString());
            Assert.False(GameManage.Instance.ErrorMsgPanel.activeSelf);
        }

        [Fact]
        public void A_side_show_declined_then_one_accepted_packs_the_weaker_hand()
        {
            // Three players: Ravi at seat 1 moves first, then Mira, then the client at seat 0.
            string me = Table(10, 100000, out var rivals, "Ravi", "Mira");
            var (ravi, mira) = (rivals[0], rivals[1]);
            using (ravi) using (mira)
            {
                ravi.Emit("seen", new { userId = ravi.UserId });
                Move(ravi, 200);
                RunUntil(() => mira.Last("turn") != null);
                mira.Emit("seen", new { userId = mira.UserId });
                Move(mira, 200);
                RunUntil(() => GameManage.Instance.ActionPanel.activeSelf && Seat(mira.UserId).seeblindtxt.text == "SEEN");
                GameManager.Instance.SeeButton();
                // The side show button waits until the previous player (Mira) is seen and the
                // client has seen too.
                RunUntil(() => ChalAmountPanel.Instance.SideShowBtn.activeSelf);
                Assert.Equal("200", ChalAmountPanel.Instance.bet_amount_txt.text);

                CoinChalGenrator.Instance.SideShowButton();
                // The request goes only to Mira, the previous player; Ravi hears no sideShow.
                RunUntil(() => mira.Last("sideShow") != null && GameManage.Instance.sideshowTxt.text == "Asha WANT'S TO SIDE SHOW WITH Mira");
                Assert.True(GameManage.Instance.sideShowMsgPanel.activeSelf);
                Assert.Null(ravi.Last("sideShow"));
                // Mira declines, naming the client as the asker (userId) and herself as userId1.
                mira.Emit("declineSideShow", new { userId = me, userId1 = mira.UserId, chalAmount = 200 });
                RunUntil(() => GameManage.Instance.sideshowTxt.text == "Mira denied side show of Asha");

                // The decline passes the turn on; Ravi asks only after he has heard three "turn"
                // events.
                RunUntil(() => ravi.Heard.Count(h => h.en == "turn") == 3);
                // Ravi's previous player is seat 0, the client, so the request comes to the
                // client.
                ravi.Emit("sideShow", new { userId = ravi.UserId, chalAmount = 200 });
                RunUntil(() => GameManage.Instance.showTxt.text == "Ravi Want's to show with you.");
                Assert.True(GameManage.Instance.SideshowPanel.activeSelf);
                GameManage.Instance.OnSideShowAcceptBTN();
                // Done when Ravi has heard the loser and exactly one of the two seats shows the
                // win animation.
                RunUntil(() => ravi.Last("loser") != null && Seat(ravi.UserId).animationImg.activeSelf != Seat(me).animationImg.activeSelf);
                Assert.Equal("card" + Seat(ravi.UserId).myCardNo[0], Seat(ravi.UserId).myCards[0].GetComponent<Image>().sprite.name);
                string winner = ravi.Last("acceptSideShow").GetField("winnerId").ToString().Trim('"');
                // The loser is whichever of the two did not win, read from Ravi's acceptSideShow.
                string loser = winner == me ? ravi.UserId : me;
                Assert.Equal(loser, ravi.Last("loser").GetField("userId").ToString().Trim('"'));
                Assert.True(Seat(winner).animationImg.activeSelf);
                RunUntil(() => Seat(loser).pack.activeSelf);
            }
        }

        [Fact]
        public void A_show_between_the_last_two_reveals_the_hands_and_pays_the_pot()
        {
            // Tier 11's boot is 150; Ravi's blind 150 brings the pot to 450.
            string me = Table(11, 100000, out var rivals, "Ravi");
            using var rival = rivals[0];
            Move(rival, 150);
            RunUntil(() => GameManage.Instance.ActionPanel.activeSelf);
            Assert.True(ChalAmountPanel.Instance.ShowBtn.activeSelf);
            // The client's show costs 150, so the pot is 600 and each player has paid 300.
            CoinChalGenrator.Instance.ShowButton();
            RunUntil(() => rival.Last("potLimitOver") != null && Seat(rival.UserId).myCards[0].GetComponent<Image>().sprite.name != "cardbackimg");
            var result = rival.Last("potLimitOver");
            Assert.Equal("600", result.GetField("winningAmount").ToString());
            string winner = result.GetField("users")[0].ToString().Trim('"');
            Assert.Equal("card" + Seat(rival.UserId).myCardNo[2], Seat(rival.UserId).myCards[2].GetComponent<Image>().sprite.name);
            Assert.Equal("card" + Seat(me).myCardNo[1], Seat(me).myCards[1].GetComponent<Image>().sprite.name);
            // 100000 - 300, plus the pot of 600 only if the client won.
            float expected = 100000f - 300 + (winner == me ? 600 : 0);
            Assert.Equal(expected, tp.DataManager.Instance.amount);
            Assert.True(Seat(winner).animationImg.activeSelf);
            RunUntil(() => !Seat(winner).animationImg.activeSelf);
            // After the win animation the client's cards are cleared for the next deal.
            Assert.Empty(Seat(me).myCardNo);
            Assert.Equal(expected, ServerBalance());
        }

        [Fact]
        public void Chat_emoji_a_tip_a_new_dealer_and_a_player_who_leaves()
        {
            string me = Table(12, 100000, out var rivals, "Ravi");
            using var rival = rivals[0];
            rival.Emit("roomchat", new { userId = rival.UserId, Message = "Hello" });
            RunUntil(() => Seat(rival.UserId).chat_txt.text == "Hello");
            // A "_emogi_:n" message shows as the sprite "emoji" + n on the sender's seat instead
            // of chat text.
            rival.Emit("roomchat", new { userId = rival.UserId, Message = "_emogi_:3" });
            RunUntil(() => Seat(rival.UserId).Giftimg.sprite?.name == "emoji3");

            rival.Emit("tip", new { userId = rival.UserId, amount = 50 });
            RunUntil(() => GameManage.Instance.tipWindow.transform.GetChild(0).GetComponent<Text>().text == "Ravi, Thanks for tip.");
            Assert.True(GameManage.Instance.tipWindow.activeSelf);
            // The 200 taken is the client's boot at tier 12; Ravi's tip does not touch the
            // client's balance.
            Assert.Equal(100000f - 200, tp.DataManager.Instance.amount);

            var dealer = UnityEngine.Object.FindObjectOfType<DealerChange>();
            dealer.ChangeDealerOnClick(2);
            dealer.SetGirlButton(2);
            Assert.Equal("girl2", dealer.buttonImage.sprite.name);
            // Changing the dealer takes 10 more from the client, shown on its seat and on the
            // server.
            Assert.Equal(100000f - 210, tp.DataManager.Instance.amount);
            Assert.Equal((100000f - 210).ToString(), Seat(me).AmountTxt.text);
            RunUntil(() => GameManage.Instance.tipWindow.activeSelf == false);
            Assert.Equal(100000f - 210, ServerBalance());

            // Ravi leaves: his seat is cleared and the client is alone at the table.
            var ravisSeat = Seat(rival.UserId);
            // Closing Ravi's socket is how he leaves; the server then clears his seat.
            rival.Dispose();
            RunUntil(() => GameManage.Instance.AllUsers.Count == 1);
            Assert.False(ravisSeat.gameObject.activeSelf);
            Assert.Equal("", ravisSeat.userId);
            Assert.Single(GameManage.Instance.target);
        }

        [Fact]
        public void The_account_comes_from_api_auth_me_and_an_unknown_user_keeps_the_cached_one()
        {
            string me = Lobby("Asha", 700);
            var data = tp.DataManager.Instance;
            Assert.Equal("Asha", data.userName);
            Assert.Equal(700f, data.amount);
            Assert.Equal("Asha", data.registerData.data.name);

            // An id the server does not know: the fetch fails and leaves the cached account as it
            // was.
            GlobalGameManager.USER_ID = 999999;
            data.registerData = null;
            data.StartCoroutine(data.GetUserData());
            // One second of frames gives the coroutine time to finish.
            Player.Run(1f);
            Assert.Null(data.registerData);
            Assert.Equal(me, data.userId);
            Assert.Equal(700f, data.amount);
        }

        [Fact]
        public void Settings_switch_sound_vibration_and_music_off_and_on()
        {
            Lobby("Asha", 5000);
            // Entering the table brings up its SettingScreen.
            BetCoin.Instance.OnClickBoot(13);
            RunUntil(() => UnityEngine.Object.FindObjectOfType<SettingScreen>() != null);
            var settings = UnityEngine.Object.FindObjectOfType<SettingScreen>();
            // Each On… call toggles its setting; two calls of OntSound return it to on.
            settings.OntSound();
            Assert.Equal(0, MusicManager.Instance.IsSound);
            Assert.False(settings.tsound.isOn);
            settings.OntSound();
            Assert.Equal(1, MusicManager.Instance.IsSound);
            Assert.True(settings.tsound.isOn);
            settings.OntMusic();
            Assert.Equal(0, PlayerPrefs.GetInt("IsMusic"));
            Assert.False(settings.tmusic.isOn);
            settings.OntVibration();
            Assert.Equal(0, MusicManager.Instance.IsVibration);

            bool before = GlobalGameManager.instance.GetSettingsData().settings[0];
            // The handler runs with a placeholder named music_btn selected in the EventSystem.
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(Scenery.Placeholder("music_btn"));
            settings.OnClickOnSettings(0);
            // OnClickOnSettings(0) flips the first flag of the lobby's saved settings.
            Assert.Equal(!before, GlobalGameManager.instance.GetSettingsData().settings[0]);
        }

        [Fact]
        public void The_fourth_blind_turn_forces_the_see_and_the_chaal_limit_is_128_boots_seen_64_blind()
        {
            // Tier 9's boot is 80; Ravi chaals 80 each turn and the client stays blind.
            string me = Table(9, 1000000, out var rivals, "Ravi");
            using var rival = rivals[0];
            for (int i = 0; i < 4; i++)
            {
                Move(rival, 80);
                RunUntil(() => GameManage.Instance.ActionPanel.activeSelf);
                Assert.Equal("BLIND", Seat(me).seeblindtxt.text);
                CoinChalGenrator.Instance.ChalButton();
                // Each round adds two moves, Ravi's and the client's: 2, 4, 6 and 8.
                RunUntil(() => rival.Heard.Count(h => h.en == "move") == 2 * i + 2);
            }
            Assert.Equal(4, GameManage.Instance.blindCount);
            Move(rival, 80);
            // After four blind chaals, the client's fifth turn sees its cards by itself and sends
            // "seen".
            RunUntil(() => rival.Last("seen")?.ToString() == me);
            Assert.Equal("SEEN", Seat(me).seeblindtxt.text);
            // Seen, the chaal doubles to 160, and blindCount reaches 5.
            Assert.Equal("160", ChalAmountPanel.Instance.bet_amount_txt.text);
            Assert.Equal(5, GameManage.Instance.blindCount);

            // Boot 80: a seen player may raise below 10240, a blind one below 5120.
            var panel = ChalAmountPanel.Instance;
            int seat = Seat(me).seatNo;
            // OnTurnBaseSetFrame sets the client's turn to a given amount; plus stays enabled only
            // below the limit, and 10240 = 128 × 80.
            GameManage.Instance.OnTurnBaseSetFrame(seat, 5120);
            Assert.True(panel.plus_btn.interactable);
            GameManage.Instance.OnTurnBaseSetFrame(seat, 10240);
            Assert.False(panel.plus_btn.interactable);
            // Setting the label to BLIND makes the panel treat the client as blind, whose limit is
            // 5120 = 64 × 80.
            Seat(me).seeblindtxt.text = "BLIND";
            GameManage.Instance.OnTurnBaseSetFrame(seat, 2560);
            Assert.True(panel.plus_btn.interactable);
            // At 2560 while blind the test expects minus to be disabled.
            Assert.False(panel.minus_btn.interactable);
            GameManage.Instance.OnTurnBaseSetFrame(seat, 5120);
            Assert.False(panel.plus_btn.interactable);
        }

        /// <summary>Card n of the server: suit (n-1)/13, rank (n-1)%13 with 0 the ace.</summary>
        static int Card(string c) => "A23456789TJQK".IndexOf(c[0]) + 1 + 13 * "SHDC".IndexOf(c[1]);

        /// <summary>The server's comparison of two hands (above 0: the first is stronger), from its hand ranking.</summary>
        static int[] Compare(params (string a, string b)[] pairs)
        {
            // Turns "2S 2H 2D" into "[2,15,28]" through Card: 2S = 1 + 1 + 0, 2H = 2 + 13, 2D = 2
            // + 26.
            string Hand(string h) => "[" + string.Join(",", h.Split(' ').Select(Card)) + "]";
            // One node run compares every pair; Math.sign turns each result into -1, 0 or 1, and
            // the results print as one JSON array in pair order.
            string script = "const t = require('./teenpatti.js'); console.log(JSON.stringify([" +
                string.Join(",", pairs.Select(p => $"Math.sign(t.compare({Hand(p.a)}, {Hand(p.b)}))")) + "]));";
            // The working folder holds the server's teenpatti.js, so the relative require resolves
            // there.
            var info = new System.Diagnostics.ProcessStartInfo("node", new[] { "-e", script })
            { WorkingDirectory = System.IO.Path.Combine(Player.RootFolder, "stubs", "server"), RedirectStandardOutput = true };
            using var node = System.Diagnostics.Process.Start(info);
            // Reading all of the output before WaitForExit keeps a full pipe from blocking the
            // child.
            string output = node.StandardOutput.ReadToEnd();
            node.WaitForExit();
            return Newtonsoft.Json.JsonConvert.DeserializeObject<int[]>(output);
        }

        [Fact]
        public void Hands_rank_trail_pure_sequence_sequence_colour_pair_high_card()
        {
            // Twelve pairs where the first hand is stronger, then a tie; each expected value lines
            // up with the pair in the same position.
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0 }, Compare(
                ("2S 2H 2D", "AS KS QS"),   // trail over pure sequence
                ("4H 5H 6H", "AS KD QS"),   // pure sequence over sequence
                ("2S 3H 4D", "AC KC JC"),   // sequence over colour
                ("2D 3D 5D", "AS AH KD"),   // colour over pair
                ("2S 2H 3D", "AS KH JD"),   // pair over high card
                ("AS KD QH", "AD 2S 3H"),   // A-K-Q is the top sequence, A-2-3 the next
                ("AD 2S 3H", "KS QD JH"),
                ("AS AH 2D", "KS KH QD"),   // pairs by the pair, then the odd card
                ("5S 5H KD", "5D 5C QH"),
                ("AS KH 3D", "AD QC JH"),   // high cards card by card
                ("3S 3H 3D", "2C 2S 2H"),
                ("2S 3S 4S", "AH KH JH"),   // a pure sequence beats any colour
                ("AS KH 3D", "AC KD 3H"))); // same ranks, other suits: a tie
        }
    }
}
