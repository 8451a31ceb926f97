/*
 * End-to-end tests for three table games: Andar Bahar, Dragon vs Tiger and 7 up down. Each test
 * signs a user up on the server, opens the lobby, and taps a game icon twice: once to download its
 * bundle and once to open it. A TablePlayer on its own socket sits at the same table as a rival.
 * The test drives bets through the game manager and checks the totals, chips, result visuals,
 * payouts and wallets against what the rival hears. Every wait goes through RunUntil, so frames
 * keep running until the condition holds or the timeout expires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    using Player = UnityEngine.StandIn.Player;

    /// <summary>Andar Bahar, Dragon vs Tiger and 7 up down against the stand-in server's bet tables.</summary>
    public class BetGamesTests : StandInTest
    {
        /// <summary>
        /// Socket ports of the three game tables. A TablePlayer must connect to the same port as
        /// the game the test enters, or it lands at another table.
        /// </summary>
        const int AndarBaharPort = 3006, DragonTigerPort = 3005, SevenUpDownPort = 3007;

        /// <summary>What the server holds in a user's wallets.</summary>
        internal static int Wallet(int userId, string wallet)
            => int.Parse(LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/credit", new Dictionary<string, object> { ["userId"] = userId })["result"][wallet].ToString());

        /// <summary>A signed-up user with that money, logged in: scene 0 opens the main menu, which fetches the wallets.</summary>
        internal static PlayerPersonalDetails SignIn(float main, float win = 0, float bonus = 0)
        {
            // Signs the user up with main, win and bonus money before scene 0 loads, so the
            // wallets the menu fetches already hold these amounts.
            LobbyUser.SignUp("Bettor", main, win, bonus);
            SceneManager.LoadScene(0);
            // The wait ends only once the menu shows main plus win as the first game-points
            // string. For SignIn(1000) that string is "1000". Bonus is not part of this sum.
            RunUntil(() => MainMenuController.instance && MainMenuRoomHandller.instance && GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0] == (main + win).ToString());
            return GlobalGameManager.instance.GetPlayerPersonalDetails();
        }

        /// <summary>The game's icon in the lobby (MainMenuController.HandleUiEvents): the first tap downloads its bundle, the next one opens it.</summary>
        internal static T Enter<T>(Func<MainMenuRoomHandller, GameObject> icon, gameassetsdownloadlist slot) where T : Component
        {
            // Fakes a tap on the icon's Button. Each later call re-reads the icon from the current
            // MainMenuRoomHandller instance.
            void Tap() => icon(MainMenuRoomHandller.instance).GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));
            Tap();
            // The second tap is only useful once the downloaded bundle fills the slot for this
            // game.
            RunUntil(() => global_all_scene_manager.instance.assetsbundlelistgameobject[(int)slot] != null);
            Tap();
            // One frame lets the game's scene and manager come up. FindObjectOfType returns null
            // if no such component exists yet.
            Player.Frame();
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        /// <summary>Another signed-up user at the table, seated first.</summary>
        internal static TablePlayer Seat(int port, int main) => new TablePlayer(port, LobbyUser.SignUp("Rival", main), "Rival");

        /// <summary>Waits for the first second of a betting window: the countdown shows the round's seconds (ROUND_SECONDS) in that format.</summary>
        internal static void NextBettingWindow(Text countdown, string format = "Place Bet : {0}s")
            => RunUntil(() => countdown.gameObject.activeSelf && countdown.text == string.Format(format, Environment.GetEnvironmentVariable("ROUND_SECONDS")), 20f);

        /// <summary>
        /// A Transform enumerates its direct children, so this lists the children's names and not
        /// those of deeper descendants.
        /// </summary>
        internal static IEnumerable<string> Names(Transform t) => t.Cast<Transform>().Select(c => c.name);

        /// <summary>The sprite's name on a side's child at that index, if the child is there.</summary>
        static string Face(Transform side, int index) => side.childCount > index ? side.GetChild(index).GetComponent<Image>().sprite?.name : null;

        /// <summary>
        /// A filter for After that keeps only events about the signed-in test user.
        /// </summary>
        internal static bool Mine(JToken bet) => (int)bet["userId"] == GlobalGameManager.USER_ID;

        /// <summary>
        /// Returns the Text of the first net-result popup under a seat, or null while no popup is
        /// there.
        /// </summary>
        internal static Text NetPopup(Transform seat) => seat.Cast<Transform>().Where(c => c.name.StartsWith("win_amount_animation")).Select(c => c.Find("Text").GetComponent<Text>()).FirstOrDefault();

        /// <summary>
        /// Andar Bahar round from seating to the lobby: a bet of 100 on Andar and 200 on Bahar
        /// takes 300 from the 1000 main wallet, which leaves "700".
        /// </summary>
        [Fact]
        public void Andar_bahar_seats_takes_bets_deals_to_the_trump_pays_shows_history_and_leaves_the_round_on_the_lobbys_board_and_history()
        {
            // The rival is seated before the test user signs in, so the rival is already in the
            // player list the table sends.
            var other = Seat(AndarBaharPort, 1000);
            var me = SignIn(1000);
            var gm = Enter<gamemanager_andebhr>(m => m.andarbahar_gameicon, gameassetsdownloadlist.andarbahar);
            RunUntil(() => gm.coins_user.text == "1000" && gm.andar_Total.text == "0");
            Assert.Contains(gm.players_opppent_profile, s => s.userid == other.UserId.ToString() && s.name_txt.text == other.Name);

            NextBettingWindow(gm.PlaceBet_time_txt);
            // Mark makes After ignore events heard before this betting window.
            other.Mark();
            Assert.StartsWith("Place Bet : ", gm.PlaceBet_time_txt.text);
            // The trump sprite is "card_N". Its rank is (N-1)%13+1, so card_40 gives (39%13)+1 =
            // 1.
            int trumpNo = gm.trumpcardno, trumpIndex = int.Parse(gm.Joker_img.sprite.name.Substring("card_".Length));
            Assert.Equal((trumpIndex - 1) % 13 + 1, trumpNo);
            // With this bet amount, one tap on Andar and two taps on Bahar give the "100" and
            // "200" totals asserted next.
            gm.select_bet_amount(10);
            gm.click_place_bet(1);
            gm.click_place_bet(2);
            gm.click_place_bet(2);
            Assert.Equal(new[] { "100", "200", "100", "200" }, new[] { gm.andar_my_Total.text, gm.bahar_my_Total.text, gm.andar_Total.text, gm.bahar_Total.text });
            Assert.Equal("700", me.mainWallet);
            Assert.Contains("andrbaharcoin@100_b", Names(gm.type_bets_transform[0]));
            other.Bet(50, 1);
            // The rival's 50 on Andar (type 1) brings the table total to 150 and adds exactly one
            // 50 chip. The test user's own Andar total stays at 100.
            RunUntil(() => gm.andar_Total.text == "150" && Names(gm.type_bets_transform[0]).Count(n => n == "andrbaharcoin@50_b") == 1);
            Assert.Equal("100", gm.andar_my_Total.text);

            // The first entry of the round's history says which side won, "1" meaning Andar.
            bool andarWon = (string)other.After("lastWinnings")[0]["isAndar"] == "1";
            // The card that ends the round is the last one dealt to the winning side, so After
            // waits for lastWinnings and then takes the latest card event.
            var matched = other.After(andarWon ? "andarCard" : "baharCard", last: true).Last;
            RunUntil(() => Face(andarWon ? gm.andarcard_new : gm.baharcard_new, 0) == "card_" + matched["cardIndexNo"]);
            Assert.Equal(trumpNo, (int)matched["cardNo"]);
            Assert.True((andarWon ? gm.andarwin_gameobject : gm.baharwin_gameobject).transform.Find("win").gameObject.activeInHierarchy);
            Assert.False((andarWon ? gm.baharwin_gameobject : gm.andarwin_gameobject).transform.Find("win").gameObject.activeSelf);
            // Worked from the 100 on Andar and 200 on Bahar: the server credits 190 if Andar wins
            // and 400 if Bahar wins. The win goes to the win wallet, and the main wallet stays at
            // 700.
            int winAmt = andarWon ? 190 : 400;
            Assert.Equal(winAmt, (int)other.After("updateWinning", Mine)["winAmt"]);
            RunUntil(() => gm.winning_amount == winAmt);
            Assert.Equal(new[] { 700, winAmt }, new[] { Wallet(GlobalGameManager.USER_ID, "mainWallet"), Wallet(GlobalGameManager.USER_ID, "winWallet") });

            // The table shows one history row per entry in lastWinnings.
            int entries = ((JArray)other.After("lastWinnings")).Count;
            RunUntil(() => gm.history_context.childCount == entries);
            RunUntil(() => gm.coins_user.text == (700 + winAmt).ToString());
            Assert.Single(gm.players_opppent_profile, s => s.userid == other.UserId.ToString()); // the round's players' list fills the seats from the first again
            string[] labels = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
            // The trump number indexes the labels from 1, so 1 shows "A" and 13 shows "K".
            Assert.Equal(labels[trumpNo - 1], gm.Last_trumps_texts[0].text);

            RunUntil(() => NetPopup(gm.users[0]) != null);
            // The popup shows the win minus the 300 staked: 190 - 300 = -110, or 400 - 300 = +100.
            Assert.Equal(andarWon ? "-110" : "+100", NetPopup(gm.users[0]).text);
            Assert.Contains(Names(gm.users[0]), n => n.StartsWith("andrbaharcoin@"));
            // After the round, the table total and the user's own total read "0" again.
            Assert.Equal(new[] { "0", "0" }, new[] { gm.andar_Total.text, gm.bahar_my_Total.text });
            Assert.False(gm.andarwin_gameobject.transform.Find("win").gameObject.activeSelf || gm.baharwin_gameobject.transform.Find("win").gameObject.activeSelf);

            int myId = GlobalGameManager.USER_ID;
            // The socket manager is kept so the test can check after exit that the same instance
            // stays on the controller, now closed.
            var left = Socket_Controller_andar_bahar.instance.socketManager;
            gm.exit();
            RunUntil(() => gamemanager_andebhr.instance == null && GlobalGameManager.instance != null);
            // Leaving the table makes the server tell the rival which user left.
            Assert.Equal(myId, (int)other.After("leaveUser")["userId"]);
            Assert.Same(left, Socket_Controller_andar_bahar.instance?.socketManager);
            Assert.False(left.Socket.IsOpen);

            // Back in the lobby: the round on Andar Bahar's board and in the game history.
            var menu = MainMenuController.instance;
            // Lobby buttons ignore events while locked, so each HandleUiEvents call waits for the
            // lock to clear.
            RunUntil(() => LobbyTests.Shown(ScreenType.MAIN_MENU) && !menu.IsButtonLock());
            menu.HandleUiEvents(MainMenuButtonEvent.LEADERBOARD);
            RunUntil(() => UnityEngine.Object.FindObjectOfType<LeaderboardScreen>() is LeaderboardScreen b && b.global_data != null);
            var board = UnityEngine.Object.FindObjectOfType<LeaderboardScreen>();
            // Filter 2 selects the board that holds this round. The test user's row is the single
            // row with its Outline enabled, and it shows the win amount.
            board.filter(2);
            Player.Frame();
            Assert.Equal(winAmt.ToString(), board.container.Cast<Transform>().Single(r => r.GetComponent<Outline>().enabled).Find("winnings").GetComponent<Text>().text);
            RunUntil(() => !menu.IsButtonLock());
            menu.HandleUiEvents(MainMenuButtonEvent.Transaction);
            // The transaction screen first fills its transaction list with one row. The history
            // needs the loading screens to be gone before it can be opened.
            RunUntil(() => PlayerProfileManager.instance && PlayerProfileManager.instance.transactionDataContainer.childCount == 1 && !LobbyTests.Shown(ScreenType.LOADING));
            var profile = PlayerProfileManager.instance;
            RunUntil(() => !profile.loadingScreen.activeSelf);
            // The arrow button with false switches the profile to the game-history list, which
            // holds the single round.
            profile.OnClickOnArrowButtons(false);
            RunUntil(() => profile.gameHistoryContainer.childCount == 1);
            // The bet value is the 300 staked in total, and the result line carries the win
            // amount, for example "Win\n(+190)".
            Assert.Equal(("ANDARBAHAR", "300", $"Win\n(+{winAmt})"), (profile.gameHistoryContainer.GetChild(0).Find("gametype").GetComponent<Text>().text,
                profile.gameHistoryContainer.GetChild(0).Find("betvalue").GetComponent<Text>().text, profile.gameHistoryContainer.GetChild(0).Find("winloss").GetComponent<Text>().text));
        }

        /// <summary>
        /// Dragon vs Tiger round: 100 each on Dragon, Tie and Tiger (types 1 to 3) leaves 700.
        /// </summary>
        [Fact]
        public void Dragon_tiger_seats_takes_bets_shows_both_cards_and_the_winner_pays_and_keeps_history()
        {
            var other = Seat(DragonTigerPort, 1000);
            var me = SignIn(1000);
            var gm = Enter<Dragon_gamemanager>(m => m.dragonvstiger_gameicon, gameassetsdownloadlist.dragonvstiger);
            RunUntil(() => gm.coins_user.text == "1000" && gm.total_tiger.text == "0");
            Assert.Contains(gm.players_opppent_profile, s => s.userid == other.UserId.ToString() && s.name_txt.text == other.Name);

            NextBettingWindow(gm.PlaceBet_time_txt);
            other.Mark();
            gm.select_bet_amount(100);
            for (int type = 1; type <= 3; type++) gm.click_place_bet(type);
            Assert.Equal(new[] { "100", "100", "100" }, gm.Total_mybet_Text.Select(t => t.text));
            Assert.Equal("700", me.mainWallet);
            // Type 3 is Tiger. The rival's 50 makes its total 150, and its chip lands on the third
            // bet area. This table uses the "7updowncoin" chip names.
            other.Bet(50, 3);
            RunUntil(() => gm.total_tiger.text == "150" && Names(gm.type_bets_transform[2]).Contains("7updowncoin@50_b"));
            Assert.Equal(new[] { "100", "100" }, new[] { gm.total_dragon.text, gm.total_tia.text });

            var cards = other.After("winCardNo");
            int dragon = (int)cards[0], tiger = (int)cards[1];
            // Ranks ignore suit: (card-1)%13. Cards 26 and 1 give ranks 12 and 0, so Dragon wins
            // with 200. Cards 13 and 39 both give rank 12, a tie paying 900.
            int dragonRank = (dragon - 1) % 13, tigerRank = (tiger - 1) % 13;
            var (winner, banner, winAmt) = dragonRank > tigerRank ? (gm.Dragon_Win_contaxt, "Dragon_Win", 200)
                : dragonRank < tigerRank ? (gm.Tiger_Win_contaxt, "Tiger_Win", 200) : (gm.Tia_Win_contaxt, "Tia_Win", 900);
            // Index 1 on each side is the dealt card's child.
            RunUntil(() => Face(gm.Dragon_side_card_transform, 1) == "card_" + dragon && Face(gm.Tiger_side_card_transform, 1) == "card_" + tiger);
            Assert.Contains(banner, Names(winner));
            Assert.Equal(winAmt, (int)other.After("updateWinning", Mine)["winAmt"]);
            RunUntil(() => gm.winning_amount == winAmt);

            var history = (JArray)other.After("lastCards");
            // The newest history entry holds both cards' ranks counted from 1.
            Assert.Equal(new[] { dragonRank + 1, tigerRank + 1 }, history[0]["cardNo"].Select(v => (int)v));
            // The newest history row's prefab follows the winner, so its name starts with that
            // side's history prefab name.
            string first = banner == "Dragon_Win" ? "dragon_history_prefav" : banner == "Tiger_Win" ? "Tiger_history_prefav" : "Tia_history_prefav";
            RunUntil(() => gm.history_context.childCount == history.Count && gm.history_context.GetChild(0).name.StartsWith(first));
            // The players' list that closes the round fills the seats from the first again.
            Player.Run(0.5f);
            Assert.Single(gm.players_opppent_profile, s => s.userid == other.UserId.ToString());

            RunUntil(() => NetPopup(gm.users[0]) != null);
            // The net is the payout minus the 300 staked: 900 - 300 = +600 on a tie, otherwise 200
            // - 300 = -100.
            Assert.Equal(winAmt == 900 ? "+600" : "-100", NetPopup(gm.users[0]).text);
            Assert.Contains(Names(gm.users[0]), n => n.StartsWith("7updowncoin@"));
            // The round ends with every chip cleared from the three bet areas.
            RunUntil(() => !gm.type_bets_transform.SelectMany(Names).Any(n => n.StartsWith("7updowncoin")));

            int myId = GlobalGameManager.USER_ID;
            gm.exit();
            RunUntil(() => Dragon_gamemanager.instance == null && GlobalGameManager.instance != null);
            Assert.Equal(myId, (int)other.After("leaveUser")["userId"]);
        }

        /// <summary>
        /// 7 up down round: 100 each on Below, Exact 7 and Above 7 (types 1 to 3) leaves 700 of
        /// 1000.
        /// </summary>
        [Fact]
        public void Seven_up_down_seats_takes_bets_rolls_the_dice_shows_the_banner_pays_and_leaves()
        {
            var other = Seat(SevenUpDownPort, 1000);
            var me = SignIn(1000);
            var gm = Enter<gamemanager_7updown>(m => m.sevenupdown_gameicon, gameassetsdownloadlist.sevenupdown);
            RunUntil(() => gm.coins_user.text == "1000" && gm.above7_total.text == "0");
            Assert.Contains(gm.players_opppent_profile, s => s.userid == other.UserId.ToString() && s.name_txt.text == other.Name);
            // The dice use the shared material held by GlobalGameManager.
            Assert.Same(GlobalGameManager.instance.sevenupdownmaterial, gm.dice1_mesh.material);

            NextBettingWindow(gm.PlaceBet_time_txt);
            other.Mark();
            gm.select_bet_amount(10);
            for (int type = 1; type <= 3; type++) gm.click_place_bet(type);
            Assert.Equal(new[] { "100", "100", "100" }, gm.Total_mybet_Text.Select(t => t.text));
            Assert.Equal("700", me.mainWallet);
            // Type 3 is Above 7, whose total becomes 100 + 50.
            other.Bet(50, 3);
            RunUntil(() => gm.above7_total.text == "150");

            var dice = other.After("winDiceNo");
            int sum = (int)dice[0] + (int)dice[1];
            // Worked cases: 3+4 = 7 pays 500 under the Exact 7 banner, 6+2 = 8 pays 200 under
            // Above 7, and 1+5 = 6 pays 200 under Below 7.
            var (area, banner, winAmt) = sum == 7 ? (gm.Exact_7_win, "Exact_7_Win", 500) : sum > 7 ? (gm.Above_7_win, "Above_7_Win", 200) : (gm.Below_7_win, "Below_7_Win", 200);
            RunUntil(() => Names(area).Any(n => n.StartsWith(banner)));
            // Each die's animator ends in the state named after its face, for example "Dice4".
            Assert.True(gm.dice_1_animation.GetCurrentAnimatorStateInfo(0).IsName("Dice" + (int)dice[0]));
            Assert.True(gm.dice_2_animation.GetCurrentAnimatorStateInfo(0).IsName("Dice" + (int)dice[1]));
            Assert.Equal(winAmt, (int)other.After("updateWinning", Mine)["winAmt"]);
            RunUntil(() => gm.winning_amount == winAmt);
            RunUntil(() => gm.coins_user.text == (700 + winAmt).ToString());
            Assert.Single(gm.players_opppent_profile, s => s.userid == other.UserId.ToString()); // the round's players' list fills the seats from the first again

            RunUntil(() => NetPopup(gm.users[0]) != null);
            // The net is the payout minus 300: 500 - 300 = +200 on exactly 7, otherwise -100.
            Assert.Equal(winAmt == 500 ? "+200" : "-100", NetPopup(gm.users[0]).text);
            Assert.Contains(Names(gm.users[0]), n => n.StartsWith("7updowncoin@"));
            // The banner and all chips are gone before the wallets are read. The win is in the win
            // wallet, and the main wallet stays at 700.
            RunUntil(() => !Names(area).Any(n => n.StartsWith(banner)) && !gm.type_bets_transform.SelectMany(Names).Any(n => n.StartsWith("7updowncoin")));
            Assert.Equal(new[] { 700, winAmt }, new[] { Wallet(GlobalGameManager.USER_ID, "mainWallet"), Wallet(GlobalGameManager.USER_ID, "winWallet") });

            int myId = GlobalGameManager.USER_ID;
            var left = socket_controller_7updown.instance.socketManager;
            gm.exit();
            RunUntil(() => gamemanager_7updown.instance == null && GlobalGameManager.instance != null);
            Assert.Equal(myId, (int)other.After("leaveUser")["userId"]);
            Assert.Same(left, socket_controller_7updown.instance?.socketManager);
            Assert.False(left.Socket.IsOpen);
        }

        /// <summary>
        /// Runs once for Andar Bahar and once for 7 up down. Both expose the same handles, so the
        /// rest of the test does not depend on the game.
        /// </summary>
        [Theory]
        [InlineData("andarbahar")]
        [InlineData("7updown")]
        public void A_lost_connection_reconnects_to_the_same_seat_and_bets_go_on(string game)
        {
            bool ab = game == "andarbahar";
            var other = Seat(ab ? AndarBaharPort : SevenUpDownPort, 1000);
            SignIn(1000);
            Text countdown, coins, total;
            Func<SocketManager> socket;
            Func<SocketState> socketState;
            Func<string> table;
            Action bet;
            if (ab)
            {
                var gm = Enter<gamemanager_andebhr>(m => m.andarbahar_gameicon, gameassetsdownloadlist.andarbahar);
                var sc = Socket_Controller_andar_bahar.instance;
                (countdown, coins, total, bet) = (gm.PlaceBet_time_txt, gm.coins_user, gm.bahar_Total, () => gm.click_place_bet(2));
                (socket, socketState, table) = (() => sc.socketManager, sc.GetSocketState, sc.GetTableId);
            }
            else
            {
                var gm = Enter<gamemanager_7updown>(m => m.sevenupdown_gameicon, gameassetsdownloadlist.sevenupdown);
                var sc = socket_controller_7updown.instance;
                (countdown, coins, total, bet) = (gm.PlaceBet_time_txt, gm.coins_user, gm.Exact7_total, () => gm.click_place_bet(2));
                (socket, socketState, table) = (() => sc.socketManager, sc.GetSocketState, sc.GetTableId);
            }
            // An empty table id means the table has not been joined yet, so the connection is cut
            // only after seating.
            RunUntil(() => table() != "" && coins.text == "1000" && total.text == "0");
            var lost = socket();
            // Blanking the coins text makes the later "1000" prove that the wallet was sent again
            // after reconnecting.
            coins.text = "";
            // Closing the manager imitates a dropped connection. The controller must then build a
            // new manager, which is why the next check compares instances.
            lost.Close();

            Player.FixedDelta = 0; // the reconnect waits in real seconds
            RunUntil(() => socketState() == SocketState.Game_Running && coins.text == "1000", 20f);
            Assert.NotSame(lost, socket());
            Assert.True(socket().Socket.IsOpen);

            NextBettingWindow(countdown);
            other.Mark();
            bet();
            // The rival hears the reconnected user's bet of 100 at the same table, and the main
            // wallet drops from 1000 to 900.
            Assert.Equal(100, (int)other.After("currentBet", Mine)["betAmt"]);
            Assert.Equal(900, Wallet(GlobalGameManager.USER_ID, "mainWallet"));
        }

        /// <summary>
        /// Checks the limits on betting. The rival has only 40, and the test user has 95 main and
        /// 20 bonus.
        /// </summary>
        [Fact]
        public void Bets_need_the_betting_window_and_the_balance_and_the_bonus_covers_a_tenth()
        {
            var other = Seat(AndarBaharPort, 40);
            var me = SignIn(95, 0, 20);
            var gm = Enter<gamemanager_andebhr>(m => m.andarbahar_gameicon, gameassetsdownloadlist.andarbahar);
            RunUntil(() => gm.coins_user.text == "95" && gm.andar_my_Total.text == "0");

            // The countdown text is hidden outside the betting window. A tap there must change
            // neither the total nor the wallet.
            RunUntil(() => !gm.PlaceBet_time_txt.gameObject.activeSelf, 20f);
            gm.click_place_bet(1);
            Assert.Equal("0", gm.andar_my_Total.text);
            Assert.Equal("95", me.mainWallet);

            NextBettingWindow(gm.PlaceBet_time_txt);
            other.Mark();
            // At this bet amount the bet is over what the user can pay, so it is refused with the
            // message and the total stays at "0".
            gm.select_bet_amount(20);
            gm.click_place_bet(1);
            Assert.True(gm.message_pnl.activeSelf);
            Assert.Equal("insufficient balance.", gm.message_txt.text);
            Assert.Equal("0", gm.andar_my_Total.text);

            gm.select_bet_amount(10);
            gm.click_place_bet(1);
            Assert.Equal("100", gm.andar_my_Total.text);
            // The rival's 50 is more than its 40, so only the 40 bet goes through. That 40 is the
            // first currentBet about the rival since the mark.
            other.Bet(50, 2);
            other.Bet(40, 2);
            Assert.Equal(100, (int)other.After("currentBet", Mine)["betAmt"]);
            Assert.Equal(40, (int)other.After("currentBet", d => (int)d["userId"] == other.UserId)["betAmt"]);
            // Of the 100 bet, the bonus pays a tenth: 20 - 10 leaves 10, and main pays 90: 95 - 90
            // leaves 5.
            Assert.Equal(new[] { 5, 0, 10 }, new[] { "mainWallet", "winWallet", "bonus" }.Select(w => Wallet(GlobalGameManager.USER_ID, w)));
            Assert.Equal(0, Wallet(other.UserId, "mainWallet"));
            gm.exit();
            RunUntil(() => gamemanager_andebhr.instance == null && GlobalGameManager.instance != null);

            // A new user with 500 main signs in. The 7 up down bet at this amount is refused, and
            // the main wallet is left untouched.
            var seven = SignIn(500);
            var gm7 = Enter<gamemanager_7updown>(m => m.sevenupdown_gameicon, gameassetsdownloadlist.sevenupdown);
            string wallet = seven.mainWallet;
            gm7.select_bet_amount(100);
            gm7.click_place_bet(3);
            Assert.Equal("insufficient balance.", gm7.message_txt.text);
            Assert.Equal(wallet, seven.mainWallet);
        }

        [Fact]
        public void Results_show_the_card_of_its_index_the_higher_rank_and_the_dice_sum()
        {
            // The three managers are instantiated from their prefabs without a server, so their
            // result methods can be called directly.
            SceneManager.LoadScene(0);
            Player.Frame();
            var ab = UnityEngine.Object.Instantiate(Scenery.Prefab("andarbahar", new[] { "gamemanager_andebhr" })).GetComponent<gamemanager_andebhr>();
            var dt = UnityEngine.Object.Instantiate(Scenery.Prefab("dragon", new[] { "Dragon_gamemanager" })).GetComponent<Dragon_gamemanager>();
            var seven = UnityEngine.Object.Instantiate(Scenery.Prefab("sevenupdown", new[] { "gamemanager_7updown" })).GetComponent<gamemanager_7updown>();
            Player.Frame();

            ab.ResetData();
            // Sets trump number 1 shown as card_1. Andar's card 40 has number 1 = (40-1)%13+1, so
            // it matches the trump, while Bahar's card 52 (number 13) does not.
            ab.settrumpcard(1, 1);
            Assert.Equal("card_1", ab.Joker_img.sprite.name);
            ab.StartCoroutine(ab.add_bahat_card(52, 13));
            ab.StartCoroutine(ab.add_andar_card(40, 1));
            // The card coroutines need running frames before their sprites and the win marker
            // appear.
            Player.Run(1f);
            Assert.Equal("card_52", ab.baharcard_new.GetChild(0).GetComponent<Image>().sprite.name);
            Assert.Equal("card_40", ab.andarcard_new.GetChild(0).GetComponent<Image>().sprite.name);
            Assert.False(ab.baharwin_gameobject.transform.Find("win").gameObject.activeSelf);
            Assert.True(ab.andarwin_gameobject.transform.Find("win").gameObject.activeSelf);

            // Each call shows one banner: cards 26 and 1 give ranks 12 and 0 (Dragon), 13 and 39
            // both rank 12 (Tie), and 14 and 2 give ranks 0 and 1 (Tiger).
            SetCardValue(dt, 26, 1);
            Assert.Equal(new[] { "Dragon_Win" }, Names(dt.Dragon_Win_contaxt));
            SetCardValue(dt, 13, 39);
            Assert.Equal(new[] { "Tia_Win" }, Names(dt.Tia_Win_contaxt));
            SetCardValue(dt, 14, 2);
            Assert.Equal(new[] { "Tiger_Win" }, Names(dt.Tiger_Win_contaxt));
            // After the last pair has been dealt, the Dragon side shows card 14.
            Player.Run(1f);
            Assert.Equal("card_14", dt.Dragon_side_card_transform.GetChild(1).GetComponent<Image>().sprite.name);

            // One case per area: 3+4 is exactly 7, 6+2 is above, and 1+5 is below.
            foreach (var (dice, area) in new[] { (new float[] { 3, 4 }, seven.Exact_7_win), (new float[] { 6, 2 }, seven.Above_7_win), (new float[] { 1, 5 }, seven.Below_7_win) })
            {
                seven.oNDICE_RESULT(dice);
                // Six seconds let the dice roll finish, after which exactly one banner child is in
                // the matching area.
                Player.Run(6f);
                Assert.Equal(1, area.childCount);
            }

            // Others' chips still on the table fly to the seats, some with a random loss popup (this seed gives some on both tables): "-" and the amount.
            seven.ResetData();
            // The fixed seed makes the random loss popups repeatable. Each manager gets twenty
            // bets of 10 of type 1 from seat 1.
            UnityEngine.Random.InitState(1);
            for (int i = 0; i < 20; i++) { ab.StartCoroutine(ab.onplacebet(1, 10, 1)); seven.StartCoroutine(seven.onplacebet(1, 10, 1)); }
            Player.Run(1f);
            ab.ResetData();
            seven.ResetData();
            var losses = ab.players_opppent_profile.Concat(seven.players_opppent_profile).SelectMany(s => s.transform.Cast<Transform>())
                .Where(c => c.name.StartsWith("win_amount_animation") && c.Find("Text").GetComponent<Text>().color == Color.red).Select(c => c.Find("Text").GetComponent<Text>().text);
            // Some red loss popups exist, and none of their texts starts with a doubled minus
            // sign.
            Assert.Equal(new[] { true, false }, new[] { losses.Any(), losses.Any(t => t.StartsWith("--")) });
        }

        /// <summary>The Dragon_socket_controller's winCardNo handler hands the two cards to set_card_value (internal).</summary>
        static void SetCardValue(Dragon_gamemanager dt, float dragon, float tiger)
            => typeof(Dragon_gamemanager).GetMethod("set_card_value", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dt, new object[] { new List<float> { dragon, tiger } });

        /// <summary>Another player at a bet table, on a socket of its own (a second device): it joins, bets, and keeps what it hears.</summary>
        internal sealed class TablePlayer
        {
            /// <summary>
            /// Only these event names are recorded. Any other event the table sends is not kept in
            /// heard.
            /// </summary>
            static readonly string[] Events = { "playerObject", "resetData", "waitingCountdown", "currentBet", "updateWinning", "leaveUser", "TrumpCard", "andarCard", "baharCard", "lastWinnings", "lastTrumpCards", "winCardNo", "lastCards", "winDiceNo", "winningResult", "cashout_history", "winType", "winNo" };
            readonly SocketManager manager;
            /// <summary>
            /// Every recorded event, in arrival order, with its first argument converted to a
            /// JToken, or null when the event carries no argument.
            /// </summary>
            readonly List<(string name, JToken data)> heard = new List<(string, JToken)>();
            /// <summary>
            /// Index into heard where After starts looking. It is 0 until Mark is called.
            /// </summary>
            int mark;
            public readonly int UserId;
            public readonly string Name;

            public TablePlayer(int port, int userId, string name)
            {
                (UserId, Name) = (userId, name);
                // AutoConnect is off so every handler is registered before Open. Reconnection is
                // off, so a dropped rival stays gone.
                manager = new SocketManager(new Uri($"http://game-server.example:{port}/socket.io/"), new SocketOptions { AutoConnect = false, Reconnection = false });
                // On each connect, the rival joins the room under its user id, sent as a string.
                manager.Socket.On(SocketIOEventTypes.Connect, (s, p, a) => s.Emit("joinRoom", new Dictionary<string, object> { ["userId"] = "" + userId }));
                // The payload is encoded back to JSON and parsed, so tests can index it like the
                // server's JSON.
                foreach (var e in Events) manager.Socket.On(e, (s, p, a) => heard.Add((e, a.Length > 0 ? JToken.Parse(BestHTTP.JSON.Json.Encode(a[0])) : null)));
                manager.Open();
                // Construction blocks until the table has sent this player's object, that is until
                // the rival is seated.
                RunUntil(() => heard.Any(h => h.name == "playerObject"));
            }

            /// <summary>
            /// All values go as strings with an empty table id. The reply reaches heard as a
            /// currentBet event only if the server accepts the bet.
            /// </summary>
            public void Bet(int amount, int type) => manager.Socket.Emit("placingBet", new Dictionary<string, object>
                { ["tableId"] = "", ["betamt"] = "" + amount, ["bettype"] = "" + type, ["userId"] = "" + UserId });

            /// <summary>
            /// The latest such event regardless of the mark. Enumerable.Last throws if none was
            /// heard.
            /// </summary>
            public JToken Last(string name) => heard.Last(h => h.name == name).data;

            /// <summary>From now on After looks at what is heard next.</summary>
            public void Mark() => mark = heard.Count;

            /// <summary>Waits for the first such event heard since the mark (that passes where); last: the latest, once the round's history is heard.</summary>
            public JToken After(string name, Func<JToken, bool> where = null, bool last = false)
            {
                IEnumerable<JToken> Found() => heard.Skip(mark).Where(h => h.name == name && (where == null || where(h.data))).Select(h => h.data);
                // Times out after 30 seconds. With last set, it also waits for the round's
                // lastWinnings after the mark, so the final event of that name is the one
                // returned.
                RunUntil(() => Found().Any() && (!last || heard.Skip(mark).Any(h => h.name == "lastWinnings")), 30f);
                // Without last, this returns the earliest match since the mark.
                return last ? Found().Last() : Found().First();
            }
        }
    }
}
