// Stand-in for Firebase Cloud Messaging (Firebase.Messaging) as src/ uses it. Not Firebase's code.
// There is no push service here: no token and no message is ever received, so the events never fire.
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
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
    }
}
