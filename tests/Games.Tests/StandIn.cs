// Test helpers: the stand-in server is started once for the whole run, every test starts from an
// empty stand-in player (no objects, no PlayerPrefs) and steps frames of a fixed length.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    public sealed class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            // Short rounds for the whole run (the bet games' and the casino table's; the server's default is 10 s).
            if (Environment.GetEnvironmentVariable("ROUND_SECONDS") == null) Environment.SetEnvironmentVariable("ROUND_SECONDS", "3");
            Server.EnsureRunning();
        }

        public void Dispose() => Server.Stop();
    }

    [CollectionDefinition("stand-in")]
    public sealed class StandInCollection : ICollectionFixture<ServerFixture> { }

    [Collection("stand-in")]
    public abstract class StandInTest
    {
        protected StandInTest()
        {
            Player.Reset();
            Player.FixedDelta = 0.05f;
        }

        /// <summary>Pumps frames until the condition holds; fails the test after the timeout.</summary>
        protected static void RunUntil(Func<bool> condition, float timeoutSeconds = 10f)
            => Assert.True(Player.RunUntil(condition, timeoutSeconds), "timed out");

        /// <summary>What the action printed (Debug.Log, toasts, Application.OpenURL).</summary>
        protected static string Printed(Action action)
        {
            var was = Console.Out;
            var printed = new System.IO.StringWriter();
            Console.SetOut(printed);
            try { action(); }
            finally { Console.SetOut(was); }
            return printed.ToString();
        }
    }

    /// <summary>A lobby user for the tests of every area.</summary>
    public static class LobbyUser
    {
        static readonly HttpClient http = new HttpClient();
        static int signUps;

        /// <summary>Signs up a new user on the stand-in server (sign-up, the OTP it made, OtpVerify), credits its
        /// wallets (POST /standin/credit) and stores the session as the lobby's login does: PlayerPrefs (UserId,
        /// LoginType, Settings, PersonalDetails verified), GlobalGameManager.USER_ID, and the live
        /// GlobalGameManager re-reads them when scene 0 is up. Loading scene 0 afterwards opens the main menu.
        /// Returns the user id.</summary>
        public static int SignUp(string userName = "Asha", float mainWallet = 0, float winWallet = 0, float bonus = 0)
        {
            string mobile = "9" + ((DateTime.UtcNow.Ticks / 10 + ++signUps) % 1000000000).ToString("D9");
            string password = "secret" + signUps;
            var user = Post(GameConstants.GAME_URLS[(int)RequestType.Registration], new RegistrationData
            { userName = userName, name = userName, mobile = mobile, password = password, email = "", countryName = "India", registrationType = "phone" })["result"];
            int userId = int.Parse(user["userId"].ToString());
            string otp = Post(GameConstants.NORMAL_GAMES_URL + "standin/otp", new Dictionary<string, string> { ["mobile"] = mobile })["otp"].ToString();
            Assert.Equal("1", Post(GameConstants.GAME_URLS[(int)RequestType.OtpVerification], new OTPVerification { mobile = mobile, otp = otp })["success"].ToString());
            if (mainWallet + winWallet + bonus > 0)
                Post(GameConstants.NORMAL_GAMES_URL + "standin/credit", new Dictionary<string, object> { ["userId"] = userId, ["mainWallet"] = mainWallet, ["winWallet"] = winWallet, ["bonus"] = bonus });

            var details = new PlayerPersonalDetails
            {
                userName = userName, emailId = "", mobileNo = mobile, password = password, countryName = "India", socialId = "",
                userProfileImageUrl = "", referralCode = user["referalCode"].ToString(), mainWallet = "0", winWallet = "0",
                gamePoints = new string[Enum.GetNames(typeof(GamePoints)).Length], IsOtpVerified = true, clubid = "",
            };
            for (int i = 0; i < details.gamePoints.Length; i++) details.gamePoints[i] = "000";
            if (!PlayerPrefsData.HasKey(PrefsKey.Settings))
                PlayerPrefsData.SaveData(PrefsKey.Settings, JsonUtility.ToJson(new SettingsData { settings = new[] { true, true, true } }));
            PlayerPrefsData.SaveData(PrefsKey.PersonalDetails, JsonUtility.ToJson(details));
            PlayerPrefsData.SaveData(PrefsKey.LoginType, (int)LoginType.MOBILE);
            PlayerPrefsData.SaveData(PrefsKey.UserId, userId);
            GlobalGameManager.USER_ID = userId;
            if (GlobalGameManager.instance) GlobalGameManager.instance.Initialise();
            return userId;
        }

        /// <summary>Posts the body as JSON to the stand-in server at the URL the code names; the answer.</summary>
        public static JsonData Post(string url, object body)
        {
            var content = new StringContent(JsonMapper.ToJson(body), Encoding.UTF8, "application/json");
            return JsonMapper.ToObject(http.PostAsync(StandInUrl.Map(url), content).Result.Content.ReadAsStringAsync().Result);
        }
    }
}
