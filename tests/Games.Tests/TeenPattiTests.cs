using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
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
    public class TeenPattiTests : StandInTest
    {
        /// <summary>Another player at the table: a plain socket to the Teen Patti server, as a second phone would be.</summary>
        sealed class Rival : IDisposable
        {
            public readonly string UserId;
            readonly SocketManager manager;
            public readonly List<(string en, JSONObject data)> Heard = new List<(string, JSONObject)>();

            public Rival(string userId, int betIndex)
            {
                UserId = userId;
                manager = new SocketManager(new Uri("http://games.example:3003/socket.io/"), new SocketOptions { AutoConnect = false, Reconnection = false });
                manager.Socket.On("res", (s, p, args) =>
                {
                    var d = (Dictionary<string, object>)args[0];
                    Heard.Add(((string)d["en"], new JSONObject((string)d["data"])));
                });
                manager.Socket.On(SocketIOEventTypes.Connect, (s, p, args) => Emit("join", new { userId, betIndex }));
                manager.Open();
            }

            public void Emit(string eventName, object body) => manager.Socket.Emit(eventName, BestHTTP.JSON.Json.Decode(Newtonsoft.Json.JsonConvert.SerializeObject(body)));
            public JSONObject Last(string en) => Heard.LastOrDefault(h => h.en == en).data;
            public void Dispose() => manager.Close();
        }

        static readonly HttpClient http = new HttpClient();

        /// <summary>A signed-up user (the lobby's /signUp) with money in the main wallet; its user id.</summary>
        static string SignUp(string name, int money)
        {
            string mobile = "8" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            string answer = null;
            WebServices.instance.SendRequest(RequestType.Registration, JsonMapper.ToJson(new RegistrationData { userName = name, mobile = mobile, password = "pw", email = "", countryName = "India" }),
                true, false, (t, text, show, error) => answer = text);
            Assert.True(Player.RunUntil(() => answer != null, 10f), "no sign-up answer");
            string userId = JsonMapper.ToObject(answer)["result"]["userId"].ToString();
            Post("/standin/credit", "{\"userId\":" + userId + ",\"mainWallet\":" + money + "}");
            return userId;
        }

        static string Post(string path, string json)
            => http.PostAsync("http://127.0.0.1:3000" + path, new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;

        /// <summary>
        /// Scene 0 and a signed-up user with a session, as the lobby leaves them; the lobby has the Teen Patti
        /// bundle in slot 1 and opens the Teen Patti lobby screen, which fetches the account and the boots.
        /// </summary>
        static string Lobby(string name, int money)
        {
            SceneManager.LoadScene(0);
            Player.Frame();
            string userId = SignUp(name, money);
            GlobalGameManager.USER_ID = int.Parse(userId);
            GlobalGameManager.playerProfileImage = new Texture2D(1, 1);
            var slots = global_all_scene_manager.instance.assetsbundlelistgameobject;
            Loadassetsbundle.instance.StartCoroutine(Loadassetsbundle.instance.loadassets_and_wait(
                "https://bundles.example/site1/teenpatti", "teenpatti_object", Scenery.Placeholder("teenpatti_gameicon"), true, Teenpatti_Games.Classic, false));
            Assert.True(Player.RunUntil(() => slots[1] != null, 10f), "no bundle");
            UnityEngine.Object.Instantiate(Scenery.NamedPrefab("teenpatti_lobby"));
            Assert.True(Player.RunUntil(() => tp.DataManager.Instance.userId == userId && Boots() != null, 10f), "no account or boots");
            return userId;
        }

        /// <summary>The getBoots answer TestSocketIO.getbootslist stored for the table.</summary>
        static string Boots() => (string)typeof(tp.DataManager).GetField("boolresponce_", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tp.DataManager.Instance);

        static new void RunUntil(Func<bool> condition, float timeoutSeconds = 10f)
            => Assert.True(Player.RunUntil(condition, timeoutSeconds), "timed out; " + string.Join(" | ", Player.Exceptions.Select(e => e.GetBaseException().ToString().Split('\n')[0] + string.Join("", e.GetBaseException().StackTrace?.Split('\n').Take(3) ?? new string[0]))));

        static PlayerDataList Seat(string userId) => GameManage.Instance.AllUsers.Select(u => u.GetComponent<PlayerDataList>()).First(p => p.userId == userId);
        static string Text(GameObject go) => go.GetComponent<Text>().text;

        [Fact]
        public void Entering_a_boot_seats_the_player_and_a_second_player_starts_a_deal()
        {
            string me = Lobby("Asha", 5000);
            Assert.Equal(5000f, tp.DataManager.Instance.amount);
            using var rival = new Rival(SignUp("Ravi", 5000), 5);

            BetCoin.Instance.OnClickBoot(5);
            RunUntil(() => GameManage.Instance != null && GameManage.Instance.AllUsers.Count == 2);
            Assert.Equal(1, PlayerPrefs.GetInt("game_mode"));
            Assert.Equal(5, PlayerPrefs.GetInt("betpos"));
            Assert.Equal(me, GameManage.Instance.AllUsers[0].GetComponent<PlayerDataList>().userId);
            Assert.Equal("Ravi", Seat(rival.UserId).playerNameText.text);
            Assert.Equal(10f, GameManage.Instance.betAmount[5]);

            RunUntil(() => !GameManage.Instance.isCard && GameManage.Instance.ActionPanel.activeInHierarchy || rival.Last("turn") != null || Seat(rival.UserId).frame.activeSelf && !GameManage.Instance.isCard);
            var deal = rival.Last("startGame");
            Assert.NotNull(deal);
            Assert.Equal("20", deal.GetField("tableAmount").ToString());
            Assert.Equal("20", GameManage.Instance.totalAmount_Txt.text);
            Assert.Equal(4990f, tp.DataManager.Instance.amount);
            Assert.Equal(3, Seat(me).myCardNo.Count);
            Assert.Equal("BLIND", Seat(me).seeblindtxt.text);
            Assert.True(GameManager.Instance.SeeBtn.activeSelf);
        }
    }
}
