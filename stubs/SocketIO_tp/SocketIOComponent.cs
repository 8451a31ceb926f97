// Stand-in for SocketIO_tp.SocketIOComponent, the project's copy of a Unity socket.io client component
// (over BestHTTP's SocketManager) wired to the scene's TestSocketIO. Not that component's code; only
// what src/ calls, written from its callers. It hands on to the BestHTTP.SocketIO stand-in, so every
// happening reaches the code on the frame pump's thread. The copy in the project called TestSocketIO
// by name in its own assembly; this one, in the stand-ins' assembly, finds the live component of
// that class name and calls it: TestOpen on connect, TestClose on disconnect, TestError on error, and
// GetData with each "res" payload (the event's args as a JSON array; element 0 holds en and data).
// It connects when Connect is called (casino_roulette calls it; for Teen Patti it is the handler the
// scene wires to the join button).
using System;
using System.Linq;
using BestHTTP.JSON;
using BestHTTP.SocketIO;
using UnityEngine;

namespace SocketIO_tp
{
    public partial class SocketIOComponent : MonoBehaviour
    {
        public static SocketIOComponent instance;

        /// <summary>The inspector's server address; the stand-in cannot read it, so it holds the host the Teen Patti files name (TestSocketIO.myIp).</summary>
        public string url = "http://game-server.example:3001/socket.io/";
        public SocketManager socketManager;

        void Awake()
        {
            instance = this;
        }

        /// <summary>Opens the connection once; reconnection tells whether a dropped connection is tried again.</summary>
        public void Connect(bool reconnection)
        {
            if (socketManager != null) return;
            SocketOptions options = new SocketOptions();
            options.Reconnection = reconnection;
            options.AutoConnect = false;
            socketManager = new SocketManager(new Uri(url), options);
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
            var receiver = FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == "TestSocketIO");
            if (receiver == null) { Debug.LogWarning("SocketIOComponent: no TestSocketIO for " + method); return; }
            var m = receiver.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray());
            if (m != null) m.Invoke(receiver, args);
        }
    }
}
