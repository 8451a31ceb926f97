/*
 * Fetches the room list from the game server and keeps the public rooms sorted by entry fee. The
 * player cycles through them with next and back buttons while the entry and winning amounts are
 * shown. Start creates three room buckets and sends the request; when the reply's status is true,
 * it is parsed into RoomData entries in bucket 0. play checks the selected room's fee against the
 * player's coins, copies the room into the match details and loads the game scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using LitJson;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

namespace fruit_dagger
{
    /// <summary>
    /// One room as shown to the player; winningAmount is computed from entryAmount and commission
    /// rather than read from the server.
    /// </summary>
    [System.Serializable]
    public class RoomData
    {
        public string roomId;
        public string roomName;
        public double entryAmount;
        public double winningAmount;
        public double commission;

    }
    public class room_management : MonoBehaviour
    {
        public Text entryAmountText,winAmountText;

        /// <summary>
        /// Index into roomsList[0]; OnChangeRoom wraps it at both ends.
        /// </summary>
        int currentRoomIndex;

        [SerializeField]
        List<List<RoomData> > roomsList = new List<List<RoomData> >();

        public Text Error_txt;
        [SerializeField]
        MatchDetails matchDetails;

        void Start()
        {

            // Only bucket 0 is filled below, but all three are created so the sort loop has a list
            // at every index.
            for(int i = 0; i < 3; i++)
            {
                roomsList.Add(new List<RoomData>());
            }

            StartCoroutine(getroomdetails());

        }

        IEnumerator getroomdetails()
        {
            WWWForm Form = new WWWForm();

            UnityWebRequest Request = UnityWebRequest.Post("http://game-api.example:3001/getRoomDetails_fruit", Form);

            yield return Request.SendWebRequest();

            Debug.Log("room list responce = " + Request.downloadHandler.text);

            // The reply is parsed without checking for a request error, and rooms load only when
            // status is the JSON boolean true.
            JsonData responce = JsonMapper.ToObject(Request.downloadHandler.text);

            if(responce["status"].Equals(true))
            {
                OnRoomDataFound(responce);
            }
        }

        public void OnRoomDataFound(JsonData data)
        {
            Debug.Log("room data found   =   " + data);

            

            for(int i=0;i<data["result"].Count;i++)
            {

                // A room is kept only when its isPrivate text contains No.
                if(data["result"][i]["isPrivate"].ToString().Contains("No"))
                {
                    RoomData roomData = new RoomData();
                    roomData.roomId = data["result"][i]["roomId"].ToString();
                    roomData.roomName = data["result"][i]["roomTitle"].ToString();
                    roomData.entryAmount = double.Parse(data["result"][i]["entryFee"].ToString());
                    roomData.commission = double.Parse(data["result"][i]["commision"].ToString());

                    // Two entry fees make the pot and the commission percentage is taken off it.
                    // For example, an entry of 50 with a commission of 10 gives 100 minus 10, a
                    // win of 90.
                    double win = (roomData.entryAmount * 2);

                    double notWin = win * (roomData.commission / 100);

                    roomData.winningAmount = win-notWin;

                    roomsList[0].Add(roomData);
                    
                }

            }

            for(int i=0;i<roomsList.Count;i++)
            {
                // Sorting ascending by entry fee makes index 0 the cheapest room.
                roomsList[i] = roomsList[i].OrderBy(roomData => roomData.entryAmount).ToList();
            }

            UpdateRoomDetails();



        }

        private void UpdateRoomDetails()
        {
            // Before the list arrives, or when no public rooms come back, the count check leaves
            // the texts unchanged.
            if (roomsList[0].Count > currentRoomIndex)
            {
                double win = (roomsList[0][currentRoomIndex].entryAmount * 2);

                double notWin = win * (roomsList[0][currentRoomIndex].commission / 100);

                roomsList[0][currentRoomIndex].winningAmount = win - notWin;

                entryAmountText.text = roomsList[0][currentRoomIndex].entryAmount.ToString("0.00");
                // The entry fee uses two decimals, but the win amount uses default double
                // formatting, so a win of 90 shows as 90, not 90.00.
                winAmountText.text = roomsList[0][currentRoomIndex].winningAmount + "";
            }

            Debug.LogError("roooms updated");
        }

        public void OnChangeRoom(bool isClickOnNextButton) // true for next , false for back
        {
            Debug.Log("rommsssss = " + JsonConvert.SerializeObject(roomsList[0]));

            Debug.Log("change room call = " + isClickOnNextButton);

            if (isClickOnNextButton)
            {

                currentRoomIndex++;
                // Next wraps from the last room to the first, and back wraps from 0 to the last;
                // with an empty list, back sets the index to -1.
                if ( currentRoomIndex >= roomsList[0].Count)
                {
                    currentRoomIndex = 0;
                }
            }
            else
            {
                currentRoomIndex--;
                if (currentRoomIndex < 0)
                {
                    currentRoomIndex = roomsList[0].Count-1;
                }
            }

            UpdateRoomDetails();
        }

        void Update()
        {

        }

        public void play()
        {
            Debug.LogError("before parsing");
            // The player's coin balance is held as a string and parsed here. A balance below the
            // entry fee shows an error and stops before any match details are set.
            if (roomsList[0][currentRoomIndex].entryAmount> double.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().coins))
            {
                //insufficient balance 
                Error_txt.text = "insufficient balance.";
                return;
            }
            Debug.LogError("after parsing");

            matchDetails.roomId = roomsList[0][currentRoomIndex].roomId;

            matchDetails.entryAmount = roomsList[0][currentRoomIndex].entryAmount.ToString("0.00");

            matchDetails.winnigAmount = roomsList[0][currentRoomIndex].winningAmount.ToString("0.00");

            GlobalGameManager.instance.setMatchDetails(matchDetails);

            // 4 means random player mode in fruit map
            PlayerPrefs.SetInt("PlayMode", 4);
            // Scene 10 is loaded by build index, so reordering the build scenes changes which
            // scene opens.
            SceneManager.LoadScene(10);
        }
    }
}
