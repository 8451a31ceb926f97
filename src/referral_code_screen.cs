/*
 * Runs a referral screen with tabbed pages for ranks, the player's direct team and bonus history.
 * Each enable fetches fresh data by posting the user id to the rank service, shows the first tab
 * and fills in the player's referral code. The parsed reply is kept in a field so
 * change_bonus_time can refilter the bonus list without another request. List rows are prefab
 * copies whose child Text objects are found by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class referral_code_screen : MonoBehaviour
{
    /// <summary>
    /// screens and menubuttons are parallel arrays: tab i shows screens[i] and highlights
    /// menubuttons[i], so menubuttons needs at least as many entries as screens.
    /// </summary>
    public GameObject[] screens;
    public Button[] menubuttons;

    public Color Textcolor_disable;
    public Color button_color_disable;
    public Color active_btn_color;

    public Text total_refer_count;
    public Text total_BonusEarn_count;
    public Text yesterday_BonusEarn_count;

    public GameObject Rank_prefab;
    public Transform Rank_Context;

    public Transform referTeam_Context;
    public GameObject referTeam_Prefab;

    public Transform bonusContext;
    public GameObject bonusprefab;

    /// <summary>
    /// Holds the last parsed reply; it stays null until the first request completes.
    /// </summary>
    refer_responce responce;

    public Text referral_code_txt;
    /// <summary>
    /// Greys every tab and hides every page, then highlights only tab z with a white label. z must
    /// be a valid index into both arrays.
    /// </summary>
    public void change_screen(int z)
    {
        for(int i = 0; i < screens.Length; i++)
        {
            screens[i].SetActive(false);
            menubuttons[i].GetComponent<Image>().color = button_color_disable;
            menubuttons[i].transform.GetChild(0).GetComponent<Text>().color = Textcolor_disable;

        }

        screens[z].SetActive(true);
        menubuttons[z].GetComponent<Image>().color = active_btn_color;
        menubuttons[z].transform.GetChild(0).GetComponent<Text>().color = Color.white;



    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public IEnumerator getrefer_data()
    {
        Debug.LogError("rank nwe api calling = ");
        WWWForm form = new WWWForm();
        form.AddField("userId", GlobalGameManager.USER_ID);
        
        using (UnityWebRequest request = UnityWebRequest.Post(ServicesUrl.rank_new, form))
        {
            yield return request.SendWebRequest();
            Debug.LogError("new rank responce = " + request.downloadHandler.text);

            refer_responce responce_ = Newtonsoft.Json.JsonConvert.DeserializeObject<refer_responce>(request.downloadHandler.text);
            responce = responce_;
            // When status is false, the summary texts and all three lists keep their previous
            // contents.
            if (responce_.status)
            {
                
                total_refer_count.text = "Refer Count\n"+responce_.data.totalreferralcount.ToString();
                yesterday_BonusEarn_count.text = "Yesterday Bonus\n"+responce_.data.yesterdaybonus.ToString();
                total_BonusEarn_count.text = "Total Bonus\n" + responce_.data.totalbonus.ToString();

                // Destroy takes effect at the end of the frame, so removing children while
                // iterating over the Transform still visits each one.
                foreach(Transform t in Rank_Context)
                {
                    Destroy(t.gameObject);
                }

                foreach(Transform t in referTeam_Context)
                {
                    Destroy(t.gameObject);
                }

                foreach(Transform t in bonusContext)
                {
                    Destroy(t.gameObject);
                }

                foreach(directteam t in responce_.data.direactteam)
                {
                    GameObject a = Instantiate(referTeam_Prefab, referTeam_Context);
                    // Team rows show UserId in the sr column. Their prefab must contain children
                    // named sr, name, today and total.
                    a.transform.Find("sr").GetComponent<Text>().text = t.UserId;
                    a.transform.Find("name").GetComponent<Text>().text = t.name;
                    a.transform.Find("today").GetComponent<Text>().text = t.today;
                    a.transform.Find("total").GetComponent<Text>().text = t.total;

                }

                foreach(directteam t in responce_.data.top_50_all_game)
                {
                    GameObject a = Instantiate(Rank_prefab, Rank_Context);
                    a.transform.Find("sr").GetComponent<Text>().text = t.UserId;
                    a.transform.Find("name").GetComponent<Text>().text = t.name;
                    // Rank rows have no today child and fill total from amount.
                    a.transform.Find("total").GetComponent<Text>().text = t.amount.ToString();

                }

                
                foreach(directteam t in responce_.data.mybonus)
                {
                    GameObject a = Instantiate(bonusprefab, bonusContext);
                    a.transform.Find("date").GetComponent<Text>().text = t.date;
                    a.transform.Find("bonus").GetComponent<Text>().text = t.bonus;
                }

                

            }
        }
    }

    /// <summary>
    /// Rebuilds only the bonus list from the stored reply: 0 keeps today's rows, 1 keeps
    /// yesterday's, and any other value keeps all rows. It reads responce, so a fetch must have
    /// completed first.
    /// </summary>
    public void change_bonus_time(int i)
    {
        foreach (Transform t in bonusContext)
        {
            Destroy(t.gameObject);
        }
        if (i==0)
        {
            foreach(directteam t in responce.data.mybonus)
            {
                // Only the day of the month is compared, so a row dated the 5th of any month
                // matches when today is the 5th.
                if (System.Convert.ToDateTime(t.date).Day == System.DateTime.Now.Day)
                {
                    GameObject a = Instantiate(bonusprefab, bonusContext);
                    a.transform.Find("date").GetComponent<Text>().text = t.date;
                    a.transform.Find("bonus").GetComponent<Text>().text = t.bonus;
                }
            }
        }else if(i == 1)
        {
            foreach (directteam t in responce.data.mybonus)
            {
                // The day is recomputed for each row. Except on the 1st of the month it is today
                // minus one; for example, on the 15th, rows dated the 14th are kept.
                int day = 1;
                // On the 1st, the day comes from the current month number: 28 for month 2, 30 for
                // months 4, 6, 9 and 11, and 31 otherwise.
                if(System.DateTime.Now.Day == 1)
                {
                    if(System.DateTime.Now.Month == 2)
                    {
                        day = 28;
                    }else if(System.DateTime.Now.Month == 4 || System.DateTime.Now.Month==6 || System.DateTime.Now.Month==9 || System.DateTime.Now.Month==11)
                    {
                        day = 30;
                    }else
                    {
                        day = 31;
                    }
                }else
                {
                    day = System.DateTime.Now.Day - 1;
                }
                // Convert.ToDateTime parses the date string using the current culture's format
                // rules.
                if (System.Convert.ToDateTime(t.date).Day == day)
                {
                    GameObject a = Instantiate(bonusprefab, bonusContext);
                    a.transform.Find("date").GetComponent<Text>().text = t.date;
                    a.transform.Find("bonus").GetComponent<Text>().text = t.bonus;
                }
            }
        }else
        {
            foreach (directteam t in responce.data.mybonus)
            {
                GameObject a = Instantiate(bonusprefab, bonusContext);
                a.transform.Find("date").GetComponent<Text>().text = t.date;
                a.transform.Find("bonus").GetComponent<Text>().text = t.bonus;
            }
        }
    }

    private void OnEnable()
    {
        StartCoroutine(getrefer_data());
        change_screen(0);
        referral_code_txt.text = GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode;
    }
    void Update()
    {
        
    }


    /// <summary>
    /// JSON shape of the rank service reply.
    /// </summary>
    public class refer_responce
    {
        public bool status;
        public refer_data data;
    }

    /// <summary>
    /// The three lists share the directteam row type, and each list's rows read only some of its
    /// fields.
    /// </summary>
    public class refer_data
    {
        public int totalreferralcount;
        public float yesterdaybonus;
        public float totalbonus;
        public List<directteam> top_50_all_game;
        public List<directteam> mybonus;
        public List<directteam> direactteam;

    }


    /// <summary>
    /// One row in any of the three lists. amount and bonus are strings and are displayed as they
    /// are.
    /// </summary>
    public class directteam
    {
        public string name;
        public string UserId;
        public string amount;
        public string today;
        public string total;
        public string profile_img;
        public float totalhowmuchgain;
        public float todaygain;
        public string bonus;
        public string date;


    }
}
