// Stand-in for BestHTTP.SocketIO (SocketManager, Socket, SocketOptions, Packet, Error and the event
// types), handing on to SocketIOClient 4.0.5. Every handler runs on the frame pump's thread, its args
// decoded as BestHTTP does (see BestHTTP.JSON.Json). Not BestHTTP's code; written from how src/ uses it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using BestHTTP.JSON;
using BestHTTP.SocketIO.Events;
using SocketIOClient;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.StandIn;

namespace BestHTTP.SocketIO
{
    public enum SocketIOEventTypes { Connect = 0, Disconnect = 1, Error = 4 }

    public enum SocketIOErrors { Unknown = 0, Internal = 5, User = 6, Custom = 7 }

    public sealed partial class Error
    {
        internal Error(SocketIOErrors code, string message) { Code = code; Message = message; }
        public SocketIOErrors Code { get; }
        public string Message { get; }
        public override string ToString() => $"Code: {Code} Message: \"{Message}\"";
    }

    /// <summary>The received packet; its text is the event's JSON array, as sent.</summary>
    public sealed partial class Packet
    {
        readonly string payload;
        internal Packet(string payload) { this.payload = payload; }
        public override string ToString() => payload;
    }

    public sealed partial class SocketOptions
    {
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(20);
        public bool Reconnection { get; set; } = true;
        public TimeSpan ReconnectionDelayMax { get; set; } = TimeSpan.FromSeconds(5);
        public bool AutoConnect { get; set; } = true;
    }

    public sealed partial class SocketManager
    {
        readonly Uri address;
        readonly SocketOptions options;
        readonly TaskCompletionSource<bool> connected = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        readonly object sendLock = new object(), gate = new object();
        bool openPosted;
        Task sending;
        SocketIOClient.SocketIO client;
        internal volatile bool closed;

        public SocketManager(Uri uri) : this(uri, new SocketOptions()) { }

        /// <summary>The URL goes through StandInUrl's rule; its path (/socket.io/) is dropped, SocketIOClient adds its own.</summary>
        public SocketManager(Uri uri, SocketOptions options)
        {
            var mapped = new Uri(StandInUrl.Map(uri.OriginalString));
            address = new Uri(mapped.GetLeftPart(UriPartial.Authority) + "/");
            this.options = options ?? new SocketOptions();
            sending = connected.Task;
            Socket = new Socket(this);
            lock (managers) managers.Add(this);
            if (this.options.AutoConnect) Open();
        }

        static readonly List<SocketManager> managers = new List<SocketManager>();

        /// <summary>Closes every connection still open: a fresh start of the player, as when the app starts again.</summary>
        internal static void CloseAll()
        {
            List<SocketManager> all;
            lock (managers) { all = managers.ToList(); managers.Clear(); }
            foreach (var m in all) m.Close();
        }

        /// <summary>The root namespace's socket.</summary>
        public Socket Socket { get; }

        public void Open()
        {
            if (client != null || closed) return;
            client = new SocketIOClient.SocketIO(address, new SocketIOOptions
            {
                Reconnection = options.Reconnection,
                ReconnectionDelayMax = (int)options.ReconnectionDelayMax.TotalMilliseconds,
                ConnectionTimeout = options.Timeout,
            });
            var c = client;
            c.OnConnected += (s, e) => { lock (gate) PostOpened(c); };
            c.OnDisconnected += (s, reason) => { lock (gate) { openPosted = false; Deliver(() => Socket.Closed()); } };
            c.OnError += (s, message) => Deliver(() => Socket.Fire("error", null, new Error(SocketIOErrors.Custom, message)));
            c.OnReconnectAttempt += (s, n) => Deliver(() => { Socket.Fire("reconnecting", null, (double)n); Socket.Fire("reconnect_attempt", null, (double)n); });
            c.OnAny((name, ctx) =>
            {
                var raw = ctx.RawText;
                var args = (Json.ToPlain(Json.Parse(raw)) as List<object>).Skip(1).ToArray();
                lock (gate) { PostOpened(c); Deliver(() => Socket.Fire(name, new Packet(raw), args)); }
                return Task.CompletedTask;
            });
            Task.Run(async () =>
            {
                try { await c.ConnectAsync(); }
                catch (Exception e)
                {
                    connected.TrySetResult(false);
                    var message = e is TimeoutException || e.InnerException is TimeoutException || e.Message.Contains("timed out", StringComparison.OrdinalIgnoreCase)
                        ? "Connection timed out!" : e.Message;
                    Deliver(() =>
                    {
                        Socket.Fire("error", null, new Error(SocketIOErrors.Internal, message));
                        if (options.Reconnection) Socket.Fire("reconnect_failed", null);
                    });
                }
            });
        }

        /// <summary>Closes the connection; an open socket hears Disconnect at once, as in BestHTTP, then nothing more.</summary>
        public void Close()
        {
            if (closed) return;
            lock (managers) managers.Remove(this);
            if (Socket.IsOpen) Socket.Closed();
            closed = true;
            var c = client;
            Task pending;
            lock (sendLock) pending = sending;
            // What was emitted before the close still goes out first, as BestHTTP's transport sends it.
            if (c != null) Task.Run(async () => { try { await pending; await c.DisconnectAsync(); } catch (Exception) { } c.Dispose(); });
        }

        /// <summary>Connect is handed over once per connection and before its first event (SocketIOClient may raise them in either order).</summary>
        void PostOpened(SocketIOClient.SocketIO c)
        {
            if (openPosted) return;
            openPosted = true;
            connected.TrySetResult(true);
            Deliver(() => Socket.Opened(c.Id));
        }

        void Deliver(Action action) => Player.Post(() => { if (!closed) action(); });

        /// <summary>Emits in order, once connected; dropped if the connection never opens or is closed.</summary>
        internal void Send(string eventName, object[] args)
        {
            if (closed) return;
            var values = (args ?? new object[0]).Select(a => (object)JsonDocument.Parse(Json.Encode(a)).RootElement.Clone()).ToList();
            lock (sendLock)
                sending = sending.ContinueWith(async _ =>
                {
                    if (client == null || !client.Connected) return;
                    try { await client.EmitAsync(eventName, values); }
                    catch (Exception e) { Debug.LogWarning($"socket emit {eventName} failed: {e.Message}"); }
                }).Unwrap();
        }
    }

    public sealed partial class Socket
    {
        readonly SocketManager manager;
        readonly Dictionary<string, List<SocketIOCallback>> handlers = new Dictionary<string, List<SocketIOCallback>>();
        bool everOpened;

        internal Socket(SocketManager manager) { this.manager = manager; }

        public bool IsOpen { get; private set; }

        /// <summary>Leaves the connection: an open socket hears Disconnect once, then nothing more.</summary>
        public void Disconnect() => manager.Close();
        public string Id { get; private set; }

        public void On(string eventName, SocketIOCallback callback)
        {
            if (!handlers.TryGetValue(eventName, out var list)) handlers[eventName] = list = new List<SocketIOCallback>();
            list.Add(callback);
        }

        public void On(SocketIOEventTypes type, SocketIOCallback callback) => On(type.ToString().ToLowerInvariant(), callback);

        /// <summary>Removes every handler, so the socket hears nothing more.</summary>
        public void Off() => handlers.Clear();

        /// <summary>Each arg is sent as its JSON value (a Dictionary as an object, a List as an array, a string as a string).</summary>
        public Socket Emit(string eventName, params object[] args)
        {
            manager.Send(eventName, args);
            return this;
        }

        internal void Opened(string id)
        {
            IsOpen = true; Id = id;
            Fire("connect", null);
            if (everOpened) Fire("reconnect", null);
            everOpened = true;
        }

        internal void Closed()
        {
            if (!IsOpen) return;
            IsOpen = false;
            Fire("disconnect", null);
        }

        internal void Fire(string eventName, Packet packet, params object[] args)
        {
            if (!handlers.TryGetValue(eventName, out var list)) return;
            foreach (var callback in list.ToList()) Lifecycle.Guard(() => callback(this, packet, args));
        }
    }
}

namespace BestHTTP.SocketIO.Events
{
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);
}

namespace BestHTTP.SocketIO.JsonEncoders
{
    /// <summary>BestHTTP's pluggable JSON encoder; src/ imports the namespace only. The stand-in always uses BestHTTP.JSON.Json.</summary>
    public interface IJsonEncoder { }
}

namespace BestHTTP.WebSocket
{
    /// <summary>src/ imports the namespace only; no member is used.</summary>
    public sealed partial class WebSocket { WebSocket() { } }
}
