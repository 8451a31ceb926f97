/*
 * Requests leaderboard data from the server when the screen starts, then builds one UI row per
 * entry with positive winnings for the game chosen by a filter button. Start calls GetLeaderboard,
 * which shows the loading screen and sends the request. WebServices passes the reply to
 * OnServerResponseFound, which closes the loading screen, reports any error, or stores the parsed
 * response in global_data and shows the first filter. filter reads only global_data, so it needs a
 * successful response first, and each call clears the container and rebuilds it from one list. The
 * nested classes describe the JSON shape the response is deserialized into.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using LitJson;


public class LeaderboardScreen : MonoBehaviour
{

    /// <summary>
    /// Row prefab: it needs children named sr, name and winnings, each with a Text component, and
    /// an Outline on its root, because filter looks them up by those names and throws a null
    /// reference if one is missing.
    /// </summary>
    public GameObject leaderboardObj;
    public Transform container;
    /// <summary>
    /// Indexed by filter number minus one, so filter(11) needs at least eleven buttons here.
    /// </summary>
    public Button[] filterbutton;

    /// <summary>
    /// Filled by OnServerResponseFound; filter dereferences it and its data, so filter throws if it
    /// is called before a successful response.
    /// </summary>
    public leaderBoard_responce global_data;


    private void GetLeaderboard()
    {
        // The error, empty-response and Leaderboard branches of OnServerResponseFound each remove
        // this loading screen again.
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true);
        // Sends an empty JSON object as the body; the result comes back through the
        // OnServerResponseFound callback, not as a return value.
        WebServices.instance.SendRequest(RequestType.Leaderboard, "{}", true, true, OnServerResponseFound);
    }



    public void OnServerResponseFound(RequestType requestCode, string serverResponse, bool isShowErrorMessage, string errorMessage)
    {
        Debug.Log("Enter in method OnServerResponseFound serverResponse = " + serverResponse + " requestCode = " + requestCode);

        // Errors are checked before content, so a non-empty errorMessage wins even when
        // serverResponse also has text. The popup appears only when the caller asked for it, but
        // the loading screen is closed either way.
        if (!string.IsNullOrEmpty(errorMessage))
        {
            // is error message present then opens popup
            if (isShowErrorMessage)
            {
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = "Server response not found.";
                }
                MainMenuController.instance.ShowMessage(errorMessage);
            }
            MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING, false, false);

        }
        else if (string.IsNullOrEmpty(serverResponse))
        {
            // No error but no body: the loading screen is closed and this fixed message is shown
            // regardless of isShowErrorMessage.
            MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING, false, false);
            MainMenuController.instance.ShowMessage("Server response not found.");
        }
        else
        {

            
            if (requestCode == RequestType.Leaderboard)
            {
                MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING, false, false);

                // Parsed with LitJson only to read status and message; the typed object below
                // comes from a second parse of the same text with Newtonsoft.
                JsonData jsonResult = JsonMapper.ToObject(serverResponse);

                if (jsonResult["status"].Equals(true))
                {

                    global_data = JsonConvert.DeserializeObject<leaderBoard_responce>(serverResponse);

                    // Shows the first game's list by default, which also disables the first filter
                    // button.
                    filter(1);

                }
                else
                {
                    // On a false status the server's message is shown and global_data keeps
                    // whatever it held before, so an earlier board stays usable.
                    MainMenuController.instance.ShowMessage(jsonResult["message"].ToString());
                }

                
            }
            else
            {
                Debug.LogError("Unhandled Server response " + requestCode);
            }

        }
    }


    /// <summary>
    /// Rebuilds the rows for game i: 1 dvst, 2 andarbahar, 3 sevenupdown, 4 rummy, 5 teenpatti, 6
    /// ludo, 7 aviator, 8 car_roulette, 9 roulette, 10 fruit_cutter, 11 dreamcatcher. Any other i
    /// that still has a button at i - 1 only clears the container. An i below 1 or past the button
    /// array throws before anything is cleared.
    /// </summary>
    public void filter(int i)
    {
        foreach(var v in filterbutton)
        {
            v.interactable = true;

        }

        // The selected button is disabled so it reads as active and cannot be pressed again; all
        // the others were re-enabled just above.
        filterbutton[i - 1].interactable = false;


        foreach (Transform child in container)
        {
            // Destroy is deferred to the end of the frame, so the old rows are still children
            // while the new ones are added during this call.
            Destroy(child.gameObject);
        }


        if(i == 1)
        {

            // j is the displayed position and counts only the rows that are shown. Amounts 50, 0,
            // 20 give positions 1 and 2, in the server's list order.
            int j = 1;


            foreach (var v in global_data.data.dvst)
            {
                // float.Parse uses the current culture and throws on a null or non-numeric amt.
                // That stops the rebuild, leaving only the rows created so far.
                if(float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    // Highlights the logged-in user's row by comparing the entry's userId with the
                    // global user id.
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;
                }

               

            }

        }

        else if (i == 2)
        {

            int j = 1;


            // Same row-building steps as filter 1, applied to the andarbahar list.
            foreach (var v in global_data.data.andarbahar)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;

                }

            }
        }
        else if (i == 3)
        {

            int j = 1;


            foreach (var v in global_data.data.sevenupdown)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;
                }

            }

        }

        else if (i == 4)
        {

            int j = 1;



            foreach (var v in global_data.data.rummy)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;
                }

            }

        }

        else if (i == 5)
        {

            int j = 1;


            foreach (var v in global_data.data.teenpatti)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;

                }

            }
        }

        else if (i == 6)
        {

            int j = 1;


            foreach (var v in global_data.data.ludo)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;
                }

            }
        }

        else if (i == 7)
        {

            int j = 1;

            
            // Same steps again for the aviator list; positions restart at 1 for every filter.
            foreach (var v in global_data.data.aviator)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;
                }

            }


        }

        else if (i == 8)
        {

            int j = 1;


            foreach (var v in global_data.data.car_roulette)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;
                }

            }
        }

        else if (i == 9)
        {

            int j = 1;

            foreach (var v in global_data.data.roulette)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;
                }

            }

        }

        else if (i == 10)
        {

            int j = 1;




            foreach (var v in global_data.data.fruit_cutter)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;


                }

            }

        }

        else if (i == 11)
        {

            int j = 1;




            // Last branch: the dreamcatcher list, built with the same steps as filter 1.
            foreach (var v in global_data.data.dreamcatcher)
            {
                if (float.Parse(v.amt) > 0)
                {
                    Transform t = Instantiate(leaderboardObj, container).transform;

                    t.Find("sr").GetComponent<Text>().text = "" + j;
                    t.Find("name").GetComponent<Text>().text = v.name;
                    t.Find("winnings").GetComponent<Text>().text = v.amt;
                    t.GetComponent<Outline>().enabled = (v.userId == GlobalGameManager.USER_ID);

                    j++;
                }

            }
        }






    }



    // Start is called before the first frame update
    void Start()
    {
        // Requests fresh data once, when Unity starts this component before its first frame.
        GetLeaderboard();
    }



    /// <summary>
    /// Typed shape of the Leaderboard response: status mirrors the flag read through LitJson, and
    /// data holds one list per game.
    /// </summary>
    public class leaderBoard_responce
    {
        public bool status;
        public leaderbaord_data data;

    }


    /// <summary>
    /// Each list is filled from the JSON key with the same name. A key absent from the response
    /// leaves its list null, and filter then throws on the foreach for that game.
    /// </summary>
    public class leaderbaord_data
    {
        public List<leaderBoard_list> ludo;
        public List<leaderBoard_list> teenpatti;
        public List<leaderBoard_list> rummy;
        public List<leaderBoard_list> andarbahar;
        public List<leaderBoard_list> dreamcatcher;
        public List<leaderBoard_list> roulette;
        public List<leaderBoard_list> car_roulette;
        public List<leaderBoard_list> fruit_cutter;
        public List<leaderBoard_list> aviator;
        public List<leaderBoard_list> sevenupdown;
        public List<leaderBoard_list> dvst;
        public List<leaderBoard_list> Dreamcatcher;


    }

    /// <summary>
    /// One entry: amt is kept as text and shown as received, parsed only to skip zero or negative
    /// amounts, and userId drives the highlight.
    /// </summary>
    public class leaderBoard_list
    {
            
        public string amt;
        public string name;
        public int rank;
        public int userId;
    }
}
