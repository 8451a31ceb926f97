/*
 * Lists each player's discarded cards in a panel, using either history kept in memory (offline
 * mode) or a server reply. Online, RequestForData shows the loading screen, sends the request and
 * schedules OnTimeOver by name. OnServerResponseFound cancels that timer, clears the list and
 * builds one record per known player, with one card image per discarded card. Both build paths
 * share the prefabs, the parent transform and DestroyAllChild, and both skip any user id that
 * InGameManager cannot resolve.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class OpenCardHistoryUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently created panel replaces any earlier reference.
    /// </summary>
    public static OpenCardHistoryUIManager instance = null;
    public Button closeButton;
    public GameObject playerRecordsPrefab;
    public GameObject cardsRecordPrefab;
    public GameObject loadingScreen;
    public Transform playerRecordsParentTransform;
    public Text messageField;

    /// <summary>
    /// Seconds to wait before OnTimeOver fires if no server reply has arrived.
    /// </summary>
    private const float MAX_WAITING_TIME_FOR_RESPONSE = 5f;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        messageField.gameObject.SetActive(false);
        // Offline mode reads history held in memory and skips the loading screen and the timeout.
        if (GlobalGameManager.instance.GetGameMode() == GameMode.OFFLINE)
        {
            ShowCardHistory();
        }
        else
        {
            RequestForData();
        }
    }

    public void ClosePanel()
    {
        // Disabled first so that repeated clicks during teardown cannot ask again for the screen
        // to be destroyed.
        closeButton.interactable = false;
        InGameUiManager.instance.DestroyOldScreen(InGameScreens.OpenCardHistory, false);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount and GetChild stay stable during
    /// the loop and every child present at the call is removed.
    /// </summary>
    void DestroyAllChild(Transform transformObject)
    {
        for (int i = 0; i < transformObject.childCount; i++)
        {
            Destroy(transformObject.GetChild(i).gameObject);
        }
    }

    public void OnServerResponseFound(string serverResponse)
    {
        ToggleLoadingScreen(false);
        messageField.gameObject.SetActive(false);
        // A reply that arrives after the timeout still builds the list and hides the error text.
        if (IsInvoking("OnTimeOver"))
        {
            CancelInvoke("OnTimeOver");
        }

        // Expects jsonData[0] to be an array of records. Each record has a userId that int.Parse
        // can read and a disCards array whose items carry cardType and cardTitle.
        JsonData jsonData = JsonMapper.ToObject(serverResponse);
        DestroyAllChild(playerRecordsParentTransform);
        for (int i = 0; i < jsonData[0].Count; i++)
        {
            Player player = InGameManager.instance.GetPlayerObject(int.Parse(jsonData[0][i]["userId"].ToString()));
            if (player == null)
            {
                Debug.LogError("Null Reference exception found player not available with id = " + jsonData[0][i]["userId"]);
                continue;
            }

            GameObject tempPlayerRecord = Instantiate(playerRecordsPrefab, playerRecordsParentTransform);
            tempPlayerRecord.transform.Find("Name").gameObject.GetComponent<Text>().text = player.GetPlayerData().userName;
            Transform cardParent = tempPlayerRecord.transform.Find("ScrollRect/Cards");
            DestroyAllChild(cardParent);
            for (int j = 0; j < jsonData[0][i]["disCards"].Count; j++)
            {
                GameObject tempCardRecord = Instantiate(cardsRecordPrefab, cardParent);
                CardData tempCardData = new CardData
                {
                    cardIcon = CardsManager.GetCardIcon(jsonData[0][i]["disCards"][j]["cardType"].ToString()),
                    cardNumber = CardsManager.GetCardNumber(jsonData[0][i]["disCards"][j]["cardTitle"].ToString())
                };
                // The sprite is looked up only after the icon and number are set, because
                // GetCardSprite takes the filled CardData.
                tempCardData.cardsSprite = CardsManager.GetCardSprite(tempCardData);
                tempCardRecord.GetComponent<Image>().sprite = tempCardData.cardsSprite;
            }
        }
    }

    public void OnTimeOver()
    {
        Debug.Log("Time is over");
        ShowErrorMessage("Response not found");
    }

    public void RequestForData()
    {
        messageField.gameObject.SetActive(false);
        ToggleLoadingScreen(true);
        SocketController.instance.SendDiscardedCardDataRequest();
        // Invoked by method name, so renaming OnTimeOver would silently break the timeout.
        // OnServerResponseFound cancels it using the same string.
        Invoke("OnTimeOver", MAX_WAITING_TIME_FOR_RESPONSE);
    }

    public void ShowCardHistory()
    {
        ToggleLoadingScreen(false);
        DestroyAllChild(playerRecordsParentTransform);
        DiscardedCardHistoryData tempHistoryData = DiscardedCardHistoryManager.instance.GetDiscardedCardHistoryData();
        for (int i = 0; i < tempHistoryData.playerDiscardedCardHistory.Count; i++)
        {
            Player player = InGameManager.instance.GetPlayerObject(tempHistoryData.playerDiscardedCardHistory[i].userId);
            if (player == null)
            {
                Debug.LogError("Null Reference exception found player not available with id = " + tempHistoryData.playerDiscardedCardHistory[i].userId);
                continue;
            }

            GameObject tempPlayerRecord = Instantiate(playerRecordsPrefab, playerRecordsParentTransform);
            // Without a texture, the prefab's default photo is left in place.
            if (player.GetPlayerData().profileTexture != null)
            {
                tempPlayerRecord.transform.Find("Profile/Photo").gameObject.GetComponent<RawImage>().texture = player.GetPlayerData().profileTexture;
            }
            tempPlayerRecord.transform.Find("Name").gameObject.GetComponent<Text>().text = player.GetPlayerData().userName;
            Transform cardParent = tempPlayerRecord.transform.Find("ScrollRect/Cards");
            DestroyAllChild(cardParent);
            for (int j = 0; j < tempHistoryData.playerDiscardedCardHistory[i].cards.Count; j++)
            {
                GameObject tempCardRecord = Instantiate(cardsRecordPrefab, cardParent);
                tempCardRecord.GetComponent<Image>().sprite = tempHistoryData.playerDiscardedCardHistory[i].cards[j].cardsSprite;
                // Cards flagged as discarded are tinted with the shared colour, and the others
                // keep the prefab's image colour.
                if (tempHistoryData.playerDiscardedCardHistory[i].cards[j].isDiscarded)
                {
                    tempCardRecord.GetComponent<Image>().color = CardsManager.instance.discardedCardColor;
                }
            }
        }
    }

    public void ShowErrorMessage(string messageToShow)
    {
        messageField.gameObject.SetActive(true);
        messageField.text = messageToShow;
        ToggleLoadingScreen(false);
    }

    private void ToggleLoadingScreen(bool isShow)
    {
        loadingScreen.SetActive(isShow);
    }
}
