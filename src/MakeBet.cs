/*
 * Keeps the local player's chips on the table as three lists read together by index: the coin
 * object, its amount and its position key. Their sum is mirrored in the saved "totalbetamount"
 * preference and in the table's total text. Undo removes the newest entry from all three lists,
 * double copies every entry, and clear empties them and reloads the scene. Coins placed by other
 * players are held separately in a stack; network messages push onto it and pop from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.Impl;
public class MakeBet : MonoBehaviour
{

    public Button[] allbutton;
    public GameObject[] allimages, allWhiteimage;
    public GameObject allimage_coins, allimage_white,coinPrefab;
    public Sprite coinImg;
    AudioSource asrc;
    public AudioClip coinDrop;

    /// <summary>
    /// Set in Awake; if several of these components wake, the last one to run wins.
    /// </summary>
    public static MakeBet instance;

    /// <summary>
    /// UndoButton and dobleButton read index i of Addedlist, amountlist and coinPosition as one
    /// coin, so the three lists must stay the same length.
    /// </summary>
    public List<GameObject> Addedlist = new List<GameObject>();
    public List<int> amountlist = new List<int>();
    public List<GameObject> coinInOther = new List<GameObject>();
    public List<string> coinPosition = new List<string>();


    public Text coinTxt, silverCoin;
    public GameObject ErrorWin;
    public Text errorMsg;

    private void Awake()
    {
        instance = this;
        // Shows the first entry of the player's game points; GlobalGameManager.instance must
        // already exist when this Awake runs.
        coinTxt.text = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0].ToString();
    }

    void Start()
    {
        asrc = GetComponent<AudioSource>();
    }

    #region Internal Mathods
    public void CloseErrorPanel()
    {
        ErrorWin.SetActive(false);
    }

    public void clear_bet()
    {
        coinPosition.Clear();
        amountlist.Clear();
        Addedlist.Clear();
        PlayerPrefs.SetInt("totalbetamount", 0);
        // Reloading the active scene after half a second rebuilds the table, which also drops the
        // coin objects the cleared lists pointed at.
        StartCoroutine(loadrefresh_scene());
    }

    IEnumerator loadrefresh_scene()
    {
        yield return new WaitForSeconds(0.5f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void UndoButton()
    {

        // Mode 1 is also the default when the preference is unset. Both branches remove the newest
        // coin from all three lists, subtract its amount from the saved total and refresh the
        // text; only the order of steps differs. With no coins, nothing happens.
        if (Addedlist.Count >= 1 && PlayerPrefs.GetInt("game_mode", 1) == 1)
        {
            GameObject go = Addedlist[Addedlist.Count - 1];



            Addedlist.RemoveAt(Addedlist.Count - 1);
            coinPosition.RemoveAt(coinPosition.Count - 1);
            Destroy(go);
            int amt = amountlist[amountlist.Count - 1];
            // Example: saved total 150 with a last amount of 50 leaves 100.
            int totalbetamt = PlayerPrefs.GetInt("totalbetamount");

            PlayerPrefs.SetInt("totalbetamount", totalbetamt - amt);
            amountlist.RemoveAt(amountlist.Count - 1);

            TableScreenManager.instance.TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();
        }
        else
        {


            if (Addedlist.Count >= 1)
            {

                int amt = amountlist[amountlist.Count - 1];
                int totalbetamt = PlayerPrefs.GetInt("totalbetamount");
                PlayerPrefs.SetInt("totalbetamount", totalbetamt - amt);
                TableScreenManager.instance.TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();

                GameObject go = Addedlist[Addedlist.Count - 1];
                Addedlist.RemoveAt(Addedlist.Count - 1);
                coinPosition.RemoveAt(coinPosition.Count - 1);
                amountlist.RemoveAt(amountlist.Count - 1);
                Destroy(go);
            }
        }
    }

    public void dobleButton()
    {
        if (Addedlist.Count >= 1 && PlayerPrefs.GetInt("game_mode", 1) == 1)
        {
            // The count is read before the loop so that clones appended inside it are not copied
            // again. Example: amounts [10, 50] with total 60 become [10, 50, 10, 50] with total
            // 120.
            int count = Addedlist.Count;
            int totalbetamt = PlayerPrefs.GetInt("totalbetamount");

            for (int i = 0; i < count; i++)
            {
                // The clone gets the original's parent, so it appears on the same bet spot.
                GameObject go = Instantiate(Addedlist[i], Addedlist[i].transform.parent);
                Addedlist.Add(go);
                coinPosition.Add(coinPosition[i]);
                amountlist.Add(amountlist[i]);
                totalbetamt += amountlist[i];
            }

            PlayerPrefs.SetInt("totalbetamount", totalbetamt);

            TableScreenManager.instance.TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();
        }
        else
        {

            if (Addedlist.Count >= 1)
            {

                // Outside mode 1 only the saved total is doubled; no coins or list entries are
                // added.
                int totalbetamt = PlayerPrefs.GetInt("totalbetamount");

                PlayerPrefs.SetInt("totalbetamount", totalbetamt * 2);
                TableScreenManager.instance.TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();
            }
        }
    }
    public void SetCoinToOthers(JSONObject jobj)
    {
        // The data field holds JSON as a quoted string, so the quotes are trimmed and the text is
        // parsed a second time.
        JSONObject itemData = new JSONObject(jobj.GetField("data").ToString().Trim('"'));
        int position = int.Parse(itemData.GetField("position").ToString());
        // position indexes allimages directly; a value outside its range throws.
        GameObject go = Instantiate(coinPrefab, allimages[position].transform);
        coinInOther.Add(go);
    }
    public void RemoveCoinsFromOther(JSONObject jobj)
    {
        JSONObject itemData = new JSONObject(jobj.GetField("data").ToString().Trim('"'));
        int position = int.Parse(itemData.GetField("position").ToString());
        // Removes whichever other-player coin was added last, so the list must hold at least one.
        GameObject go = coinInOther[coinInOther.Count - 1];
        coinInOther.RemoveAt(coinInOther.Count - 1);
        Destroy(go);
    }
    #endregion
}
