/*
 * Runs a seven-day daily bonus panel. When the panel is enabled, it shows the loading screen and
 * asks the server for the user's last bonus date. It then uses the whole days since that date and
 * a day index stored in PlayerPrefs to mark each day button as upcoming, claimed or claimable.
 * Clicking a day posts that day's amount from price_days to the server, and on success stores the
 * day in PlayerPrefs for the next enable to read. Both requests hide the loading screen once a
 * response arrives, then show a message through MainMenuController.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class daily_bonus : MonoBehaviour
{
    public GameObject graound_money;
    /// <summary>
    /// One button per day; the loops index entries 0 to 6, so at least seven are needed.
    /// </summary>
    public List<Button> Buttons_days;
    /// <summary>
    /// Bonus amount per day, read as price_days[day - 1], so day 1 maps to index 0.
    /// </summary>
    public List<int> price_days;

    /// <summary>
    /// When set, OnDisable animates it out through its AnimatableObject and then destroys it.
    /// </summary>
    private GameObject gb;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        // The loading screen stays up until getlastbonusdate gets its response and hides it.
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true, null, null, null, "", "");
        StartCoroutine(getlastbonusdate());
    }


    private void OnDisable()
    {
        if (gb != null)
        {
            gb.GetComponent<AnimatableObject>().Animate(false);
            Destroy(gb);
        }
    }

    public IEnumerator getlastbonusdate()
    {

        WWWForm form = new WWWForm();
        form.AddField("userId", GlobalGameManager.USER_ID);
        UnityWebRequest Loginrequest = UnityWebRequest.Post("http://api.example:3001/getDailyBonus_Date", form);
        yield return Loginrequest.SendWebRequest();
        Debug.Log("lastdaily_bonus Date " + Loginrequest.downloadHandler.text);
        // The body is deserialized without checking the request error; a null result or status
        // false falls to the error branch below.
        daily_bonus_date_reponce userdata = JsonConvert.DeserializeObject<daily_bonus_date_reponce>(Loginrequest.downloadHandler.text);

        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true, null, null, null, "", "");

        if (userdata != null && userdata.status)
        {
            Debug.Log(userdata.data[0].last_daily_bonus_date);
            if (userdata.data[0].last_daily_bonus_date != null)
            {
                // Kept on GlobalGameManager as well as used for the local day difference.
                GlobalGameManager.instance.last_dailly_bonusdate = Convert.ToDateTime(userdata.data[0].last_daily_bonus_date);
                DateTime lastdailybonusdate = DateTime.Now;
                Debug.Log("now time = " + lastdailybonusdate);
                // TimeSpan.Days counts whole days only: a last bonus 30 hours ago gives 1, 20
                // hours ago gives 0, and 50 hours ago gives 2, which goes to the reset branch.
                TimeSpan datediff = lastdailybonusdate - GlobalGameManager.instance.last_dailly_bonusdate;
                Debug.Log("datediff =" + datediff.Days);
                // Exactly one day since the last claim: only the button at the stored index is
                // enabled, lower indices show claimed and higher ones upcoming; a stored 2 enables
                // button 2 and marks 0 and 1 claimed.
                if (datediff.Days == 1)
                {
                    // GetInt returns 0 when the key was never set, which enables the first button.
                    int lastdaydailybonus = PlayerPrefs.GetInt("lastdailybonusday");
                    Debug.Log("Last Day =" + lastdaydailybonus);
                    for (int i = 0; i < 7; i++)
                    {
                        if (i != lastdaydailybonus)
                        {
                            if (i > lastdaydailybonus)
                            {
                                Buttons_days[i].gameObject.transform.Find("upcoming").gameObject.SetActive(true);
                                Buttons_days[i].interactable = false;
                            }
                            else
                            {
                                Buttons_days[i].gameObject.transform.Find("clamed").gameObject.SetActive(true);
                                Buttons_days[i].interactable = false;
                            }
                        }
                        else
                        {
                            Buttons_days[i].interactable = true;
                        }
                    }
                }
                else if (datediff.Days == 0)
                {
                    // Same day as the last claim: every button is disabled, indices below the
                    // stored value show claimed and the rest upcoming; a stored 3 marks buttons 0
                    // to 2 claimed.
                    MainMenuController.instance.ShowMessage("You Have Already Earned Your Todays Bonus", null, "OK");

                    int lastbonusday = PlayerPrefs.GetInt("lastdailybonusday");
                    Debug.LogError("last day bonus calling = " + lastbonusday);
                    for (int i = 0; i < 7; i++)
                    {
                        if (i >= lastbonusday)
                        {
                            Buttons_days[i].gameObject.transform.Find("upcoming").gameObject.SetActive(true);
                            Buttons_days[i].interactable = false;
                        }
                        else
                        {
                            Buttons_days[i].gameObject.transform.Find("clamed").gameObject.SetActive(true);
                            Buttons_days[i].interactable = false;
                        }

                    }
                }
                else
                {
                    // Two or more days since the last claim, or a negative span: the streak
                    // restarts at index 0, so only the first button is enabled and the other six
                    // show upcoming.
                    int lastdaydailybonus = 0;
                    Debug.Log("Last Day =" + lastdaydailybonus);
                    for (int i = 0; i < 7; i++)
                    {
                        if (i != lastdaydailybonus)
                        {
                            if (i > lastdaydailybonus)
                            {
                                Buttons_days[i].gameObject.transform.Find("upcoming").gameObject.SetActive(true);
                                Buttons_days[i].interactable = false;
                            }
                            else
                            {
                                Buttons_days[i].gameObject.transform.Find("clamed").gameObject.SetActive(true);
                                Buttons_days[i].interactable = false;
                            }
                            Buttons_days[i].interactable = false;
                        }
                        else
                        {
                            Buttons_days[i].interactable = true;
                        }
                    }
                }


            }
            else
            {
                // No last date on record: the first button is enabled and the other six show
                // upcoming.
                for (int i = 0; i < 7; i++)
                {
                    if (i != 0)
                    {
                        Buttons_days[i].gameObject.transform.Find("upcoming").gameObject.SetActive(true);
                        Buttons_days[i].interactable = false;
                    }
                    else
                    {
                        Buttons_days[i].interactable = true;
                    }
                }
            }

        }
        else
        {
            // Reached when the body deserializes to null or status is false; pressing OK refreshes
            // the user records and closes the panel.
            MainMenuController.instance.ShowMessage("Something Went Wrong", delegate
            {
                MainMenuController.instance.FetchUserRecords(false, false);
                this.gameObject.SetActive(false);

            }, "OK");
        }
    }

    public void CLICK_DAILY_REWARD_DAYS(int day)
    {
        // Shown here and hidden by the coroutine after the transfer response arrives.
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true, null, null, null, "", "");
        SoundManager.instance.PlayClickSound();
        StartCoroutine(click_dailybionus_couruntine(day));
    }


    public IEnumerator click_dailybionus_couruntine(int day)
    {

        WWWForm form = new WWWForm();
        form.AddField("userId", GlobalGameManager.USER_ID);
        // day is 1-based here, so day 1 sends price_days[0].
        form.AddField("amount", price_days[day - 1]);
        form.AddField("name", GlobalGameManager.instance.GetPlayerPersonalDetails().userName);
        UnityWebRequest Loginrequest = UnityWebRequest.Post("http://api.example:3001/transferamount_daily_bonus", form);
        yield return Loginrequest.SendWebRequest();
        Debug.Log("dailybonus responce= " + Loginrequest.downloadHandler.text);
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true, null, null, null, "", "");

        // A transport error or status false aborts before PlayerPrefs is written, so the stored
        // day only advances after a successful transfer.
        if (!string.IsNullOrEmpty(Loginrequest.error) || !JsonConvert.DeserializeObject<daily_bonus_date_reponce>(Loginrequest.downloadHandler.text).status)
        {
            MainMenuController.instance.ShowMessage("Something Went Wrong", null, "OK");
            yield break;
        }

        MainMenuController.instance.ShowMessage("Bonus Added successfully", delegate
        {
            MainMenuController.instance.FetchUserRecords(false, false);
            this.gameObject.SetActive(false);

        }, "OK");

        // Stores the clicked day number; the next getlastbonusdate uses it as the index of the
        // button to enable, or as the count of claimed buttons.
        PlayerPrefs.SetInt("lastdailybonusday", day);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
