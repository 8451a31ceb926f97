using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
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
    
        static void Tap(GameObject button) => button.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));

        [Fact]
        public void A_game_icon_downloads_its_bundle_on_the_first_tap_and_replaces_the_lobby_on_the_second()
        {
            LobbyUser.SignUp("Kiran");
            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU));
            var lobby = GlobalGameManager.instance.previousScene;
            var icon = MainMenuRoomHandller.instance.andarbahar_gameicon;
            Tap(icon);
            Assert.True(icon.transform.Find("download/downloading").gameObject.activeSelf);
            var slots = global_all_scene_manager.instance.assetsbundlelistgameobject;
            RunUntil(() => slots[(int)gameassetsdownloadlist.andarbahar] != null);
            Assert.False(icon.transform.Find("download").gameObject.activeSelf);
            Assert.False(Object.FindObjectOfType<gamemanager_andebhr>());

            Tap(icon);
            Assert.NotNull(Object.FindObjectOfType<gamemanager_andebhr>());
            RunUntil(() => !lobby);
            Assert.False(MainMenuController.instance);
            Assert.False(SoundManager.instance.bgMusic.isPlaying);

            SceneManager.LoadScene(0);
            RunUntil(() => Menu && Shown(ScreenType.MAIN_MENU));
            Menu.HandleUiEvents(MainMenuButtonEvent.Spin2win);
            RunUntil(() => Object.FindObjectOfType<spin_gamemanager_all>());
            Assert.Equal(8, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(GlobalGameManager.instance);
        }
    }
}
