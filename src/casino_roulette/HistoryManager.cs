/*
 * Runs a history screen with three tabs: deposit, withdraw and game. PanelButtonClick shows the
 * chosen panel, turns its button white and greys the other two, and Start opens on the deposit
 * tab. Opening the game tab fetches the user's history with the stored bearer token and adds one
 * row prefab per record under gameContent. Rows from any earlier fetch are removed first. GameData
 * and AddAmountData are serializable shapes for JSON records.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace casino_roulette
{
    public class HistoryManager : MonoBehaviour
    {
        public GameObject paneldeposite;
        public GameObject panelwithdraw;
        public GameObject panelgame;

        public GameObject btnDeposite;
        public GameObject btnWithdraw;
        public GameObject btnGame;
        public GameObject LoadingPanel;
        public GameObject gamePrefab;
        public List<GameObject> gamelist;
        public Transform gameContent;

        public List<GameData> gameData;

        // Start is called before the first frame update
        void Start()
        {
            paneldeposite.SetActive(true);
            btnDeposite.GetComponent<Image>().color = Color.white;
            btnWithdraw.GetComponent<Image>().color = Color.gray;
            btnGame.GetComponent<Image>().color = Color.gray;
            panelwithdraw.SetActive(false);
            panelgame.SetActive(false);
        }

        /// <summary>
        /// 1 is deposit, 2 is withdraw and 3 is game. Any other value changes nothing.
        /// </summary>
        public void PanelButtonClick(int i)
        {
            if (i == 1)
            {
                paneldeposite.SetActive(true);
                btnDeposite.GetComponent<Image>().color = Color.white;
                btnWithdraw.GetComponent<Image>().color = Color.gray;
                btnGame.GetComponent<Image>().color = Color.gray;

                panelwithdraw.SetActive(false);
                panelgame.SetActive(false);
            }
            if (i == 2)
            {
                paneldeposite.SetActive(false);
                btnDeposite.GetComponent<Image>().color = Color.gray;
                btnWithdraw.GetComponent<Image>().color = Color.white;
                btnGame.GetComponent<Image>().color = Color.gray;
                

                panelwithdraw.SetActive(true);
                panelgame.SetActive(false);
            }
            if (i == 3)
            {
                paneldeposite.SetActive(false);
                btnDeposite.GetComponent<Image>().color = Color.gray;
                btnWithdraw.GetComponent<Image>().color = Color.gray;
                btnGame.GetComponent<Image>().color = Color.white;

                panelwithdraw.SetActive(false);
                panelgame.SetActive(true);
                // Every press of the game tab fetches the history again.
                StartCoroutine(GETGameHistory());
            }
        }

        IEnumerator GETGameHistory()
        {
            if (gamelist == null)
            {
                gamelist = new List<GameObject>();
            }
            // Clears rows from the previous fetch so repeated presses don't stack duplicates.
            for (int i = 0; i < gamelist.Count; i++)
            {
                Destroy(gamelist[i]);
            }
            gamelist.Clear();
            LoadingPanel.SetActive(true);

            UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.instance.MyIP + "/api/history");
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);
            yield return www.SendWebRequest();
            // Hidden before the branch, so the loading panel closes on both failure and success.
            LoadingPanel.SetActive(false);
            if (www.error != null)
            {
                Debug.Log("Erro: " + www.error);
                Debug.Log("Text: " + www.downloadHandler.text);
            }
            else
            {
                Debug.Log("data==" + www.downloadHandler.text);
                JSONObject result = new JSONObject(www.downloadHandler.text);
                Debug.Log("succ==" + result.GetField("success"));
                Debug.Log("user data==" + result.GetField("userHistory").ToString());
                // Re-parses the userHistory array, whose Count is its number of records. For
                // example, three records produce three rows.
                JSONObject data = new JSONObject(result.GetField("userHistory").ToString());
                for (int i = 0; i < data.Count; i++)
                {
                    GameObject game = Instantiate(gamePrefab);
                    game.transform.SetParent(gameContent);
                    // Resets the scale after SetParent, for the same world-scale reason as the
                    // player rows.
                    game.transform.localScale = new Vector3(1,1,1);
                    gamelist.Add(game);
                }
            }
        }

        IEnumerator GETDepositeData()
        {
            UnityWebRequest www = UnityWebRequest.Get("");
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);
            yield return www.SendWebRequest();
            if (www.error != null)
            {
                Debug.Log("Erro: " + www.error);
                Debug.Log("Text: " + www.downloadHandler.text);
            }
            else
            {
                Debug.Log("data==" + www.downloadHandler.text);
            }
        }
    }

    [System.Serializable]
    public class GameData
    {
        public string status;
        public string _id;
        public string user;
        public int amount;
        public string orderId;
        public System.DateTime createdAt;
        public System.DateTime updatedAt;
        public int __v;
    }

    [System.Serializable]
    public class AddAmountData
    {
        public bool success;
        public List<GameData> gameData;
    }
}
