using UnityEngine;

namespace tp
{
    /// <summary>
    /// The table's emoji set; a chat message "_emogi_:n" shows emoji[n] on the sender's seat.
    /// </summary>
    public class SendGift : MonoBehaviour
    {
        public static SendGift instance;
        public Sprite[] emoji;

        void Awake()
        {
            instance = this;
        }
    }
}
