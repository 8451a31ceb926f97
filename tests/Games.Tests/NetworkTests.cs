/*
 * Exercises the lobby's network singletons after scene 0 loads: the request sender, the two image
 * downloaders and the asset bundle loader. Boot loads the scene, advances one frame and hands back
 * WebServices.instance. Send turns the callback-based SendRequest into a blocking call: it runs
 * frames until the callback delivers the response text, then parses that text as JSON. Each test
 * loads the scene, makes its calls, then runs frames until the values it waits for appear.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    /// <summary>The scene-0 network singletons against the stand-in server.</summary>
    public class NetworkTests : StandInTest
    {
        static WebServices Boot()
        {
            // The frame after LoadScene lets the scene's objects start before the singleton is
            // read.
            SceneManager.LoadScene(0);
            Player.Frame();
            return WebServices.instance;
        }

        static JsonData Send(WebServices web, RequestType type, object body)
        {
            string answer = null;
            // The callback's text argument is the raw response body. answer stays null until the
            // callback fires, so getting no answer within 10 s fails the test with the request
            // type in the message.
            web.SendRequest(type, JsonMapper.ToJson(body), true, false, (t, text, show, error) => answer = text);
            Assert.True(Player.RunUntil(() => answer != null, 10f), "no answer to " + type);
            return JsonMapper.ToObject(answer);
        }

        [Fact]
        public void SendRequest_posts_to_the_types_url_and_a_signed_up_user_can_log_in()
        {
            var web = Boot();
            // Builds a fresh ten-digit number for each run: "7" followed by the tick count modulo
            // 10^9, padded to nine digits. A remainder of 42 gives "7000000042".
            string mobile = "7" + (DateTime.UtcNow.Ticks % 1000000000).ToString("D9");
            var signUp = Send(web, RequestType.Registration, new RegistrationData { userName = "Asha", mobile = mobile, password = "pw-1", email = "", countryName = "India" });
            Assert.True((bool)signUp["status"]);
            // The code issued to this number is read back from the server's otp endpoint, so the
            // OTP verification can succeed without a phone.
            string otp = LobbyUser.Post(GameConstants.NORMAL_GAMES_URL + "standin/otp", new System.Collections.Generic.Dictionary<string, string> { ["mobile"] = mobile })["otp"].ToString();
            Assert.True((bool)Send(web, RequestType.OtpVerification, new OTPVerification { mobile = mobile, otp = otp })["status"]);

            // A phone login puts the mobile number in the email field. The login must return the
            // same user id that sign-up returned.
            var login = Send(web, RequestType.Login, new LoginData { email = mobile, password = "pw-1", LoginType = "phone", deviceId = "d1" });
            Assert.True((bool)login["status"]);
            Assert.Equal(signUp["result"]["userId"].ToString(), login["result"]["userId"].ToString());
            Assert.Equal("Asha", login["result"]["userName"].ToString());

            // A wrong password and an unknown number both come back as an answer with status
            // false. Send would fail the test if either gave no answer at all.
            var wrong = Send(web, RequestType.Login, new LoginData { email = mobile, password = "nope", LoginType = "phone", deviceId = "d1" });
            Assert.False((bool)wrong["status"]);
            var unknown = Send(web, RequestType.Login, new LoginData { email = "no-such-" + mobile, password = "pw-1", LoginType = "phone", deviceId = "d1" });
            Assert.False((bool)unknown["status"]);
        }

        [Fact]
        public void DownloadImage_and_DownloadImage_banner_deliver_a_texture_and_a_named_sprite()
        {
            var web = Boot();
            Texture2D texture = null;
            Sprite sprite = null;
            string spriteName = null;
            web.DownloadImage("http://portal.example:3001/uploads/avatar.png", "avatar", t => texture = t);
            web.DownloadImage_banner("https://game.example/banners/b1.jpg", "banner1", (s, n) => { sprite = s; spriteName = n; });
            // The two downloads run side by side, and the wait ends only when both callbacks have
            // fired. The width checks rely on the served images being one pixel wide.
            RunUntil(() => texture != null && spriteName != null);
            Assert.Equal("avatar", texture.name);
            Assert.Equal(1, texture.width);
            Assert.Equal("banner1", spriteName);
            Assert.Equal("banner1", sprite.name);
            Assert.Equal(1, sprite.texture.width);
        }

        [Fact]
        public void Offline_requests_answer_with_an_error_only_when_asked_and_banners_with_no_sprite()
        {
            var web = Boot();
            // Reachability is a process-wide setting, so the finally block restores it for later
            // tests.
            Application.internetReachability = NetworkReachability.NotReachable;
            try
            {
                string shown = null, silent = null, banner = null;
                web.SendRequest(RequestType.Login, "{}", true, false, (t, text, show, error) => shown = error);
                web.SendRequest(RequestType.Login, "{}", false, false, (t, text, show, error) => silent = error);
                web.DownloadImage_banner("https://game.example/b.png", "b", (s, n) => banner = s == null ? n : "sprite");
                // While offline, the banner callback has already fired with a null sprite and the
                // name, before any frame runs.
                Assert.Equal("b", banner);
                RunUntil(() => shown != null);
                // After the shown error arrives, three more seconds let the silent request call
                // back if it ever would. Only then does asserting its null error mean anything.
                Player.Run(3f);
                Assert.Equal("Internet Connection not available.", shown);
                Assert.Null(silent);
            }
            finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        [Fact]
        public void Loadassetsbundle_downloads_a_games_bundle_into_its_slot()
        {
            SceneManager.LoadScene(0);
            Player.Frame();
            var icon = Scenery.Placeholder("sevenupdown_gameicon");
            // The arguments are the bundle URL, the prefab's name inside the bundle, the icon
            // whose download UI shows progress, and the enum value whose int is the slot index.
            Loadassetsbundle.instance.StartCoroutine(Loadassetsbundle.instance.loadassets(
                "https://bundles.example/site1/7updown", "7updown_gamescene", icon, gameassetsdownloadlist.sevenupdown));
            var slots = global_all_scene_manager.instance.assetsbundlelistgameobject;
            RunUntil(() => slots[(int)gameassetsdownloadlist.sevenupdown] != null);

            var prefab = slots[(int)gameassetsdownloadlist.sevenupdown];
            Assert.Equal("7updown_gamescene", prefab.name);
            Assert.NotNull(prefab.GetComponent<gamemanager_7updown>());
            // Once loaded, the PlayerPrefs key named after the prefab holds 1. The icon's download
            // button is hidden, and its downloading child shows a percentage.
            Assert.Equal(1, PlayerPrefs.GetInt("7updown_gamescene"));
            Assert.False(icon.transform.Find("download").gameObject.activeSelf);
            Assert.True(icon.transform.Find("download/downloading").gameObject.activeSelf);
            Assert.EndsWith("%", icon.transform.Find("download/downloading/fill/Text").GetComponent<UnityEngine.UI.Text>().text);
        }
    }
}
