/*
 * Fills a list with coin packages fetched from a web endpoint each time the object is enabled. The
 * JSON reply is parsed into coinresponce and the old rows under context are destroyed. One
 * pref_object copy is then made per package, showing its coins and amount, and its price button is
 * wired to WalletManager.add_money_package with that package's amount and ID.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using UnityEngine.Networking;
using Newtonsoft.Json;
using System.Collections.Generic;
using Ludo2;

namespace Ludo2
{
public class addmoney_packahes : MonoBehaviour
{
    public Transform context;

    public GameObject pref_object;
    // Start is called before the first frame update
    void Start()
    {
      
    }
    void OnEnable()
    {
        StartCoroutine(Addpackages());
    }
    IEnumerator Addpackages()
    {
        UnityWebRequest request = UnityWebRequest.Get("http://api.example:3001/getcoinpackages");
        yield return request.SendWebRequest();
        Debug.Log(request.downloadHandler.text);
        coinresponce refer_res = JsonConvert.DeserializeObject<coinresponce>(request.downloadHandler.text);
        if (!request.isNetworkError)
        {
            if (refer_res.status == true)
            {
                // Clearing first means that re-enabling the object rebuilds the list instead of
                // appending duplicates.
                foreach (Transform item in context)
                {
                    Destroy(item.gameObject);
                }
                foreach (coin_packages coin in refer_res.result)
                {
                    var objpref = Instantiate(pref_object, context);

                    // These child paths must match the prefab hierarchy exactly, because
                    // Transform.Find returns null for a missing path.
                    objpref.transform.Find($"coin_pnl/Text").GetComponent<Text>().text = coin.CP_COINS;
                    objpref.transform.Find($"coin_pnl (1)/Text").GetComponent<Text>().text = coin.CP_AMOUNT;

                    // The lambda captures coin, and C# foreach gives each iteration its own
                    // variable, so each button keeps its own package.
                    objpref.transform.Find($"coin_pnl (1)").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        WalletManager.instance.add_money_package(coin.CP_AMOUNT, coin.CP_ID);
                    });
                }
            }

        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    #region json_class_format
    /// <summary>
    /// Field names mirror the JSON keys; coins and amount are strings and are only displayed or
    /// passed on.
    /// </summary>
    public class coinresponce
    {
        public bool status;
        public List<coin_packages> result;
    }
    public class coin_packages
    {
        public string CP_ID;
        public string CP_NAME;
        public string CP_COINS;
        public string CP_AMOUNT;

    }

    #endregion json_class_format

}
}
