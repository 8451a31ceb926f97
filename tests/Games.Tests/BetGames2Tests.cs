using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BestHTTP.SocketIO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static Games.Tests.BetGamesTests;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    /// <summary>Aviator, car roulette, spin to win and dream catcher against the stand-in server's bet tables.</summary>
    public class BetGames2Tests : StandInTest
    {
        const int AviatorPort = 3009, CarPort = 3010, SpinPort = 3011, DreamPort = 3008;

        /// <summary>
        /// int.Parse throws when ROUND_SECONDS is unset, so the aviator test needs it set to the
        /// length of the server's betting countdown.
        /// </summary>
        static int RoundSeconds => int.Parse(Environment.GetEnvironmentVariable("ROUND_SECONDS"));

        /// <summary>
        /// Turns a label such as "2.25x" into 2.25, parsed with the invariant culture so a
        /// comma-decimal locale reads it the same way.
        /// </summary>
        static float Multiplier(Text label) => float.Parse(label.text.TrimEnd('x'), CultureInfo.InvariantCulture);

        [Fact]
        public void Aviator_takes_two_slots_cancels_cashes_one_out_before_the_crash_and_loses_the_other()
        {
            var other = Seat(AviatorPort, 1000);
            SignIn(1000);
            var gm = Enter<aviator_gamemanager>(m => m.Aviator_gameicon, gameassetsdownloadlist.Aviator);
            RunUntil(() => gm.coins_user.text == "1000");
            int me = GlobalGameManager.USER_ID;

            // A stake set by bet_500_click and then plus must be refused: the message shows and
            // slot 1's cancel button stays hidden.
            gm.bet_500_click(gm.Text_bettext_1);
            gm.plus(gm.Text_bettext_1);
            RunUntil(() => gm.loading_pnl.activeSelf, 30f);
            gm.click_place_bet1(gm.Text_bettext_1);
            Assert.Equal("insufficient balance.", gm.message_txt.text);
            Assert.False(gm.cancelbuttons[0].gameObject.activeSelf);

            // A flight under 1.20x leaves no room to cash out at 1.1x, so such rounds are skipped;
            // five of them in a row fail the test.
            for (int round = 0; ; round++)
            {
                Assert.True(round < 5, "no flight above 1.20x in five rounds");
                other.Mark();
                // A waitingCountdown equal to the full RoundSeconds marks the start of a fresh
                // betting window, so the bets below land in one round.
                other.After("waitingCountdown", d => (int)d == RoundSeconds);
                other.Mark();
                RunUntil(() => gm.loading_pnl.activeSelf);
                int before = Wallet(me, "mainWallet");
                // Slot 1 takes 100 and slot 2 takes 50, and slot 2 is cancelled at once. Only 100
                // leaves the balance (1000 → 900). Re-placing slot 2 takes it to 850, and the
                // server must see the 50.
                gm.bet_100_click(gm.Text_bettext_1);
                gm.click_place_bet1(gm.Text_bettext_1);
                gm.bet_50_click(gm.Text_bettext_2);
                gm.click_place_bet2(gm.Text_bettext_2);
                Assert.True(gm.cancelbuttons[1].gameObject.activeSelf);
                gm.click_Cancel2(gm.Text_bettext_2);
                RunUntil(() => gm.coins_user.text == (before - 100).ToString());
                gm.click_place_bet2(gm.Text_bettext_2);
                Assert.Equal(50, (int)other.After("currentBet", d => Mine(d) && (int)d["betAmt"] == 50)["betAmt"]);
                RunUntil(() => gm.coins_user.text == (before - 150).ToString());
                // The history rows that carry a bet label list this round's two stakes, slot 1
                // first.
                Assert.Equal(new[] { "100", "50" }, gm.history_context.Cast<Transform>().Select(r => r.Find("bet/Text").GetComponent<Text>().text).Where(t => t != "").Take(2));

                // The crash value is read before the flight, and the strip's first entry is kept,
                // so the strip's update can be told apart from its old contents.
                float crash = (float)other.After("winningResult");
                var previousFirst = gm.smallhistory_context.childCount > 0 ? gm.smallhistory_context.GetChild(0) : null;
                RunUntil(() => gm.cashout[0].gameObject.activeSelf && gm.xvalues.gameObject.activeSelf, 20f);
                if (crash < 1.2f)
                {
                    RunUntil(() => gm.fluw_away_txt.gameObject.activeSelf, 30f);
                    continue;
                }
                // The cashout label shows the 100 stake times the multiplier with two decimals,
                // e.g. 1.13x gives "CASH OUT\n113.00₹".
                RunUntil(() => Multiplier(gm.xvalues) >= 1.1f);
                float multi = Multiplier(gm.xvalues);
                Assert.Equal("CASH OUT\n" + (100 * multi).ToString("0.00") + "₹", gm.cashout[0].transform.GetChild(0).GetComponent<Text>().text);
                gm.click_Cashout1(gm.Text_bettext_1);
                var cashed = other.After("cashout_history", Mine);
                Assert.Equal(multi, (float)cashed["multi"], 2);
                // The float goes through decimal to keep its short decimal form before flooring.
                // 1.13f as a double is 1.12999999…, which ×100 floors to 112; through decimal it
                // is 1.13, giving 113. The 1e-9 absorbs any remaining rounding.
                int paid = (int)Math.Floor(100 * (double)(decimal)(float)cashed["multi"] + 1e-9);
                Assert.Equal(paid, (int)cashed["cashout"]);
                // The cashed round's row shows the multiplier the server reported, with an "x"
                // suffix.
                RunUntil(() => gm.history_context.Cast<Transform>().Any(r => r.Find("multi/Text").GetComponent<Text>().text == cashed["multi"] + "x"));
                // Cashing out slot 1 hides only its own button; slot 2's bet is still flying.
                Assert.False(gm.cashout[0].gameObject.activeSelf);
                Assert.True(gm.cashout[1].gameObject.activeSelf);

                RunUntil(() => gm.fluw_away_txt.gameObject.activeSelf, 30f);
                // After the crash the big label holds the crash value, and slot 2's unclaimed
                // cashout disappears.
                Assert.Equal(crash.ToString("F2", CultureInfo.InvariantCulture) + "x", gm.xvalues.text);
                Assert.False(gm.cashout[1].gameObject.activeSelf);
                Assert.Equal(paid, (int)other.After("updateWinning", Mine)["winAmt"]);
                RunUntil(() => gm.winning_amount == paid);
                // The payout may land in either wallet, so the two are summed, e.g. 1000 − 150 +
                // 113 = 963.
                Assert.Equal(before - 150 + paid, Wallet(me, "mainWallet") + Wallet(me, "winWallet"));
                var history = (JArray)other.After("lastWinnings");
                // With 20 rounds or more behind, the strip already held 20 entries before this round's list came.
                RunUntil(() => gm.smallhistory_context.childCount == Math.Min(20, history.Count) && gm.smallhistory_context.GetChild(0) != previousFirst);
                // The newest strip entry comes first and shows this round's crash.
                Assert.Equal(crash.ToString("F2", CultureInfo.InvariantCulture) + "x", gm.smallhistory_context.GetChild(0).Find("Text").GetComponent<Text>().text);
                break;
            }

            // Leaving must return to the main menu, tear down the game manager and tell the server
            // this user left.
            gm.exit();
            RunUntil(() => MainMenuController.instance != null && aviator_gamemanager.instance == null);
            Assert.Equal(me, (int)other.After("leaveUser")["userId"]);
        }

        [Fact]
        public void Car_roulette_takes_bets_on_the_brands_stops_on_the_win_type_pays_and_keeps_history()
        {
            var other = Seat(CarPort, 1000);
            var me = SignIn(1000);
            var gm = Enter<carroulette_Gamemanager>(m => m.Car_roulette_gameicon, gameassetsdownloadlist.car_roulette);
            RunUntil(() => gm.coins_user.text == "1000" && gm.global_total_bet.text == "0");

            // One click of 100 on brand 1 is refused; the ten-coin amount is then placed once on
            // each of the eight brands.
            NextBettingWindow(gm.PlaceBet_time_txt);
            gm.select_bet_amount(100);
            gm.click_place_bet(1);
            Assert.Equal("insufficient balance.", gm.message_txt.text);
            gm.select_bet_amount(10);
            other.Mark();
            for (int type = 1; type <= 8; type++) gm.click_place_bet(type);
            // After one click per brand, each brand's own total reads 100, the table reads 800 and
            // the wallet 1000 − 800 = 200.
            Assert.Equal(Enumerable.Repeat("100", 8), gm.Total_mybet_Text.Select(t => t.text));
            Assert.Equal(new[] { "800", "200" }, new[] { gm.global_total_bet.text, me.mainWallet });
            // The other player's 50 on brand 3 ("lam", index 2) raises that brand's total to 150
            // and shows a 50 chip there.
            other.Bet(50, 3);
            RunUntil(() => gm.total_lam.text == "150" && Names(gm.type_bets_transform[2]).Contains("7updowncoin@50_b"));

            int win = (int)other.After("winType");
            // The payout is the 100 stake times the winning brand's multiplier, e.g. win 2 pays
            // 100 × 40 = 4000.
            int winAmt = 100 * new[] { 20, 40, 30, 10, 5, 5, 5, 5 }[win - 1];
            RunUntil(() => Names(gm.type_bets_transform[win - 1]).Contains("_win_"), 20f);
            Assert.True(gm.type_bets_transform[win - 1].Find("active").gameObject.activeSelf);
            // Logo names follow brand order, so only the winning brand's logo has its active child
            // shown.
            Assert.Equal(new[] { "mes", "fer", "lam", "per", "bmw", "mer", "jag", "lan" }[win - 1], gm.animation_carslogos.Single(l => l.transform.Find("active").gameObject.activeSelf).name);
            Assert.Equal(winAmt, (int)other.After("updateWinning", Mine)["winAmt"]);
            RunUntil(() => gm.winning_amount == winAmt);
            var history = (JArray)other.After("lastWinnings");
            // The first history entry shows the winning brand's image, and the list length matches
            // the server's lastWinnings.
            RunUntil(() => gm.history_context.childCount == history.Count && gm.history_context.GetChild(0).GetComponent<Image>().sprite == gm.history_images[win - 1]);
            RunUntil(() => gm.coins_user.text == (200 + winAmt).ToString());

            RunUntil(() => NetPopup(gm.users[0]) != null, 20f);
            // The net popup is the payout minus the 800 staked, signed. Win 4 gives 1000 − 800 =
            // "+200"; win 5 gives 500 − 800 = "-300".
            Assert.Equal((winAmt > 800 ? "+" : "-") + Math.Abs(winAmt - 800), NetPopup(gm.users[0]).text);
            // Chips fly to the player's seat and are then cleared from every brand, along with the
            // win marker.
            Assert.Contains(Names(gm.users[0]), n => n.StartsWith("7updowncoin@"));
            RunUntil(() => !gm.type_bets_transform.SelectMany(Names).Any(n => n.StartsWith("7updowncoin") || n == "_win_"));

            int myId = GlobalGameManager.USER_ID;
            gm.exit();
            RunUntil(() => MainMenuController.instance != null && carroulette_Gamemanager.instance == null);
            Assert.Equal(myId, (int)other.After("leaveUser")["userId"]);
        }

        [Fact]
        public void Spin_to_win_bets_on_numbers_undoes_doubles_clears_spins_to_the_number_pays_and_keeps_history()
        {
            var other = Seat(SpinPort, 1000);
            SignIn(1000);
            // Spin to win opens from the menu button straight into scene 8; the test waits until
            // the socket has a table id.
            MainMenuController.instance.HandleUiEvents(MainMenuButtonEvent.Spin2win);
            RunUntil(() => SceneManager.GetActiveScene().buildIndex == 8 && spin_gamemanager_all.instance != null);
            var gm = spin_gamemanager_all.instance;
            var wheel = WheelRotation.instance;
            RunUntil(() => gm.coins_user_2.text == "1000" && Spin_SocketController.instance.GetTableId() != "");

            NextBettingWindow(gm.PlaceBet_time_txt, "{0}");
            gm.select_bet_amount(100);
            gm.click_place_bet(1);
            Assert.Equal("insufficient balance.", gm.message_txt.text);
            gm.select_bet_amount(10);
            other.Mark();
            // 100 goes on 3 and on 7. Undo takes back 7 and double doubles 3, so 3 holds two 100
            // chips, 1 and 7 hold none, and the wallet shows 1000 − 200 = 800.
            gm.click_place_bet(3);
            gm.click_place_bet(7);
            gm.remove_recent_bet();
            gm.double_bet_bets();
            Player.Frame();
            Assert.Equal(new[] { 0, 2, 0 }, new[] { 1, 3, 7 }.Select(n => Names(gm.type_bets_transform[n]).Count(c => c == "andrbaharcoin@100_b")));
            RunUntil(() => gm.coins_user_2.text == "800");
            // Clear refunds every bet, including the new one on 9, and leaves no chips on the
            // table.
            gm.click_place_bet(9);
            gm.clear_bets();
            RunUntil(() => gm.coins_user_2.text == "1000");
            Assert.Empty(gm.type_bets_transform.SelectMany(Names));
            // One bet on each of the ten numbers stakes 10 × 100, all 1000 coins.
            for (int n = 0; n < 10; n++) gm.click_place_bet(n);
            RunUntil(() => gm.coins_user_2.text == "0");

            int winNo = (int)other.After("winNo");
            RunUntil(() => !wheel.isSpin && wheel.text_anim.gameObject.activeSelf && wheel.text_anim.text == winNo.ToString(), 20f);
            // The wheel ends five turns plus the number's sector back, at −(1800 + sector). Number
            // 7 has sector −324, so it ends at −1476°, which is 324°.
            float[] sectors = { -144f, -36f, -108f, -180f, -252f, -360f, -72f, -324f, -216f, -288f };
            Assert.Equal(0, Mathf.DeltaAngle(-(1800 + sectors[winNo]), wheel.transform.eulerAngles.z), 1);
            // One of the ten 100 stakes wins and is paid 900, leaving the wallet at 900.
            Assert.Equal(900, (int)other.After("updateWinning", Mine)["winAmt"]);
            var history = (JArray)other.After("lastWinnings");
            Assert.Equal(winNo, (int)history[0]["winNo"]);
            RunUntil(() => gm.Last_trumps_texts[0].text == winNo.ToString() && gm.coins_user_2.text == "900");
            // History colours: 0 is yellow, 2, 4 and 5 are white, and every other number is black.
            Assert.Equal(winNo == 0 ? Color.yellow : new[] { 2, 4, 5 }.Contains(winNo) ? Color.white : Color.black, gm.Last_trumps_texts[0].color);
            RunUntil(() => gm.type_bets_transform.All(t => t.childCount == 0));

            int myId = GlobalGameManager.USER_ID;
            // Exceptions are counted before leaving, so any thrown during the exit or the second
            // after it fail the test.
            int thrown = Player.Exceptions.Count;
            gm.exit();
            RunUntil(() => SceneManager.GetActiveScene().buildIndex == 0 && MainMenuController.instance != null);
            Player.Run(1f);
            Assert.Empty(Player.Exceptions.Skip(thrown));
            Assert.Equal(myId, (int)other.After("leaveUser")["userId"]);
        }

        [Fact]
        public void Dream_catcher_takes_bets_on_the_segments_turns_the_wheel_to_the_result_pays_and_keeps_history()
        {
            var other = Seat(DreamPort, 1000);
            var me = SignIn(1000);
            var gm = Enter<Dreamcatcher_gamemanager>(m => m.DreamCatcher_gameicon, gameassetsdownloadlist.DreamCatcher);
            var wheel = Dream_Catcher_wheel_rotation.instance;
            RunUntil(() => gm.coins_user.text == "1000" && gm.total_bets[0].text == "0");

            NextBettingWindow(gm.PlaceBet_time_txt, "{0}");
            gm.select_bet_amount(100);
            gm.click_place_bet(1);
            Assert.Equal("insufficient balance.", gm.message_txt.text);
            gm.select_bet_amount(10);
            other.Mark();
            // One click per segment shows 100 on each of the six segments and leaves 1000 − 600 =
            // 400 in the wallet.
            for (int type = 1; type <= 6; type++) gm.click_place_bet(type);
            Assert.Equal(Enumerable.Repeat("100", 6), gm.total_MYbets.Select(t => t.text));
            Assert.Equal("400", me.mainWallet);
            // The other player's 50 on segment 6 raises its total to 150 with one 50 chip.
            other.Bet(50, 6);
            RunUntil(() => gm.total_bets[5].text == "150" && Names(gm.type_bets_transform[5]).Count(n => n == "andrbaharcoin@50_b") == 1);

            int win = (int)other.After("winNo");
            // Segment labels in order. A win pays 100 × (label + 1), e.g. "10" pays 1100, and the
            // wheel must rest at that segment's angle.
            string[] labels = { "1", "2", "5", "10", "20", "40" };
            RunUntil(() => !wheel.isSpin && wheel.text_anim.activeSelf, 20f);
            Assert.Equal(labels[win - 1], wheel.text_anim.transform.Find("Text").GetComponent<Text>().text);
            float[] sectors = { 0, 6.42f, 19.84f, 99, 165.7f, 226.5f };
            Assert.Equal(0, Mathf.DeltaAngle(sectors[win - 1], wheel.transform.eulerAngles.z), 1);
            int winAmt = 100 * (int.Parse(labels[win - 1]) + 1);
            Assert.Equal(winAmt, (int)other.After("updateWinning", Mine)["winAmt"]);
            var history = (JArray)other.After("lastWinnings");
            // The server's history numbers segments from zero, so it holds win − 1.
            Assert.Equal(win - 1, (int)history[0]["winNo"]);
            RunUntil(() => gm.history_context.childCount == history.Count && gm.coins_user.text == (400 + winAmt).ToString());
            Assert.Equal(labels[win - 1], gm.history_context.GetChild(0).Find("Text").GetComponent<Text>().text);
            Assert.Equal(wheel.colors[win - 1], gm.history_context.GetChild(0).GetComponent<Image>().color);

            if (winAmt != 600) // a win equal to the stake (the 5) shows no net popup
            {
                RunUntil(() => NetPopup(gm.users[0]) != null, 20f);
                // The net popup is the payout minus the 600 staked, e.g. label "1" pays 200, shown
                // as "-400".
                Assert.Equal((winAmt > 600 ? "+" : "-") + Math.Abs(winAmt - 600), NetPopup(gm.users[0]).text);
            }
            RunUntil(() => !gm.type_bets_transform.SelectMany(Names).Any(n => n.StartsWith("andrbaharcoin")));
            // A win equal to the stake must not show a popup even after the chips are gone.
            if (winAmt == 600) Assert.Null(NetPopup(gm.users[0]));

            int myId = GlobalGameManager.USER_ID;
            gm.exit();
            RunUntil(() => SceneManager.GetActiveScene().buildIndex == 0 && MainMenuController.instance != null && Dreamcatcher_gamemanager.instance == null);
            Assert.Equal(myId, (int)other.After("leaveUser")["userId"]);
        }

        /// <summary>A game's prefab as its bundle holds it, in scene 0 (the lobby's singletons are up).</summary>
        static T Offline<T>(params string[] components) where T : Component
        {
            // The prefab is built from the given component names and instantiated, and one frame
            // runs before the component is returned.
            var made = UnityEngine.Object.Instantiate(Scenery.Prefab(typeof(T).Name, components)).GetComponent<T>();
            Player.Frame();
            return made;
        }

        [Fact]
        public void Aviator_counts_the_multiplier_up_to_the_crash_and_a_cash_out_pays_the_stake_times_the_multiplier_shown()
        {
            SceneManager.LoadScene(0);
            Player.Frame();
            // A disabled socket controller whose manager does not auto-connect stands in for the
            // game's socket, so nothing reaches the network.
            var socket = new GameObject("socket").AddComponent<aviator_SocketController>();
            socket.enabled = false;
            socket.socketManager = new SocketManager(new Uri("http://game.example:3009/socket.io/"), new SocketOptions { AutoConnect = false });
            var gm = Offline<aviator_gamemanager>("aviator_gamemanager");
            gm.bet_100_click(gm.Text_bettext_1);

            // With these values the label reads 2.25x and a 100 stake's cashout reads 225.00.
            // Cashing out shows a popup with the multiplier and the whole-rupee payout.
            gm.updatevalue(105, 2.5f);
            Assert.Equal("2.25x", gm.xvalues.text);
            Assert.Equal("CASH OUT\n225.00₹", gm.cashout[0].transform.GetChild(0).GetComponent<Text>().text);
            gm.cashout[0].gameObject.SetActive(true);
            gm.click_Cashout1(gm.Text_bettext_1);
            var popup = gm.cashout_message_Context.Cast<Transform>().Single(c => c.name.StartsWith("cashout_message_prefab"));
            Assert.Equal(new[] { "2.25x", "You got\n225₹" }, new[] { "chasedout", "prices/Text" }.Select(p => popup.Find(p).GetComponent<Text>().text));
            Assert.False(gm.cashout[0].gameObject.activeSelf);

            Assert.False(gm.fluw_away_txt.gameObject.activeSelf);
            // With 80 the label shows the 2.50x crash value and the flew-away text appears.
            gm.updatevalue(80, 2.5f);
            Assert.Equal("2.50x", gm.xvalues.text);
            Assert.True(gm.fluw_away_txt.gameObject.activeSelf);
        }

        [Fact]
        public void The_wheels_land_on_the_sector_of_the_number_from_where_they_stopped()
        {
            SceneManager.LoadScene(0);
            Player.Frame();
            Offline<spin_gamemanager_all>("spin_gamemanager_all");
            var wheel = Offline<WheelRotation>("WheelRotation");
            // Number 7 ends at 324° and then number 2 at 108°. The second spin starts where the
            // first stopped, so the landing must not depend on the starting angle. Each spin is
            // still turning at 2 s and stopped by 4.5 s.
            foreach (var (n, angle) in new[] { (7, 324f), (2, 108f) })
            {
                wheel.ReStartWheel(n);
                Player.Run(2f);
                Assert.True(wheel.isSpin);
                Player.Run(2.5f);
                Assert.Equal((false, n.ToString()), (wheel.isSpin, wheel.text_anim.text));
                Assert.Equal(angle, Mathf.Repeat(wheel.transform.eulerAngles.z, 360), 2);
            }

            var dream = Offline<Dreamcatcher_gamemanager>("Dreamcatcher_gamemanager");
            var dreamWheel = Offline<Dream_Catcher_wheel_rotation>("Dream_Catcher_wheel_rotation");
            // Dream catcher result 5 rests at 165.7°. It shows label "20" in colour 4 and puts a
            // win object on segment 4.
            dreamWheel.ReStartWheel(5);
            Player.Run(4.5f);
            Assert.Equal(165.7f, Mathf.Repeat(dreamWheel.transform.eulerAngles.z, 360), 2);
            Assert.Equal("20", dreamWheel.text_anim.transform.Find("Text").GetComponent<Text>().text);
            Assert.Equal(dreamWheel.colors[4], dreamWheel.text_anim.GetComponent<Image>().color);
            Assert.Contains(Names(dream.type_bets_transform[4]), n => n.StartsWith("Win_Gameobject"));
        }

        [Fact]
        public void Winnings_come_back_as_the_fewest_table_chips_a_remainder_under_ten_taking_one_more()
        {
            SceneManager.LoadScene(0);
            Player.Frame();
            // Chips of 100, 100, 50, 10, 10 and 10 sit on six brands, with 200 staked and 175 won.
            var gm = Offline<carroulette_Gamemanager>("carroulette_Gamemanager");
            foreach (var (value, brand) in new[] { (100, 0), (100, 1), (50, 2), (10, 3), (10, 4), (10, 5) })
                UnityEngine.Object.Instantiate(gm.Coin_prefab, gm.type_bets_transform[brand]).name = "7updowncoin@" + value + "_b";
            gm.totalbet_amount = 200;
            gm.winning_amount = 175;
            gm.ResetData();
            // The 175 comes back as 100 + 50 + 10 + 10 = 170, and the remaining 5 takes one more
            // 10. The popup shows 175 − 200 = -25, and the rest goes to users[1].
            Assert.Equal(new[] { "100", "50", "10", "10", "10" }, Names(gm.users[0]).Where(n => n.StartsWith("7updowncoin")).Select(n => n.Split('@', '_')[1]));
            Assert.Equal(new[] { "100" }, Names(gm.users[1]).Select(n => n.Split('@', '_')[1]));
            Assert.Equal("-25", NetPopup(gm.users[0]).text);
        }

        /// <summary>Scene 8's practice spin (game_mode 1, which the casino's practice table sets): the ball runs to the
        /// drawn slot, the wheel shrinks back and WinnerWinManager settles the chips against that number.</summary>
        [Fact]
        public void The_spin_scene_practice_spin_settles_the_round_where_the_ball_lands()
        {
            // Practice mode starts with 5000 silver coins, plus one hand-made 100 chip placed
            // under an object named "Red".
            SignIn(0);
            PlayerPrefs.SetInt("game_mode", 1);
            PlayerPrefs.SetInt("silvercoin", 5000);
            MainMenuController.instance.HandleUiEvents(MainMenuButtonEvent.Spin2win);
            RunUntil(() => SceneManager.GetActiveScene().buildIndex == 8 && TableScreenManager.instance != null);
            Player.Frame();
            var table = TableScreenManager.instance;
            var ball = PlayerInnerMovement.instance;
            var chip = new GameObject("chip");
            chip.transform.SetParent(Scenery.Placeholder("Red").transform);
            MakeBet.instance.Addedlist.Add(chip);
            MakeBet.instance.amountlist.Add(100);
            PlayerPrefs.SetInt("totalbetamount", 100);

            table.spinWinButton(1);
            RunUntil(() => MakeBet.instance.Addedlist.Count == 0, 30f);
            int number = PlayerPrefs.GetInt("casinoNo");
            Assert.Same(ball.target[number].transform, ball.transform.parent);
            // The eighteen red roulette numbers. A red landing shows 5200 coins and "+100"; any
            // other number shows 5000 and "-100".
            bool red = new[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 }.Contains(number);
            Assert.Equal(red ? 5200 : 5000, PlayerPrefs.GetInt("silvercoin"));
            Assert.Equal((red ? 5200 : 5000).ToString(), table.CoinWindows[0].transform.Find("Text").GetComponent<Text>().text);
            Assert.Equal(new[] { red ? "+100" : "-100" }, table.losscoinGenrateTarget.GetComponentsInChildren<Text>().Select(t => t.text));
        }
    }
}
