// Starts the stand-in game server (stubs/server, Node) when nothing answers on its ports yet; used by
// the start and by the tests. Not part of Unity.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine.StandIn
{
    public static partial class Server
    {
        static Process process;

        static bool Answers(int port)
        {
            try { using (var c = new TcpClient()) return c.ConnectAsync("127.0.0.1", port).Wait(300) && c.Connected; }
            catch (Exception) { return false; }
        }

        /// <summary>Launches `node stubs/server/server.js` unless port 3000 already answers; waits until it listens.</summary>
        public static void EnsureRunning()
        {
            if (Answers(3000) && Answers(5000)) return;
            string dir = Path.Combine(Player.RootFolder, "stubs", "server");
            var info = new ProcessStartInfo("node", "server.js") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
            process = Process.Start(info);
            var ready = new ManualResetEventSlim();
            process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("listening")) ready.Set(); };
            process.BeginOutputReadLine();
            if (!ready.Wait(TimeSpan.FromSeconds(30))) throw new InvalidOperationException("the stand-in server did not start (run npm ci in stubs/server)");
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop();
        }

        /// <summary>Stops the server if this process launched it.</summary>
        public static void Stop()
        {
            try { if (process != null && !process.HasExited) process.Kill(true); } catch (InvalidOperationException) { }
            process = null;
        }
    }
}
