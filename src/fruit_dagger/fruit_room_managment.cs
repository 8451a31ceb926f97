/*
 * Fetches the room list from the game server, keeps the non-private rooms sorted by entry fee, and
 * builds one row per room under Context. Start creates the buckets in roomsList and then starts
 * the request. OnRoomDataFound parses the JSON into bucket 0, the only one filled, and
 * UpdateRoomDetails builds the rows, wiring each button either to play or to the add-cash screen
 * depending on the player's balance. play copies the chosen room into matchDetails and hands it to
 * GlobalGameManager; currentRoomIndex is stepped separately by OnChangeRoom with wrap-around.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

using System.Linq;
using LitJson;

namespace fruit_dagger
{
    public class fruit_room_managment : MonoBehaviour
    {
        /// <summary>
        /// Position in roomsList[0], moved by OnChangeRoom and wrapped at both ends.
        /// </summary>
        int currentRoomIndex = 0;

        public GameObject Header_bet;
        public Transform Context;
        public GameObject roomprefab;
        [SerializeField]
        private List<List<RoomData>> roomsList = new List<List<RoomData>>();

        [SerializeField]
        MatchDetails matchDetails;
        public Sprite add_money_sprite;


        // Start is called before the first frame update
        void Start()
        {
            // The buckets must exist before the response arrives, because OnRoomDataFound sorts
            // every bucket and adds to index 0.
            for (int i = 0; i < 3; i++)
            {
                roomsList.Add(new List<RoomData>());
            }

            StartCoroutine(getroomdetails());
        }
        IEnumerator getroomdetails()
        {
            WWWForm form = new WWWForm();

            UnityWebRequest request = UnityWebRequest.Post(
                "http://gameadmin.example:3001/getRoomDetails_fruit",
                form);

            yield return request.SendWebRequest();
            // On a request error the coroutine logs it and stops, so no rows are built.
            if (!string.IsNullOrEmpty(request.error))
            {
                Debug.LogError("room list request failed = " + request.error);
                yield break;
            }
            Debug.Log("room list responce = " + request.downloadHandler.text);

            JsonData JSONResult = JsonMapper.ToObject(request.downloadHandler.text);

            // A status other than boolean true is silently ignored.
            if (JSONResult["status"].Equals(true))
            {
                OnRoomDataFound(JSONResult);
            }
        }
        public void OnRoomDataFound(JsonData data)
        {
            Debug.Log("room data found   =   " + data);
            for (int i = 0; i < data["result"].Count; i++)
            {
                // Rooms are listed only when the isPrivate text contains "No"; all others are
                // skipped.
                if (data["result"][i]["isPrivate"].ToString().Contains("No"))
                {
                    RoomData newRoom = new RoomData();
                    newRoom.roomId = data["result"][i]["roomId"].ToString();
                    newRoom.roomName = data["result"][i]["roomTitle"].ToString();
                    // double.Parse throws on text that is not a number, which stops the rest of
                    // the parsing.
                    newRoom.entryAmount = double.Parse(data["result"][i]["entryFee"].ToString());
                    newRoom.commission = double.Parse(data["result"][i]["commision"].ToString());
                    double totalWinning = newRoom.entryAmount * 2;
                    // Winning is twice the fee minus the commission percentage: fee 50 and
                    // commission 10 give 100 - 10 = 90.
                    newRoom.winningAmount = totalWinning - (totalWinning * (newRoom.commission / 100));
                    roomsList[0].Add(newRoom);
                }
            }
            for (int i = 0; i < roomsList.Count; i++)
            {
                // OrderBy is stable, so rooms with equal fees keep the server's order; sorting
                // before the rows are built makes row order match list index.
                roomsList[i] = roomsList[i].OrderBy(x => x.entryAmount).ToList();
            }

            UpdateRoomDetails();
        }
        void UpdateRoomDetails()
        {
            Instantiate(Header_bet, Context);
            if (roomsList[0].Count > currentRoomIndex)
            {
                double totalWinning = roomsList[0][currentRoomIndex].entryAmount * 2;
                roomsList[0][currentRoomIndex].winningAmount = totalWinning - (totalWinning * (roomsList[0][currentRoomIndex].commission / 100));
            }

            int i = 0;

            foreach (var v in roomsList[0])
            {
                GameObject go = Instantiate(roomprefab, Context);
                double totalWinning = v.entryAmount * 2;
                v.winningAmount = totalWinning - (totalWinning * (v.commission / 100));
                go.transform.Find("Boot_v").GetComponent<Text>().text = "" + v.winningAmount;

                go.transform.Find("MIn_entry_v").GetComponent<Text>().text = "" + v.entryAmount.ToString();

                // The balance must be strictly greater than the fee: a balance of 50 against a fee
                // of 50 gets the Add Money button.
                if (  float.Parse(global::GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0]) > v.entryAmount)
                {

                    // Hiding the background on odd rows gives alternating row shading.
                    if (i % 2 != 0)
                    {
                        go.GetComponent<Image>().enabled = false;
                    }
                    // Copies into locals so each listener keeps its own row's values instead of
                    // sharing the loop counter, which keeps changing.
                    int temp = i;
                    string s = v.roomId;
                    go.transform.Find("play_now_btn").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        play(temp, s);
                    });
                }
                else
                {
                    if (i % 2 != 0)
                    {
                        go.GetComponent<Image>().enabled = false;
                    }
                    go.transform.Find("play_now_btn").GetComponent<Image>().sprite = add_money_sprite;
                    go.transform.Find("play_now_btn/Text").GetComponent<Text>().text = "Add Money";
                    go.transform.Find("play_now_btn").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        MainMenuController.instance.HandleUiEvents(MainMenuButtonEvent.ADD_CASH);
                    });

                }
                // Counts every row, so i always equals the room's position in roomsList[0], which
                // play uses as its index.
                i++;

            }
            Debug.LogError("roooms updated");

        }
        public void OnChangeRoom(bool isClickOnNextButton)
        {
            Debug.Log("rommsssss = " + JsonConvert.SerializeObject(roomsList[0]));
            Debug.Log("change room call = " + isClickOnNextButton.ToString());
            if (isClickOnNextButton)
            {
                // With three rooms: 2 goes to 3 and wraps to 0, and going back from 0 gives -1,
                // which wraps to 2.
                currentRoomIndex++;
                if (currentRoomIndex >= roomsList[0].Count)
                    currentRoomIndex = 0;
            }
            else
            {
                currentRoomIndex--;
                if (currentRoomIndex < 0)
                    currentRoomIndex = roomsList[0].Count - 1;
            }

        }



        // Update is called once per frame
        void Update()
        {

        }
        public void play(int index, string id)
        {

            GlobalGameManager.instance.Init();

            Debug.LogError("before parsing");


            Debug.LogError("after parsing");
            // The room is read by position in the sorted list, so the index must come from the
            // same list the rows were built from.
            matchDetails.roomId = roomsList[0][index].roomId;
            // Fixed two-decimal text: 90 becomes "90.00".
            matchDetails.entryAmount = roomsList[0][index].entryAmount.ToString("0.00");
            matchDetails.winnigAmount = roomsList[0][index].winningAmount.ToString("0.00");
            GlobalGameManager.instance.setMatchDetails(matchDetails);
            PlayerPrefs.SetInt("PlayMode", 4);
            SoundManager.instance.ToggleBgMusic(false);
        
            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[9]);

        }
    }
}
