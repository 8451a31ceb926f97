/*
 * Lists the open private rooms held on SocketController as rows of joinable players, and sends a
 * join request when a row's button is pressed. Start and each filter call pass a list to
 * SpawnHistoryData_. That method clears the container, spawns one prefab row per entry in each
 * room's players1, then removes the loading screen and shows the play-with-friends screen. Each
 * row's button keeps its room's table id and that player's socket id for send_request_btn.
 * Filtering and sorting always start from the full SocketController list, not from the rows on
 * screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

namespace Ludo2
{
    public class pendingprivatematchplayer : MonoBehaviour
    {
        public GameObject playerPrefab;
        public GameObject Message_box;
        public Transform leadreBoardContainer;

        void Start()
        {
            Debug.Log("socket controller " + SocketController.instance);
            Debug.Log("socket controller data = " + SocketController.instance.pendingprivatematchplayers);
            // The first display is the unfiltered list.
            SpawnHistoryData_(SocketController.instance.pendingprivatematchplayers);
        }
        void SpawnHistoryData_(List<pending_private_room_data> _data)
        {
            //destroy 
            foreach (Transform item in leadreBoardContainer)
            {
                // Destroy takes effect at the end of the frame, so old rows still exist while the
                // new ones are added.
                Destroy(item.gameObject);
            }
            //spawing
            for (int i = 0; i < _data.Count; i++)
            {
                // Rows are built per player, not per room: a room with two entries in players1
                // gives two rows with the same stakes.
                for (int j = 0; j < _data[i].players1.Count; j++)
                {
                    var _ddata = _data[i].players1[j];
                    GameObject g = Instantiate(playerPrefab, leadreBoardContainer);
                    g.transform.Find("no").GetComponent<Text>().text = _ddata.userName.ToString();
                    g.transform.Find("bootamt").GetComponent<Text>().text = _data[i].matchValue.ToString();
                    // Win amount is the pot minus the commission percent. With matchValue 10,
                    // matchPlayers 4 and adminCommision 10, the pot is 40, the commission is 4 and
                    // the row shows 36.
                    g.transform.Find("winamt").GetComponent<Text>().text = (((_data[i].matchValue * _data[i].matchPlayers) - ((_data[i].matchValue * _data[i].matchPlayers) * _data[i].adminCommision / 100))).ToString();
                    g.transform.Find("players").GetComponent<Text>().text = _data[i].matchPlayers.ToString();

                    // Copied to a local inside the loop so each button's lambda keeps its own
                    // room's table id; _ddata is likewise declared fresh on each pass.
                    float tblid = _data[i].tableId;

                    // The lambda reads socket_id and the personal details at click time, not when
                    // the row is built.
                    g.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => send_request_btn(tblid, SocketController.instance.socket_id, GlobalGameManager.instance.GetPlayerPersonalDetails().userId, GlobalGameManager.instance.GetPlayerPersonalDetails().userName, _ddata.socketId));
                }
            }
            // Every call, including each filter, destroys the loading screen and shows
            // PlayWithFriends again.
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.LoadingScreen);
            //open it 
            InGameUiManager.instance.ShowScreen(InGameScreens.PlayWithFriends, null);
        }

        public void send_request_btn(float tableIdTOJoin, string sender_socket_id, string senderUserId, string sender_username, string reciver_socket_id)
        {

            // The pressed button comes from the EventSystem's current selection, and its label
            // doubles as state. A label containing Play sends the request and then reads
            // Connecting, so a second press shows Message_box instead of sending again.
            if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text.Contains("Play"))
            {
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "Connecting";

                Debug.Log("send request button click = " + tableIdTOJoin + "   " + senderUserId + "   " + sender_socket_id + "   " + sender_username + "   " + reciver_socket_id);
                // Convert.ToInt32 rounds the float table id to the nearest integer. It throws
                // FormatException for a user id string that isn't an integer.
                SocketController.instance.Send_joinRequiest_to_join(new sendjoinRequest_data() { tableIdTOJoin = Convert.ToInt32(tableIdTOJoin), senderSocketId = sender_socket_id, receiverSocketId = reciver_socket_id, senderUserName = sender_username, senderUserId = Convert.ToInt32(senderUserId) });
            }
            else
            {
                Message_box.SetActive(true);
            }

        }
        /// <summary>
        /// Type strings other than these four change nothing. Because each call filters the full
        /// list, choosing 2p and then lth shows all rooms sorted, not only two-player ones.
        /// </summary>
        public void Filter_list(string type)
        {
            if (type == "2p")
            {
                SpawnHistoryData_(SocketController.instance.pendingprivatematchplayers.Where(x => x.matchPlayers == 2).ToList());
            }
            else
           if (type == "4p")
            {
                SpawnHistoryData_(SocketController.instance.pendingprivatematchplayers.Where(x => x.matchPlayers == 4).ToList());
            }
            else
            if (type == "lth")
            {
                SpawnHistoryData_(SocketController.instance.pendingprivatematchplayers.OrderBy(x => x.matchValue).ToList());
            }
            else
            if (type == "htl")
            {
                SpawnHistoryData_(SocketController.instance.pendingprivatematchplayers.OrderByDescending(x => x.matchValue).ToList());
            }
        }


        /// <summary>
        /// Only "back" acts here; the filter names are accepted and do nothing, and any other name
        /// is logged as an error. Unlike the winning screen, there is no button lock, and the sound
        /// call is skipped when there is no SoundManager instance.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            if (SoundManager.instance != null)
            {
                SoundManager.instance.PlaySound(Sounds.Click);
            }
            switch (eventName)
            {
                case "back":
                    InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                    break;
                case "lth":
                    break;
                case "htl":
                    break;
                case "2p":
                    break;
                case "4p":
                    break;
                default:
                    Debug.LogError("UnHandlled Event found in MainHandller = " + eventName);
                    break;
            }
        }
    }

    /// <summary>
    /// All numeric room fields are floats; tableId is rounded to int when a join request is sent.
    /// </summary>
    [Serializable]
    public class pending_private_room_data
    {
        public float tableId;
        public float roomId;
        public float matchPlayers;
        public float adminCommision;
        public float matchValue;
        public List<pending_player_data> players;

        /// <summary>
        /// The list the rows are built from, one row per entry.
        /// </summary>
        public List<pending_player_data> players1;
    }

    [Serializable]
    public class pending_player_data
    {
        public string userName;
        public string image;
        public float userId;
        public string socketId;
    }



    /// <summary>
    /// Filled by send_request_btn, which converts the table id and sender user id to int.
    /// </summary>
    public class sendjoinRequest_data
    {
        public int tableIdTOJoin;

        public int senderUserId;

        public string senderUserName;

        public string senderSocketId;

        public string receiverSocketId;
    }
    public class onapporuve_success
    {
        public string tableId;
    }
}
