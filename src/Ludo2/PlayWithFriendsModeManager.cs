/*
 * Runs the play-with-friends lobby. A room creator waits for the socket to be ready and then asks
 * it to create a room. A joiner fetches the room list over the web service and then types a room
 * code. Room details arrive in OnRoomDataFound, which writes them into the shared MatchDetails,
 * works out the entry and winning amounts, and shows the code or details screen. OnClickOnButton
 * routes the lobby buttons and checks the player's coin balance before sending a private-room join
 * request over the socket. The roomCode and entryAmount fields are shared by these paths and are
 * overwritten by each room-details reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace Ludo2
{
    public class PlayWithFriendsModeManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the most recently awoken instance, so other scripts can reach this lobby
        /// without a reference.
        /// </summary>
        public static PlayWithFriendsModeManager instance;

        /// <summary>
        /// Lobby panels, looked up by casting a PlayWithFriendsScreens value to an index, so the
        /// array order must match the enum order.
        /// </summary>
        public GameObject[] screens;
        /// <summary>
        /// Cached from GlobalGameManager in Start; isRoomCreator on it decides between the create
        /// path and the join path throughout this class.
        /// </summary>
        private MatchDetails matchDetails;

        /// <summary>
        /// Initial values that OnRoomDataFound and the submit_room_code button replace with the
        /// server's table id and bet value.
        /// </summary>
        string roomCode = "R1434434HGL";
        string winningAmount = "80";
        int entryAmount = 50;

        /// <summary>
        /// Commission as a fraction (0.10 means 10%), overwritten from
        /// GlobalGameManager.commisionFriend in Start and again in OnRoomDataFound.
        /// </summary>
        double commission = 0.10f;
        /// <summary>
        /// Public rooms parsed from the GetLudoRoomDetails reply; GetRoomCommision searches it by
        /// roomId.
        /// </summary>
        List<RoomData> roomsList = new List<RoomData>();
        /// <summary>
        /// True when Start was entered from the menu's join/create request, so the room-list reply
        /// must leave the loading screen for the room-details reply to remove.
        /// </summary>
        bool myjoinmetchfrommenurequest = false;


        /// <summary>
        /// Appends a keypad digit to the OTP field, ignoring input once it holds 10 characters.
        /// </summary>
        public void onnumber_click(string number)
        {

            if (OTP.text.Length >= 10)
            {

                return;
            }
            OTP.text += number;
        }


        /// <summary>
        /// Deletes the last character of OTP; does nothing when it is already empty.
        /// </summary>
        public void OnClickOnBack_number()
        {
            if (OTP.text.Length > 0)
                OTP.text = OTP.text.Remove(OTP.text.Length - 1);
        }
        public InputField OTP;

        private void Awake()
        {
            instance = this;

        }

        private void Start()
        {
            // Coming from the menu's join/create request: show loading, ask the socket for the
            // stored rejoin table, and clear the global flag so a later scene load does not repeat
            // it.
            if (GlobalGameManager.instance.join_create_match_menu)
            {
                InGameUiManager.instance.ShowScreen(InGameScreens.LoadingScreen);
                SocketController.instance.GetRoomDetails(GlobalGameManager.instance.rejoinroomtable_id);
                GlobalGameManager.instance.join_create_match_menu = false;
                myjoinmetchfrommenurequest = true;
            }
            matchDetails = GlobalGameManager.instance.GetMatchDetails();

            // Creators must wait for the socket before creating a room; joiners instead load the
            // public room list, whose reply goes to OnServerResponseFound.
            if (matchDetails.isRoomCreator)
            {
                StartCoroutine(WaitAndSendCreateRoomRequest());
            }
            else
            {
                if (GlobalGameManager.instance.join_create_match_menu)
                {
                    InGameUiManager.instance.ShowScreen(InGameScreens.LoadingScreen);
                }

                WebServices.instance.SendRequest(RequestType.GetLudoRoomDetails, "{}", true, true, OnServerResponseFound);
            }
            commission = GlobalGameManager.instance.commisionFriend;

        }


        /// <summary>
        /// Hides every panel, then enables only the requested one and fills its labels from the
        /// current MatchDetails and player coins. Null entry amounts or coins show as empty text.
        /// </summary>
        void ShowScreen(PlayWithFriendsScreens screenName)
        {
            for (int i = 0; i < screens.Length; i++)
            {
                screens[i].SetActive(false);
            }

            screens[(int)screenName].SetActive(true);

            switch (screenName)
            {
                case PlayWithFriendsScreens.RoomCode:
                    int scrinIndex = (int)screenName;
                    screens[scrinIndex].transform.Find("RoomCode/Text").GetComponent<Text>().text = roomCode;
                    screens[scrinIndex].transform.Find("Entry/Text").GetComponent<Text>().text = GlobalGameManager.instance.GetMatchDetails().entryAmount ?? "";
                    break;

                case PlayWithFriendsScreens.JoinRoom:
                    scrinIndex = (int)screenName;
                    // Clears any previously typed code each time the join panel opens.
                    screens[scrinIndex].transform.Find("RoomCode").GetComponent<InputField>().text = "";
                    break;

                case PlayWithFriendsScreens.RoomDetails:
                    scrinIndex = (int)screenName;
                    screens[scrinIndex].transform.Find("Coin/Text").GetComponent<Text>().text = GlobalGameManager.instance.GetPlayerPersonalDetails().coins ?? "";
                    screens[scrinIndex].transform.Find("Winning/Text").GetComponent<Text>().text = GlobalGameManager.instance.GetMatchDetails().winnigAmount;
                    screens[scrinIndex].transform.Find("Entry/Text").GetComponent<Text>().text = GlobalGameManager.instance.GetMatchDetails().entryAmount ?? "";
                    break;
            }
        }

        /// <summary>
        /// Returns the first active panel as an enum value, or JoinRoom when none is active.
        /// </summary>
        PlayWithFriendsScreens GetActiveScreen()
        {
            for (int i = 0; i < screens.Length; i++)
            {
                if (screens[i].activeInHierarchy)
                {
                    return (PlayWithFriendsScreens)i;
                }
            }

            return PlayWithFriendsScreens.JoinRoom;
        }

        public void OnClickOnButton(string eventName)
        {
            // Buttons share one UI lock: taps are ignored while it is set, and otherwise the click
            // sound plays and the lock is set before the action is dispatched.
            if (InGameUiManager.instance.ISButtonLock())
            {
                return;
            }
            else
            {
                SoundManager.instance.PlaySound(Sounds.Click);
                InGameUiManager.instance.ToggleButtonLock(true);
            }

            switch (eventName)
            {
                case "back":
                    OnClickOnBackKey();
                    break;
                case "join_room":
                    ShowScreen(PlayWithFriendsScreens.JoinRoom);
                    break;

                case "share_room_code":

                    NativeFunctionalityIntegration.SharedInstance.ShareRoomCode(roomCode);
                    break;

                case "play_room_code":

                    // double.Parse throws if the stored coins string is not a number. With
                    // entryAmount 50 and coins "40", the balance message is shown and no join
                    // request is sent.
                    if (entryAmount > double.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().coins))
                    {
                        InGameUiManager.instance.ShowMessage("You dont have sufficient balance to play, please recharge your account.", null, "OK");
                    }
                    else
                    {
                        InGameUiManager.instance.showGameHidePanel();
                        InGameUiManager.instance.ShowScreen(InGameScreens.SearchingScreen);
                        SocketController.instance.SendPrivateRoomJoiningRequst(roomCode);
                    }
                    break;

                case "submit_room_code":
                    // Reads the typed code from the RoomCode InputField on screens[1]. A non-empty
                    // code replaces roomCode and asks the socket for that room's details, which
                    // come back through OnRoomDataFound.
                    string roomCodeGiven = screens[1].transform.Find("RoomCode").GetComponent<InputField>().text;

                    if (roomCodeGiven.Length > 0)
                    {
                        roomCode = roomCodeGiven;
                        InGameUiManager.instance.ShowScreen(InGameScreens.LoadingScreen);
                        SocketController.instance.GetRoomDetails(roomCode);
                    }
                    else
                    {
                        InGameUiManager.instance.ShowMessage("Please enter room code", null, "OK");
                    }
                    break;

                case "play_details":
                    if (entryAmount > double.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().coins))
                    {
                        InGameUiManager.instance.ShowMessage("You dont have sufficient balance to play, please recharge your account.", null, "OK");
                    }
                    else
                    {
                        InGameUiManager.instance.showGameHidePanel();
                        SocketController.instance.SendPrivateRoomJoiningRequst(roomCode);
                        InGameUiManager.instance.ShowScreen(InGameScreens.SearchingScreen);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends the create-room request once the socket reports WaitingForOpponent. Otherwise it
        /// polls with a growing delay of 1 s, 2 s, 3 s and so on, and calls ReConnect on every
        /// fifth failed check (5, 10 … 30). After the 31st failed check, about 1+2+…+31 = 496
        /// seconds in all, it stops and asks the player to retry, which restarts this coroutine, or
        /// to go back to the Ludo menu.
        /// </summary>
        IEnumerator WaitAndSendCreateRoomRequest()
        {
            float waitingDuration = 1.0f;
            bool isConnectedToServer = false;

            if (SocketController.instance.GetSocketState() == SocketState.WaitingForOpponent)
            {
                isConnectedToServer = true;
                SocketController.instance.SendCreateRoomRequest();
            }
            else
            {
                int counter = 0;
                int maxCounter = 30;

                while (!isConnectedToServer)
                {
                    yield return new WaitForSeconds(waitingDuration);
                    counter++;

                    if (SocketController.instance.GetSocketState() == SocketState.WaitingForOpponent)
                    {
                        SocketController.instance.SendCreateRoomRequest();
                        isConnectedToServer = true;
                    }
                    else
                    {
                        waitingDuration++;

                        if (counter > maxCounter)
                        {
                            // Setting the flag here only ends the loop; no request is sent on this
                            // path.
                            isConnectedToServer = true;
                            InGameUiManager.instance.DestroyOldScreen(InGameScreens.LoadingScreen);
                            InGameUiManager.instance.ShowMessage("Unable to connect to server please check your internet connection", () =>
                            {
                                StartCoroutine(WaitAndSendCreateRoomRequest());
                            }, () =>
                            {
                                InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                            }, "Yes", "No");
                        }
                        else
                        {
                            if (counter % 5 == 0)
                            {
                                SocketController.instance.ReConnect();
                            }
                        }
                    }
                }
            }

            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// Linear search of roomsList by roomId, turning the stored percentage into a fraction: a
        /// commission of 10 returns 0.1. An unknown roomId falls back to 0.10.
        /// </summary>
        double GetRoomCommision(string roomId)
        {
            for (int i = 0; i < roomsList.Count; i++)
            {
                if (roomsList[i].roomId == roomId)
                {
                    return (double)roomsList[i].commission / 100;
                }
            }

            return 0.10f;
        }

        /// <summary>
        /// Handles the room-details reply, an array whose first element carries success, roomId,
        /// betValue, players, gameMode and tableId. A success field containing "1" counts as valid.
        /// </summary>
        public void OnRoomDataFound(string serverResponse)
        {
            Debug.Log("on room data dfound  = " + serverResponse);
            JsonData data = JsonMapper.ToObject(serverResponse);

            if (data[0]["success"].ToString().Contains("1"))
            {
                GlobalGameManager.instance.GetMatchDetails().roomId = data[0]["roomId"].ToString();
                GlobalGameManager.instance.GetMatchDetails().entryAmount = data[0]["betValue"].ToString();
                GlobalGameManager.instance.GetMatchDetails().numberOfPlayers = int.Parse(data[0]["players"].ToString());

                // Any gameMode text containing "Classic" selects classic play; every other value
                // sets quick mode.
                if (data[0]["gameMode"].ToString().Contains("Classic"))
                {

                    GlobalGameManager.instance.GetMatchDetails().isQuickMode = false;

                }
                else
                {
                    GlobalGameManager.instance.GetMatchDetails().isQuickMode = true;

                }

                // The tableId becomes the room code used for sharing, for join requests and by the
                // socket.
                roomCode = data[0]["tableId"].ToString();

                GlobalGameManager.instance.roomCode = roomCode;
                SocketController.instance.SetTableId(roomCode);
                // Parsed as float and then cast, so a bet of "50.75" becomes an entryAmount of 50.
                entryAmount = (int)float.Parse(GlobalGameManager.instance.GetMatchDetails().entryAmount);
                commission = GlobalGameManager.instance.commisionFriend;

                // Pot minus commission: 50 entry × 4 players = 200, minus 200 × 0.10 = 20, stored
                // as "180.00".
                double winAmount = (float)entryAmount * (float)GlobalGameManager.instance.GetMatchDetails().numberOfPlayers;
                winAmount -= winAmount * commission;
                GlobalGameManager.instance.GetMatchDetails().winnigAmount = winAmount.ToString("0.00");

                if (matchDetails.isRoomCreator)
                {
                    ShowScreen(PlayWithFriendsScreens.RoomCode);
                }
                else
                {
                    ShowScreen(PlayWithFriendsScreens.RoomDetails);
                }
            }
            else
            {
                Debug.LogError("Room Details Response is not valid = " + serverResponse);
                InGameUiManager.instance.ShowMessage("Room details not found", null, "OK");
            }

            // The loading screen is removed whether or not the reply was valid.
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.LoadingScreen);
        }

        /// <summary>
        /// From RoomDetails it steps back within the lobby: to RoomCode for the creator, to
        /// JoinRoom for a joiner. From any other panel it leaves for the Ludo main menu behind a
        /// loading screen.
        /// </summary>
        public void OnClickOnBackKey()
        {
            PlayWithFriendsScreens screenName = GetActiveScreen();

            if (screenName == PlayWithFriendsScreens.RoomDetails)
            {
                if (matchDetails.isRoomCreator)
                {
                    ShowScreen(PlayWithFriendsScreens.RoomCode);
                }
                else
                {
                    ShowScreen(PlayWithFriendsScreens.JoinRoom);
                }
            }
            else
            {
                InGameUiManager.instance.ShowScreen(InGameScreens.LoadingScreen);
                InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
            }
        }


        /// <summary>
        /// Web-service callback. A non-empty errorMessage takes priority over the body, and every
        /// failure popup returns to the Ludo menu only when isShowErrorMessage is set.
        /// </summary>
        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {
            bool showWindow = GlobalGameManager.instance.Request_show_window;
            if (errorMessage.Length > 0)
            {

                if (isShowErrorMessage)
                {
                    InGameUiManager.instance.ShowMessage(errorMessage, () =>
                    {
                        InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);

                    }, "OK");
                }
            }
            else
            {
                if (serverResponse.Length > 0)
                {
                    if (requestType == RequestType.GetLudoRoomDetails)
                    {
                        bool isValidServerResponse = false;
                        JsonData data = JsonMapper.ToObject(serverResponse);

                        // Only a status of boolean true is accepted. Rooms whose isPrivate text
                        // contains "No" are appended to roomsList, and the list is not cleared
                        // here.
                        if (data["status"].Equals(true))
                        {
                            for (int i = 0; i < data["result"].Count; i++)
                            {
                                if (data["result"][i]["isPrivate"].ToString().Contains("No"))
                                {
                                    RoomData newRoomData = new RoomData();
                                    newRoomData.roomId = data["result"][i]["roomId"].ToString();
                                    newRoomData.roomName = data["result"][i]["roomTitle"].ToString();
                                    newRoomData.entryAmount = double.Parse(data["result"][i]["entryFee"].ToString());
                                    newRoomData.commission = double.Parse(data["result"][i]["commision"].ToString());

                                    // Per-room winnings use a percentage commission: entry 10 × 2
                                    // players = 20, minus 20 × 10/100 = 2, giving 18.
                                    double winAmount = newRoomData.entryAmount * matchDetails.numberOfPlayers;
                                    newRoomData.winningAmount = winAmount - (winAmount * ((double)newRoomData.commission / 100));

                                    roomsList.Add(newRoomData);
                                }
                            }

                            // The join panel is shown only when Request_show_window is false. The
                            // loading screen stays when the menu request is still waiting for its
                            // room-details reply.
                            if (!GlobalGameManager.instance.Request_show_window)
                            {
                                Debug.Log("create match menu from request= " + myjoinmetchfrommenurequest);
                                if (!myjoinmetchfrommenurequest)
                                {
                                    InGameUiManager.instance.DestroyOldScreen(InGameScreens.LoadingScreen);
                                }
                                else
                                {
                                    myjoinmetchfrommenurequest = false;
                                }
                                Debug.Log("Show join room screen by condition = " + GlobalGameManager.instance.Request_show_window);
                                ShowScreen(PlayWithFriendsScreens.JoinRoom);
                            }

                            isValidServerResponse = true;
                        }

                        if (!isValidServerResponse)
                        {
                            if (isShowErrorMessage)
                            {
                                InGameUiManager.instance.ShowMessage("Serever response not valid.", () =>
                                {
                                    InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);

                                }, "OK");
                            }
                        }
                    }

                }
                else
                {
                    if (isShowErrorMessage)
                    {
                        InGameUiManager.instance.ShowMessage("Server response not found", () =>
                        {
                            InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);

                        }, "OK");
                    }
                }
            }
        }
    }
}
