/*
 * Runs a twelve-slot prize wheel in two modes: a free spin and a paid spin where the player first
 * stakes a bet chosen from server-supplied chips. On start it fills the wheel with fixed prizes,
 * downloads the chip table and builds one button per chip. Picking a chip copies that chip's
 * twelve prizes onto the wheel and sets the stake. A paid spin posts the bet, then picks a random
 * slot and rotates the wheel onto it. Confirming the result posts the winnings to one of two
 * endpoints chosen by whether a stake is set. Shared fields such as isSpinning, betPlaced and
 * selected_bet_amount tie these steps together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Ludo2
{

    public class FortuneWheelScript : MonoBehaviour
    {

        /// <summary>
        /// Prize labels in wheel order; the spin code assumes exactly twelve entries, with entry i
        /// drawn 30 degrees further round than entry i-1.
        /// </summary>
        public List<Text> allPrize = new List<Text>();
        /// <summary>
        /// Set in Awake so other scripts can reach the active wheel; a later instance replaces it.
        /// </summary>
        public static FortuneWheelScript instance;
        public Transform wheel;
        private const int TOTAL_COLUMNS_IN_WHEEL = 12;
        /// <summary>
        /// Captured once in Start and restored before every spin, so each target angle is measured
        /// from the same starting pose rather than from where the last spin stopped.
        /// </summary>
        Quaternion inititalWheelRotation;
        public int columnIndex;
        private const float duration = 6f;
        private const int numberOfRounds = 10;
        /// <summary>
        /// True from the start of a bet or spin until the prize is shown; it blocks new spins and
        /// chip selection meanwhile.
        /// </summary>
        private bool isSpinning;
        /// <summary>
        /// Gates only the free Spin path and is cleared after each free spin; ToggleSpinAvailable
        /// sets it from outside.
        /// </summary>
        private bool isSpinAvailable;
        public string winPrize;
        public Sprite[] chips_sprite;
        public GameObject chip_prefab;
        public Transform chip_context;
        public Color highlight_color, normal_color;
        public int amountWin;
        /// <summary>
        /// Zero means no paid chip is selected: the spin button then does nothing, and "ok" posts
        /// winnings to the free-spin endpoint.
        /// </summary>
        public float selected_bet_amount;
        public GameObject spinWheel, message;

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            spinWheel.SetActive(true);
            message.SetActive(false);


            // Must run before any spin because both spin methods reset the wheel to this rotation.
            inititalWheelRotation = wheel.transform.rotation;
            winPrize = "";

            MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
            // The server reply arrives later through OnServerResponseFound; the direct call on the
            // next line fills the wheel with fixed prizes at once without waiting.
            WebServices.instance.SendRequest(RequestType.GetSpinPrices, "{}", true, true, OnServerResponseFound);
            OnServerResponseFound(RequestType.GetSpinPrices, "", false, "");
            // The chip table loads separately; the FetchingData screen shown next is removed when
            // that coroutine finishes.
            StartCoroutine(getspinner_data());
            MainMenuController.instance.ShowScreen(MainMenuScreens.FetchingData);
        }
        public List<chip_value> chip_values = new List<chip_value>();
        public IEnumerator getspinner_data()
        {
            WWWForm form = new WWWForm();

            UnityWebRequest request = UnityWebRequest.Post("http://game-server.example:3001/getSpinner", form);
            yield return request.SendWebRequest();

            string res = request.downloadHandler.text;
            print("getspinner responce = " + res);

            // Deserializes only when the request reported no error; otherwise data stays null and
            // the failure branch below shows a generic message.
            chip_value_reponce data = string.IsNullOrEmpty(request.error) ? JsonConvert.DeserializeObject<chip_value_reponce>(res) : null;


            if (data != null && data.status)
            {
                // Replaces any earlier chip list; on failure the old list, empty at first, is kept
                // and chips_init builds nothing from it.
                chip_values = data.result;
            }
            else
            {
                MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
                MainMenuController.instance.ShowMessage(data != null ? data.message : "Server response not found.",
                () => { MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu); }, "OK");
            }
            MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
            chips_init(chip_values);
        }

        /// <summary>
        /// Shape of the chip download: a success flag, a message shown on failure, and the chip
        /// rows.
        /// </summary>
        public class chip_value_reponce
        {
            public bool status;
            public string message;
            public List<chip_value> result;
        }

        /// <summary>
        /// One bet option: spinner_betamt is the stake, and spinner_value1 through spinner_value12
        /// become the prizes for wheel slots 0 to 11. A row with a zero stake is kept as the
        /// free-spin prize set.
        /// </summary>
        public class chip_value
        {
            public int spinner_id;
            public float spinner_betamt;
            public float spinner_value1;
            public float spinner_value2;
            public float spinner_value3;
            public float spinner_value4;
            public float spinner_value5;
            public float spinner_value6;
            public float spinner_value7;
            public float spinner_value8;
            public float spinner_value9;
            public float spinner_value10;
            public float spinner_value11;
            public float spinner_value12;
        }


        /// <summary>
        /// Free spin: allowed only when no spin is running and a spin has been made available.
        /// </summary>
        private void Spin()
        {
            if (isSpinning)
                return;
            if (!isSpinAvailable)
            {
                return;
            }
            isSpinning = true;
            isSpinAvailable = false;

            columnIndex = Random.Range(0, TOTAL_COLUMNS_IN_WHEEL);
            winPrize = allPrize[columnIndex].text;
            // Short-circuit keeps Convert.ToInt32 from seeing text that contains "Loos"; any other
            // label must be an integer string here.
            if (winPrize.Contains("Loos") || Convert.ToInt32(winPrize) == 0)
            {
                amountWin = 0;
            }
            else
                amountWin = int.Parse(winPrize);

            wheel.rotation = inititalWheelRotation;
            // Each of the twelve slots spans 360 / 12 = 30 degrees; for columnIndex 4 the wheel
            // turns 120 + 3600 = 3720 degrees in total.
            float targetRotationAngle = 30f * columnIndex;

            targetRotationAngle += 360f * numberOfRounds;

            // FastBeyond360 makes DOTween perform all ten extra turns instead of the shortest
            // path, and the negative forward axis turns the wheel the other way from a positive
            // angle.
            wheel.DORotate(-Vector3.forward * targetRotationAngle, duration, RotateMode.FastBeyond360).OnComplete(() =>
            {
                /*Ending ceremony for spin */
                ShowPrize();
            });
        }
        int chip_amt;
        private bool betPlaced;
        /// <summary>
        /// Paid spin, run in two passes: the first pass checks funds and starts place_bet, which
        /// calls back here with betPlaced set so the second pass does the actual spin.
        /// </summary>
        private void Spin_bet()
        {
            if (isSpinning)
                return;
            // The balance check adds mainWallet and winWallet, both parsed as floats; with
            // mainWallet 30 and winWallet 25 a bet of 50 is allowed.
            if (selected_bet_amount != 0 && !betPlaced)
            {
                if (float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) +
                    float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().winWallet) >= selected_bet_amount)
                {
                    // Set before the request so repeated clicks and chip changes are ignored while
                    // the bet is in flight.
                    isSpinning = true;
                    StartCoroutine(place_bet(selected_bet_amount));
                    return;
                }
                else
                {
                    MainMenuController.instance.ShowMessage("Insufficient Coins!",
                        () => { MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement); }, null,
                        "Add Money", "Cancel");
                    return;
                }
            }
            // Clears the flag so the next press of the spin button places a fresh bet.
            betPlaced = false;
            // Chip buttons are disabled for the rest of this screen so the stake and prize set
            // cannot change after the bet.
            foreach (Transform chip_ in chip_context)
            {
                Button button;
                if (chip_.TryGetComponent<Button>(out button))
                {
                    button.interactable = false;
                }
            }


            isSpinning = true;
            isSpinAvailable = false;

            columnIndex = Random.Range(0, TOTAL_COLUMNS_IN_WHEEL);
            winPrize = allPrize[columnIndex].text;
            if (winPrize.Contains("Loos"))
            {
                amountWin = 0;
            }
            else
                amountWin = Mathf.RoundToInt(float.Parse(winPrize));

            wheel.rotation = inititalWheelRotation;
            Debug.LogError("Column Index = " + columnIndex);
            Debug.LogError($"initial wheel rotation = {inititalWheelRotation.z}");
            float targetRotationAngle = 30f * columnIndex;
            Debug.LogError($"target rotation angle desided = {targetRotationAngle}");
            // Same angle rule as the free spin: 30 degrees per slot plus ten full turns.
            targetRotationAngle += 360f * 10f;
            GetComponent<AudioSource>().Play();
            // Background music is paused while the wheel sound plays and resumed in the completion
            // callback if the SoundManager still exists.
            SoundManager.instance.bgMusic.Stop();
            wheel.DORotate(-Vector3.forward * targetRotationAngle, duration, RotateMode.FastBeyond360).OnComplete(() =>
            {
                GetComponent<AudioSource>().Stop();
                /*Ending ceremony for spin */
                ShowPrize_bet();
                if (SoundManager.instance != null)
                {
                    SoundManager.instance.bgMusic.Play();
                }
            });
        }

        /// <summary>
        /// Ends a free spin: shows the result popup and starts the 86400-second (24-hour) wait
        /// before the next free spin.
        /// </summary>
        private void ShowPrize()
        {
            Debug.LogError("Last wheel rotation = " + wheel.transform.rotation.z);
            Debug.LogError("Showing Prize");
            isSpinning = false;
            Debug.LogError("Showing Prize 1111 ");
            spinWheel.SetActive(false);
            message.SetActive(true);
            Debug.LogError("Showing Prize 3333 ");

            if (amountWin != 0)
            {
                // Both branches write the amount into the coin label, so a loss shows 0 there.
                message.transform.Find("popup/pnl/coin/Text").GetComponent<Text>().text = amountWin + "";
                message.transform.Find("popup/Text").GetComponent<Text>().text = "YOU WON " + amountWin + " Coins!";

                Debug.LogError("Showing Prize 22222 ");

            }
            else
            {
                message.transform.Find("popup/pnl/coin/Text").GetComponent<Text>().text = amountWin + "";
                message.transform.Find("popup/Text").GetComponent<Text>().text = "Better Luck Next Time!";
            }
            SetTimerForSpinWheel.instance.StartTimer(86400);
        }
        /// <summary>
        /// Same popup as ShowPrize but starts no cooldown timer, since paid spins are limited only
        /// by the stake.
        /// </summary>
        private void ShowPrize_bet()
        {
            Debug.LogError("Showing Prize" + amountWin);
            isSpinning = false;
            Debug.LogError("Showing Prize 1111 ");
            spinWheel.SetActive(false);
            message.SetActive(true);
            Debug.LogError("Showing Prize 3333 ");

            if (amountWin != 0)
            {
                message.transform.Find("popup/pnl/coin/Text").GetComponent<Text>().text = amountWin + "";
                message.transform.Find("popup/Text").GetComponent<Text>().text = "YOU WON " + amountWin + " Coins!";

                Debug.LogError("Showing Prize 22222 ");

            }
            else
            {
                message.transform.Find("popup/pnl/coin/Text").GetComponent<Text>().text = amountWin + "";
                message.transform.Find("popup/Text").GetComponent<Text>().text = "Better Luck Next Time!";
            }

        }
        /// <summary>
        /// Receives UI button events by name; unknown names are only logged.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            switch (eventName)
            {
                case "spin":
                    // With no stake selected the spin button has no effect, so Spin_bet is only
                    // reached in paid mode.
                    if (selected_bet_amount != 0)
                    {
                        Spin_bet();
                    }
                    break;
                case "close":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                    break;
                case "ok":
                    Debug.LogError("calling ok hit");
                    UpdateSpinData addinfo = new UpdateSpinData();
                    addinfo.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? "";
                    addinfo.userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName ?? "";
                    addinfo.coins = amountWin + "";
                    JsonMapper.ToJson(addinfo);

                    MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);

                    // The stake decides the payout endpoint: zero goes to the free-spin transfer,
                    // anything else to the bet transfer.
                    if (selected_bet_amount == 0)
                    {
                        StartCoroutine(addcoin(amountWin));
                    }
                    else
                    {
                        StartCoroutine(addcoin_bet(amountWin));
                    }
                    break;
                default:
                    Debug.LogError("Unhandled event found " + eventName);
                    break;
            }
        }



        /// <summary>
        /// Posts the free-spin winnings, then refreshes user data and returns to the main menu
        /// whatever the reply says.
        /// </summary>
        IEnumerator addcoin(int coins)
        {
            WWWForm form = new WWWForm();
            form.AddField("amount", coins);
            form.AddField("userId", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            print("mu username  adddeddd=  " + GlobalGameManager.instance.GetPlayerPersonalDetails().userName);
            form.AddField("name", GlobalGameManager.instance.GetPlayerPersonalDetails().userName);

            UnityWebRequest req = UnityWebRequest.Post("https://game-server.example:3001/transferamount", form);
            yield return req.SendWebRequest();
            print("responce add coins spin= " + req.downloadHandler.text);


            Debug.LogError("Time Claim  " + System.DateTime.Now);
            MainMenuController.instance.FetchUserData();
            MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
        }
        /// <summary>
        /// Same as addcoin but posts to the bet-payout endpoint.
        /// </summary>
        IEnumerator addcoin_bet(int coins)
        {
            WWWForm form = new WWWForm();
            form.AddField("amount", coins);
            form.AddField("userId", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            print("mu username  adddeddd=  " + GlobalGameManager.instance.GetPlayerPersonalDetails().userName);
            form.AddField("name", GlobalGameManager.instance.GetPlayerPersonalDetails().userName);

            UnityWebRequest req = UnityWebRequest.Post("https://game-server.example:3001/transferamount_spin_bet", form);
            yield return req.SendWebRequest();
            print("responce add coins spin= " + req.downloadHandler.text);


            Debug.LogError("Time Claim  " + System.DateTime.Now);
            MainMenuController.instance.FetchUserData();
            MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
        }

        /// <summary>
        /// Posts the stake, and on a reply whose status is true deducts it locally and resumes
        /// Spin_bet for the actual spin.
        /// </summary>
        IEnumerator place_bet(float coins)
        {
            WWWForm form = new WWWForm();
            // The server receives selected_bet_amount in both "amount" and "place_bet_amount"; the
            // coins argument is used only for the local wallet deduction.
            form.AddField("amount", selected_bet_amount.ToString());
            form.AddField("userId", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            print("mu username  adddeddd=  " + GlobalGameManager.instance.GetPlayerPersonalDetails().userName);
            print("mu username  amount=  " + selected_bet_amount.ToString());
            form.AddField("name", GlobalGameManager.instance.GetPlayerPersonalDetails().userName);
            form.AddField("place_bet_amount", selected_bet_amount.ToString());

            UnityWebRequest req = UnityWebRequest.Post("http://game-server.example:3001/spin_place_bet", form);
            yield return req.SendWebRequest();
            print("responce place bet spin= " + req.downloadHandler.text);
            // The error check comes first so the body is parsed as JSON only when the request
            // succeeded; the comparison needs a JSON boolean true.
            if (!string.IsNullOrEmpty(req.error) || !JsonMapper.ToObject(req.downloadHandler.text)["status"].Equals(true))
            {
                // Clearing isSpinning lets the player choose another chip or retry after a
                // rejected bet.
                isSpinning = false;
                MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                MainMenuController.instance.ShowMessage("Could not place bet.", null, "OK");
                yield break;
            }
            // The whole stake comes off mainWallet in the local copy, even though the balance
            // check also counted winWallet; FetchUserData then reloads the figures from the
            // server.
            GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = ((float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - coins).ToString());

            MainMenuController.instance.FetchUserData();
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
            // Must be cleared before calling Spin_bet, whose first check returns early while
            // isSpinning is true.
            isSpinning = false;
            betPlaced = true;
            Spin_bet();
        }

        /// <summary>
        /// Called by the timer side to allow or block the free spin; only the true case changes the
        /// timer text.
        /// </summary>
        public void ToggleSpinAvailable(bool isShow)
        {
            isSpinAvailable = isShow;

            if (isShow)
            {
                SetTimerForSpinWheel.instance.timerText.text = "Spin is available";
            }
        }

        public chip_value chip_value_;
        /// <summary>
        /// Creates one chip button per row with a non-zero stake and selects the first one
        /// automatically.
        /// </summary>
        public void chips_init(List<chip_value> _data)
        {
            int index_sprite = 0;
            int index_click = 0;
            foreach (var i in _data)
            {
                if (i.spinner_betamt != 0)
                {
                    GameObject chip = Instantiate(chip_prefab, chip_context);
                    chip.transform.Find("Text").GetComponent<Text>().text = i.spinner_betamt + "";
                    // Sprites cycle through chips_sprite: with three sprites, rows 0 to 2 use
                    // sprites 0 to 2, row 3 resets to sprite 0, and row 4 gets sprite 1.
                    // Zero-stake rows also advance the index.
                    if (index_sprite < chips_sprite.Length)
                    {
                        chip.GetComponent<Image>().sprite = chips_sprite[index_sprite];
                    }
                    else
                    {
                        index_sprite = 0;
                        chip.GetComponent<Image>().sprite = chips_sprite[index_sprite];
                    }
                    // Copied into a local so each listener keeps its own row id instead of sharing
                    // the loop variable.
                    int id = i.spinner_id;
                    // Only the first chip created is selected here, which sets its prizes and
                    // stake before the player touches anything.
                    if (index_click == 0)
                    {
                        index_click = 1;
                        chip_click(id, chip);
                    }
                    chip.GetComponent<Button>().onClick.AddListener(delegate { chip_click(id, chip); });



                }
                else
                {
                    // A zero-stake row is the free-spin prize set used by default_spin_values; if
                    // several exist, the last one wins.
                    chip_value_ = i;
                }
                index_sprite++;
            }
        }

        /// <summary>
        /// Selects a chip: resets every chip to normal_color, highlights this one, loads its twelve
        /// prizes onto the wheel and makes its stake the current bet.
        /// </summary>
        public void chip_click(int id, GameObject chip2_btn)
        {
            if (isSpinning)
                return;

            // chip_context is enumerated as Transform children, so each child needs an Image.
            foreach (var i in chip_context)
            {
                (i as Transform).gameObject.GetComponent<Image>().color = normal_color;
            }
            chip2_btn.GetComponent<Image>().color = highlight_color;

            // Matched by spinner_id in the downloaded list, so a click only works for ids in
            // chip_values.
            chip_value foundAccount = chip_values.Find(x => x.spinner_id == id);
            print("clicked amount = " + foundAccount.spinner_betamt);
            if (foundAccount != null)
            {
                allPrize[0].text = foundAccount.spinner_value1.ToString();
                allPrize[1].text = foundAccount.spinner_value2.ToString();
                allPrize[2].text = foundAccount.spinner_value3.ToString();
                allPrize[3].text = foundAccount.spinner_value4.ToString();
                allPrize[4].text = foundAccount.spinner_value5.ToString();
                allPrize[5].text = foundAccount.spinner_value6.ToString();
                allPrize[6].text = foundAccount.spinner_value7.ToString();
                allPrize[7].text = foundAccount.spinner_value8.ToString();
                allPrize[8].text = foundAccount.spinner_value9.ToString();
                allPrize[9].text = foundAccount.spinner_value10.ToString();
                allPrize[10].text = foundAccount.spinner_value11.ToString();
                allPrize[11].text = foundAccount.spinner_value12.ToString();

                selected_bet_amount = foundAccount.spinner_betamt;
            }
        }

        /// <summary>
        /// Switches the wheel back to free mode: loads the zero-stake row and clears the stake, or,
        /// if no such row was downloaded, writes fixed prizes and leaves the stake unchanged.
        /// </summary>
        public void default_spin_values()
        {
            if (chip_value_ != null)
            {
                chip_value foundAccount = chip_value_;

                allPrize[0].text = foundAccount.spinner_value1.ToString();
                allPrize[1].text = foundAccount.spinner_value2.ToString();
                allPrize[2].text = foundAccount.spinner_value3.ToString();
                allPrize[3].text = foundAccount.spinner_value4.ToString();
                allPrize[4].text = foundAccount.spinner_value5.ToString();
                allPrize[5].text = foundAccount.spinner_value6.ToString();
                allPrize[6].text = foundAccount.spinner_value7.ToString();
                allPrize[7].text = foundAccount.spinner_value8.ToString();
                allPrize[8].text = foundAccount.spinner_value9.ToString();
                allPrize[9].text = foundAccount.spinner_value10.ToString();
                allPrize[10].text = foundAccount.spinner_value11.ToString();
                allPrize[11].text = foundAccount.spinner_value12.ToString();
                selected_bet_amount = 0;
            }
            else
            {
                allPrize[0].text = "0";
                allPrize[1].text = "5";
                allPrize[2].text = "0";
                allPrize[3].text = "10";
                allPrize[4].text = "0";
                allPrize[5].text = "5";
                allPrize[6].text = "0";
                allPrize[7].text = "15";
                allPrize[8].text = "0";
                allPrize[9].text = "5";
                allPrize[10].text = "0";
                allPrize[11].text = "20";
            }
        }


        /// <summary>
        /// Callback for WebServices and also called directly from Start.
        /// </summary>
        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {

            Debug.Log("wheel resounce = " + serverResponse);

            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);

            // The GetSpinPrices reply body is not read; the wheel always gets the fixed twelve
            // prizes and the timer is restarted from the current local time.
            if (requestType == RequestType.GetSpinPrices)
            {
                allPrize[0].text = "0";
                allPrize[1].text = "5";
                allPrize[2].text = "0";
                allPrize[3].text = "10";
                allPrize[4].text = "0";
                allPrize[5].text = "5";
                allPrize[6].text = "0";
                allPrize[7].text = "15";
                allPrize[8].text = "0";
                allPrize[9].text = "5";
                allPrize[10].text = "0";
                allPrize[11].text = "20";
                GlobalGameManager.instance.currentSpinDatatime = DateTime.Now;
                SetTimerForSpinWheel.instance.AfterGetTimeFromServer();
            }

            else if (requestType == RequestType.ClaimSpinPrice)
            {
                // When errors should be shown, an error message takes priority over an empty
                // reply, and either stops further handling.
                if (isShowErrorMessage)
                {
                    if (errorMessage.Length > 0)
                    {
                        MainMenuController.instance.ShowMessage(errorMessage, null, "OK");
                        return;
                    }

                    if (serverResponse.Length <= 0)
                    {
                        MainMenuController.instance.ShowMessage("Server response not found.", null, "OK");
                        return;
                    }
                }

                // Only a JSON reply whose status is true refreshes the user and returns to the
                // main menu; any other status changes nothing.
                if (JsonMapper.ToObject(serverResponse)["status"].Equals(true))
                {

                    Debug.LogError("Time Claim  " + System.DateTime.Now);
                    MainMenuController.instance.FetchUserData();
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                }
            }

        }
    }
}
