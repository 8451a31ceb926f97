using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    /// <summary>The lobby (root files) from its start against the stand-in server.</summary>
    public class LobbyTests : StandInTest
    {
        static MainMenuController Menu => MainMenuController.instance;

        /// <summary>The shown (not hiding) screen of that type in its layer, or null.</summary>
        static GameObject Shown(ScreenType type)
        {
            var layer = Menu.screenLayer[(int)Menu.GetScreenLayer(type)];
            return Enumerable.Range(0, layer.childCount).Select(i => layer.GetChild(i).GetComponent<ScreenScript>())
                .FirstOrDefault(s => s && !s.IsHiding() && s.gameObject.activeSelf && s.GetScreenType() == (int)type)?.gameObject;
        }

        static GameObject SubScreen(RegistrationScreens type)
            => RegistrationManager.instance ? Enumerable.Range(0, RegistrationManager.instance.transform.childCount)
                .Select(i => RegistrationManager.instance.transform.GetChild(i).GetComponent<ScreenScript>())
                .FirstOrDefault(s => s && !s.IsHiding() && s.GetScreenType() == (int)type)?.gameObject : null;

        [Fact]
        public void Boot_without_a_session_shows_splash_then_the_login_screen_with_what_the_portal_sent()
        {
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Shown(ScreenType.SPLASH));
            RunUntil(() => SubScreen(RegistrationScreens.LOGIN_SCREEN));
            Assert.Null(Shown(ScreenType.SPLASH));
            Assert.NotNull(Shown(ScreenType.REGISTRATION));
            Assert.Null(Shown(ScreenType.MAIN_MENU));
            Assert.Equal("Guest", Menu.userName.text);
            Assert.Equal("Welcome to the lobby. Play responsibly.", GlobalGameManager.instance.notice_text);
            Assert.Equal("https://portal.example/", GlobalGameManager.instance.GetPortalURL());
            Assert.Equal(new[] { "Club One", "Club Two" }, GlobalGameManager.club_list.Select(c => c.name));
            Assert.Equal("1", PlayerPrefs.GetString("assets_version"));
            Assert.Empty(Player.Exceptions);
        }

        [Fact]
        public void Boot_with_a_session_opens_the_main_menu_with_name_and_both_wallets()
        {
            int userId = LobbyUser.SignUp("Meera", mainWallet: 120, winWallet: 30);
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Menu.coinText.text == "150");
            Assert.NotNull(Shown(ScreenType.MAIN_MENU));
            Assert.Null(Shown(ScreenType.REGISTRATION));
            Assert.Equal("Meera", Menu.userName.text);
            Assert.Equal("ID : " + userId, Menu.UserIDText.text);
            Assert.Equal(userId, GlobalGameManager.USER_ID);
            Assert.Empty(Player.Exceptions);
        }
    }
}
