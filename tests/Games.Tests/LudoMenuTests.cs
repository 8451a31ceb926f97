using System;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    /// <summary>Ludo's menu side (Ludo2), entered from the lobby with the lobby's session.</summary>
    public class LudoMenuTests : StandInTest
    {
        static int mobileSeed = (int)(DateTime.UtcNow.Ticks % 90000000);

        /// <summary>A new 10-digit mobile number.</summary>
        internal static string NewMobile() => "9" + (++mobileSeed).ToString("D9");

        /// <summary>A stand-in server hook or route, called directly (not by the game).</summary>
        internal static JsonData Post(string path, object body)
        {
            using var http = new System.Net.Http.HttpClient();
            var content = new System.Net.Http.StringContent(JsonMapper.ToJson(body), System.Text.Encoding.UTF8, "application/json");
            return JsonMapper.ToObject(http.PostAsync("http://127.0.0.1:3001" + path, content).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The lobby's Ludo icon, tapped twice: the bundle downloads into slot 5, then its prefab is made.</summary>
        internal static Ludo2.GlobalGameManager EnterLudo()
        {
            var icon = Scenery.Placeholder("ludo_gameicon");
            Loadassetsbundle.instance.StartCoroutine(Loadassetsbundle.instance.loadassets(
                Constants.ASSETS_BASE_PATH + "ludo", "GlobalGameManager", icon, gameassetsdownloadlist.ludo));
            var slots = global_all_scene_manager.instance.assetsbundlelistgameobject;
            Assert.True(Player.RunUntil(() => slots[(int)gameassetsdownloadlist.ludo] != null, 10f), "no ludo bundle");
            UnityEngine.Object.Instantiate(slots[(int)gameassetsdownloadlist.ludo]);
            return Ludo2.GlobalGameManager.instance;
        }

        static GameObject Screen(Ludo2.MainMenuScreens screen) => Ludo2.MainMenuController.instance ? Ludo2.MainMenuController.instance.GetScreen(screen) : null;

        static string MessageText() => Ludo2.MessageScript.instance ? Ludo2.MessageScript.instance.descText.text : null;

        [Fact]
        public void Entering_ludo_from_the_lobby_opens_its_menu_with_the_lobbys_user_and_wallet()
        {
            int userId = LobbyUser.SignUp("Asha", mainWallet: 150, winWallet: 20);
            SceneManager.LoadScene(0);
            Player.Frame();

            var ludo = EnterLudo();
            RunUntil(() => Screen(Ludo2.MainMenuScreens.MainMenu) != null && ludo.GetPlayerPersonalDetails().coins == "170");

            var details = ludo.GetPlayerPersonalDetails();
            Assert.Equal(userId.ToString(), details.userId);
            Assert.Equal(global::GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo, details.mobileNo);
            var menu = Ludo2.MenuHandller.instance;
            Assert.Equal("Asha", menu.userNameText.text);
            Assert.Equal("170", menu.currentBalanceText.text);
            Assert.Equal(Ludo2.GameScenes.MainMenu, ludo.GetSceneName());
        }

        [Fact]
        public void Ludo_menu_start_quits_on_maintenance_and_asks_for_an_update_when_the_version_differs()
        {
            LobbyUser.SignUp("Asha");
            SceneManager.LoadScene(0);
            Player.Run(1f);
            int quits = 0;
            Action onQuit = () => quits++;
            Application.quitting += onQuit;
            try
            {
                var ludo = EnterLudo();
                Post("/standin/settings", new { maintainance = "Yes", maintainanceMsg = "Back at noon" });
                RunUntil(() => MessageText() == "Back at noon");
                Ludo2.MessageScript.instance.OnClickOnOk();
                Assert.Equal(1, quits);

                UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<Ludo2.MainMenuController>().gameObject);
                UnityEngine.Object.Destroy(ludo.gameObject);
                Player.Frame();
                EnterLudo();
                Post("/standin/settings", new { maintainance = "No", version = "0.9" });
                RunUntil(() => MessageText() == "Please update your application");
                Assert.Equal("Update", Ludo2.MessageScript.instance.yesButtonText.text);
                Ludo2.MessageScript.instance.OnClickOnNo();
                RunUntil(() => quits > 1, 3f);
            }
            finally
            {
                Application.quitting -= onQuit;
                Post("/standin/settings", new { maintainance = "No", version = Application.version });
            }
        }
    }
}
