// Stand-in for SocketIO_tp.SocketIOComponent, the project's copy of a Unity socket.io client component
// (over BestHTTP's SocketManager) wired to the scene's TestSocketIO. Not that component's code; only
// what src/ calls, written from its callers. It hands on to the BestHTTP.SocketIO stand-in, so every
// happening reaches the code on the frame pump's thread. The copy in the project called TestSocketIO
// by name in its own assembly; this one, in the stand-ins' assembly, calls the live component of that
// class name in the namespace of the game that connects (the caller of Connect: tp from the Teen
// Patti lobby screen, casino_roulette from its DataManager): TestOpen on connect, TestClose on
// disconnect, TestError on error, and GetData with each "res" payload (the event's args as a JSON
// array; element 0 holds en and data). The server address is the one GameConstants names for that
// game's socket (the inspector's url, which the stand-in cannot read).
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using BestHTTP.JSON;
using BestHTTP.SocketIO;
using UnityEngine;

namespace SocketIO_tp
{
    public partial class SocketIOComponent : MonoBehaviour
    {
        public static SocketIOComponent instance;

        /// <summary>The socket address of each game that uses this component (GameConstants' socket URLs).</summary>
        static readonly System.Collections.Generic.Dictionary<string, string> urls = new System.Collections.Generic.Dictionary<string, string>
        {
            { "tp", "http://games.example:3003/socket.io/" },
            { "casino_roulette", "http://games.example:3012/socket.io/" },
        };
        public SocketManager socketManager;
        /// <summary>The namespace of the TestSocketIO that hears this connection.</summary>
        string game;

        /// <summary>The object outlives scene loads: the games destroy it themselves when they leave.</summary>
        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>Opens the connection once; reconnection tells whether a dropped connection is tried again.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect(bool reconnection)
        {
            if (socketManager != null) return;
            game = new System.Diagnostics.StackFrame(1).GetMethod()?.DeclaringType?.Namespace ?? "tp";
            if (!urls.ContainsKey(game)) game = "tp";
            SocketOptions options = new SocketOptions();
            options.Reconnection = reconnection;
            options.AutoConnect = false;
            socketManager = new SocketManager(new Uri(urls[game]), options);
            socketManager.Socket.On(SocketIOEventTypes.Connect, (socket, packet, args) => Call("TestOpen"));
            socketManager.Socket.On(SocketIOEventTypes.Disconnect, (socket, packet, args) => Call("TestClose"));
            socketManager.Socket.On(SocketIOEventTypes.Error, (socket, packet, args) => Call("TestError"));
            socketManager.Socket.On("res", (socket, packet, args) => Call("GetData", new JSONObject(Json.Encode(args))));
            socketManager.Open();
        }

        void OnDestroy()
        {
            if (socketManager != null) socketManager.Close();
        }

        /// <summary>Calls the method on the live TestSocketIO, if there is one.</summary>
        void Call(string method, params object[] args)
        {
            var receiver = FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == "TestSocketIO" && b.GetType().Namespace == game);
            if (receiver == null) { Debug.LogWarning("SocketIOComponent: no TestSocketIO for " + method); return; }
            var m = receiver.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray());
            if (m != null) m.Invoke(receiver, args);
        }
    }
}
