using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cards one player put on the discard pile (isDiscarded) or took from it, in play order.
/// </summary>
[System.Serializable]
public class PlayerDiscardedCardHistory
{
    public int userId;
    public List<CardData> cards = new List<CardData>();
}

[System.Serializable]
public class DiscardedCardHistoryData
{
    public List<PlayerDiscardedCardHistory> playerDiscardedCardHistory = new List<PlayerDiscardedCardHistory>();
}

/// <summary>
/// Keeps the offline round's discard pile history per player; OpenCardHistoryUIManager shows it.
/// </summary>
public class DiscardedCardHistoryManager : MonoBehaviour
{
    public static DiscardedCardHistoryManager instance;

    private DiscardedCardHistoryData discardedCardHistoryData = new DiscardedCardHistoryData();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Records a copy of the card, so later changes to the card do not change the history.
    /// </summary>
    public void AddCard(int userId, CardData cardData, bool isDiscarded)
    {
        PlayerDiscardedCardHistory playerHistory = discardedCardHistoryData.playerDiscardedCardHistory.Find(history => history.userId == userId);
        if (playerHistory == null)
        {
            playerHistory = new PlayerDiscardedCardHistory { userId = userId };
            discardedCardHistoryData.playerDiscardedCardHistory.Add(playerHistory);
        }

        playerHistory.cards.Add(new CardData
        {
            cardId = cardData.cardId,
            cardIndex = cardData.cardIndex,
            cardIcon = cardData.cardIcon,
            cardNumber = cardData.cardNumber,
            cardsSprite = cardData.cardsSprite,
            serverCardObject = cardData.serverCardObject,
            isDiscarded = isDiscarded
        });
    }

    public void ClearHistory()
    {
        discardedCardHistoryData = new DiscardedCardHistoryData();
    }

    public DiscardedCardHistoryData GetDiscardedCardHistoryData()
    {
        return discardedCardHistoryData;
    }
}
