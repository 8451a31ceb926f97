using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    /// <summary>
    /// Private tables: the room the server created for an invitation, its errors, and inviting a
    /// friend by id.
    /// </summary>
    public class PrivateTabel : MonoBehaviour
    {
        public static PrivateTabel Instance;
        public Text roomCode_txt;
        public GameObject errorWin;
        public Text errorMsg;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// The server's answer to an invitation carries the private room; it becomes the current
        /// room.
        /// </summary>
        public void OnPrivateRoomCreate(JSONObject data)
        {
            DataManager.Instance.roomId = data.GetField("roomId").ToString().Trim('"');
            roomCode_txt.text = DataManager.Instance.roomId;
        }

        public void showErr(string msg)
        {
            errorMsg.text = msg;
            errorWin.SetActive(true);
        }

        /// <summary>
        /// Asks the server to invite the friend to the current room; the friend hears
        /// invitePrivateTable with the room, the inviter's name and the room price.
        /// </summary>
        public void OnInvitePress(string id)
        {
            JSONObject jobj = new JSONObject();
            jobj.AddField("userId", DataManager.Instance.userId);
            jobj.AddField("name", DataManager.Instance.userName);
            jobj.AddField("facebookId", id);
            jobj.AddField("roomId", DataManager.Instance.roomId);
            jobj.AddField("roomPrice", DataManager.Instance.roomPrice);
            TestSocketIO.Instance.SendData("invitePrivateTable", jobj, "");
        }
    }
}
