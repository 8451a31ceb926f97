// Test helpers: the stand-in server is started once for the whole run, every test starts from an
// empty stand-in player (no objects, no PlayerPrefs) and steps frames of a fixed length.
using System;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    public sealed class ServerFixture : IDisposable
    {
        public ServerFixture() => Server.EnsureRunning();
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
    }
}
