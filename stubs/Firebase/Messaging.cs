// Stand-in for Firebase Cloud Messaging (Firebase.Messaging) as src/ uses it. Not Firebase's code.
// There is no push service here: the device's registration token (a fixed one: there is one device) is handed
// to each TokenReceived handler in the frame after it is added, as the service does when the app starts; no
// message is ever received.
using System;

namespace Firebase
{
    public sealed partial class FirebaseApp
    {
    }
}

namespace Firebase.Messaging
{
    public sealed partial class FirebaseMessage
    {
    }

    public sealed partial class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage msg) { Message = msg; }
        public FirebaseMessage Message { get; }
    }

    public sealed partial class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }
        public string Token { get; }
    }

    public static partial class FirebaseMessaging
    {
        const string Token = "standin-push-token-0001";

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add { UnityEngine.StandIn.Player.Post(() => value(null, new TokenReceivedEventArgs(Token))); }
            remove { }
        }
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
    }
}
