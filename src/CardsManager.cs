using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// The table's cards: the closed stack, the discard pile, the cut joker, card sprites and the layout
/// of a hand in groups. Card points: ace and pictures 10, others their number, jokers 0.
/// </summary>
public class CardsManager : MonoBehaviour
{
    public static CardsManager instance;
    public static Sprite currentCardBackSideSprite;

    private const float CARD_SPACE = 0.6f;
    private const float GROUP_SPACE = 0.5f;
    private const float STRIP_OFFSET_Y = 1.2f;
    private const int TOTAL_DECKS = 2;
    private const int PRINTED_JOKERS = 2;

    public Color jokerCardColor = Color.white;
    public Color normalCardColor = Color.white;
    public Color discardedCardColor = Color.gray;

    public Sprite jokerCardSprite;
    // 52 faces, 13 a suit in CardIcon order, each from ACE to KING.
    public Sprite[] cardsSprites;
    public Sprite[] cardBackSprites;
    public GameObject cardStripPrefab;

    private static List<CardData> stackCards = new List<CardData>();
    private static List<CardData> discardedCards = new List<CardData>();
    private static List<GameObject> cardStrips = new List<GameObject>();
    private static CardData jokerCard;

    private void Awake()
    {
        instance = this;
        int backSideIndex = GlobalGameManager.instance.GetCardBackIndex();
        if (backSideIndex < cardBackSprites.Length)
        {
            currentCardBackSideSprite = cardBackSprites[backSideIndex];
        }
    }

    /// <summary>
    /// Sorts the cards inside each group; the groups keep their order.
    /// </summary>
    public static List<List<Card>> AlignCard(List<List<Card>> cardsGroup)
    {
        List<List<Card>> alignedCards = new List<List<Card>>();
        for (int i = 0; i < cardsGroup.Count; i++)
        {
            alignedCards.Add(SortCard(cardsGroup[i]));
        }
        return alignedCards;
    }

    public static int CalculateCardPoints(List<Card> cards, bool isMaxPointLimit)
    {
        int points = 0;
        for (int i = 0; i < cards.Count; i++)
        {
            points += GetCardPoint(cards[i].GetCardData());
        }

        if (isMaxPointLimit)
        {
            points = Mathf.Min(points, AIBrainScript.MAX_HAND_POINTS);
        }
        return points;
    }

    /// <summary>
    /// A new shuffled stack of two decks and the printed jokers; the discard pile and joker are
    /// cleared (online, where the server deals, only that is of use).
    /// </summary>
    public static void CreateDeck()
    {
        stackCards = new List<CardData>();
        discardedCards = new List<CardData>();
        jokerCard = null;

        int cardId = 0;
        for (int deck = 0; deck < TOTAL_DECKS; deck++)
        {
            for (int icon = 0; icon < (int)CardIcon.JOKER; icon++)
            {
                for (int number = 0; number < (int)CardNumber.JOKER; number++)
                {
                    stackCards.Add(MakeCardData(cardId++, (CardIcon)icon, (CardNumber)number));
                }
            }
        }
        for (int i = 0; i < PRINTED_JOKERS; i++)
        {
            stackCards.Add(MakeCardData(cardId++, CardIcon.JOKER, CardNumber.JOKER));
        }

        for (int i = stackCards.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            CardData temp = stackCards[i];
            stackCards[i] = stackCards[j];
            stackCards[j] = temp;
        }
    }

    public static void DestroyAllCardStrip()
    {
        for (int i = 0; i < cardStrips.Count; i++)
        {
            if (cardStrips[i] != null)
            {
                Destroy(cardStrips[i]);
            }
        }
        cardStrips.Clear();
    }

    public static CardNumber GetCardNumber(string cardTitle)
    {
        string title = cardTitle.Trim().ToUpper();
        switch (title)
        {
            case "A":
            case "1":
                return CardNumber.ACE;
            case "J":
            case "11":
                return CardNumber.JACK;
            case "Q":
            case "12":
                return CardNumber.QUEEN;
            case "K":
            case "13":
                return CardNumber.KING;
            case "JOKER":
                return CardNumber.JOKER;
        }

        int number;
        if (int.TryParse(title, out number) && number >= 2 && number <= 10)
        {
            return (CardNumber)(number - 1);
        }

        Debug.LogError("Unknown card title found = " + cardTitle);
        return CardNumber.JOKER;
    }

    /// <summary>
    /// The suit from its name's first letter (spade, heart, diamond, club); anything else is the
    /// printed joker.
    /// </summary>
    public static CardIcon GetCardIcon(string cardType)
    {
        switch (cardType.Trim().ToUpper().FirstOrDefault())
        {
            case 'S':
                return CardIcon.SPADE;
            case 'H':
                return CardIcon.HEART;
            case 'D':
                return CardIcon.DIAMOND;
            case 'C':
                return CardIcon.CLUB;
        }
        return CardIcon.JOKER;
    }

    public static CardData GetCardData(ServerCardObject serverCardObject)
    {
        CardData cardData = new CardData
        {
            cardId = serverCardObject.cardId,
            cardIndex = serverCardObject.cardIndex,
            cardIcon = GetCardIcon(serverCardObject.cardType),
            cardNumber = GetCardNumber(serverCardObject.cardTitle),
            serverCardObject = serverCardObject
        };
        cardData.cardsSprite = GetCardSprite(cardData);
        return cardData;
    }

    /// <summary>
    /// Takes the top card of the stack or of the discard pile. An empty stack is refilled from the
    /// discard pile, whose top card stays. A card taken from the discard pile goes into the taker's
    /// history. Null when there is no card.
    /// </summary>
    public static CardData GetCardFrom(CardType cardType)
    {
        CardData cardData = null;
        if (cardType == CardType.DiscardedCard)
        {
            if (discardedCards.Count > 0)
            {
                cardData = discardedCards[discardedCards.Count - 1];
                discardedCards.RemoveAt(discardedCards.Count - 1);
                ShowDiscardedCard();
                if (DiscardedCardHistoryManager.instance != null && InGameManager.instance != null)
                {
                    DiscardedCardHistoryManager.instance.AddCard(InGameManager.instance.GetCurrentTurnUserId(), cardData, false);
                }
            }
        }
        else
        {
            if (stackCards.Count == 0 && discardedCards.Count > 1)
            {
                CardData topCard = discardedCards[discardedCards.Count - 1];
                discardedCards.RemoveAt(discardedCards.Count - 1);
                stackCards.AddRange(discardedCards);
                discardedCards = new List<CardData> { topCard };
                for (int i = 0; i < stackCards.Count; i++)
                {
                    stackCards[i].isDiscarded = false;
                }
            }
            if (stackCards.Count > 0)
            {
                cardData = stackCards[stackCards.Count - 1];
                stackCards.RemoveAt(stackCards.Count - 1);
            }
        }

        if (cardData == null)
        {
            Debug.LogError("No card found in " + cardType);
        }
        return cardData;
    }

    public static int GetCardPoint(CardData cardData)
    {
        if (IsJokerCard(cardData))
        {
            return 0;
        }
        if (cardData.cardNumber == CardNumber.ACE || cardData.cardNumber >= CardNumber.JACK)
        {
            return 10;
        }
        return (int)cardData.cardNumber + 1;
    }

    public static Sprite GetCardSprite(CardData cardData)
    {
        if (cardData.cardNumber == CardNumber.JOKER || cardData.cardIcon == CardIcon.JOKER)
        {
            return instance.jokerCardSprite;
        }

        int spriteIndex = (int)cardData.cardIcon * 13 + (int)cardData.cardNumber;
        if (spriteIndex >= instance.cardsSprites.Length)
        {
            Debug.LogError("Card sprite not found = " + cardData.cardIcon + " " + cardData.cardNumber);
            return null;
        }
        return instance.cardsSprites[spriteIndex];
    }

    public static CardsGroupType GetGroupType(List<Card> cards)
    {
        if (AIBrainScript.IsPureSequence(cards))
        {
            return CardsGroupType.PURE_SEQUENCE;
        }
        if (AIBrainScript.IsImPureSequence(cards))
        {
            return CardsGroupType.IMPURE_SEQUENCE;
        }
        if (AIBrainScript.IsSet(cards))
        {
            return CardsGroupType.SET;
        }
        return CardsGroupType.NORMAL;
    }

    /// <summary>
    /// The discard pile's top card, or null.
    /// </summary>
    public static CardData GetDiscardedCard()
    {
        return discardedCards.Count > 0 ? discardedCards[discardedCards.Count - 1] : null;
    }

    /// <summary>
    /// The printed jokers, and every card of the cut joker's rank; when the cut joker is a printed
    /// joker, the aces.
    /// </summary>
    public static bool IsJokerCard(CardData cardData)
    {
        if (cardData.cardNumber == CardNumber.JOKER)
        {
            return true;
        }
        if (jokerCard == null)
        {
            return false;
        }
        CardNumber wildNumber = jokerCard.cardNumber == CardNumber.JOKER ? CardNumber.ACE : jokerCard.cardNumber;
        return cardData.cardNumber == wildNumber;
    }

    public static bool IsJokerOnDiscardedCard()
    {
        return discardedCards.Count > 0 && IsJokerCard(discardedCards[discardedCards.Count - 1]);
    }

    private static CardData MakeCardData(int cardId, CardIcon cardIcon, CardNumber cardNumber)
    {
        CardData cardData = new CardData
        {
            cardId = cardId,
            cardIndex = cardIcon == CardIcon.JOKER ? 52 : (int)cardIcon * 13 + (int)cardNumber,
            cardIcon = cardIcon,
            cardNumber = cardNumber,
            serverCardObject = new ServerCardObject
            {
                cardId = cardId,
                cardType = cardIcon.ToString(),
                cardTitle = cardNumber == CardNumber.JOKER ? "Joker" : (cardNumber == CardNumber.ACE ? "A" : (cardNumber >= CardNumber.JACK ? cardNumber.ToString().Substring(0, 1) : "" + ((int)cardNumber + 1)))
            }
        };
        cardData.serverCardObject.cardIndex = cardData.cardIndex;
        cardData.cardsSprite = GetCardSprite(cardData);
        cardData.serverCardObject.cardValue = GetCardPoint(cardData);
        return cardData;
    }

    /// <summary>
    /// Lays the groups out in one row centred on pos, a gap between groups, later cards drawn above
    /// earlier ones, with a strip under each group naming what it is. The points the hand counts
    /// are shown on the table.
    /// </summary>
    public static void SetCardGroupPos(List<List<Card>> cardsGroup, Vector3 pos, int totalCards, bool isAnimate)
    {
        DestroyAllCardStrip();

        float width = (totalCards - 1) * CARD_SPACE + (cardsGroup.Count - 1) * GROUP_SPACE;
        Vector3 cardPos = new Vector3(pos.x - width / 2, pos.y, 0);
        int layer = 1;
        for (int i = 0; i < cardsGroup.Count; i++)
        {
            float groupStartX = cardPos.x;
            for (int j = 0; j < cardsGroup[i].Count; j++)
            {
                cardsGroup[i][j].SetLayer(layer++);
                cardsGroup[i][j].Move(cardPos, 0.3f, isAnimate);
                cardPos.x += CARD_SPACE;
            }

            if (instance.cardStripPrefab != null && cardsGroup[i].Count > 0)
            {
                GameObject strip = Instantiate(instance.cardStripPrefab, instance.transform);
                strip.transform.position = new Vector3((groupStartX + cardPos.x - CARD_SPACE) / 2, pos.y - STRIP_OFFSET_Y, 0);
                strip.transform.Find("Text").GetComponent<Text>().text = GetGroupTitle(GetGroupType(cardsGroup[i]));
                cardStrips.Add(strip);
            }
            cardPos.x += GROUP_SPACE;
        }

        if (InGameUiManager.instance != null)
        {
            InGameUiManager.instance.UpdatePointsText("Points : " + AIBrainScript.CalculateHandPoints(cardsGroup));
        }
    }

    private static string GetGroupTitle(CardsGroupType groupType)
    {
        switch (groupType)
        {
            case CardsGroupType.PURE_SEQUENCE:
                return "Pure Sequence";
            case CardsGroupType.IMPURE_SEQUENCE:
                return "Impure Sequence";
            case CardsGroupType.SET:
                return "Set";
        }
        return "Invalid";
    }

    /// <summary>
    /// Puts the card on top of the discard pile. isDiscardedByPlayer marks it as thrown by the
    /// player whose turn it is and writes it into that player's history; the opening card is not.
    /// </summary>
    public static void SetDiscardedCard(CardData cardData, bool isDiscardedByPlayer)
    {
        cardData.isDiscarded = isDiscardedByPlayer;
        discardedCards.Add(cardData);
        ShowDiscardedCard();

        if (isDiscardedByPlayer && DiscardedCardHistoryManager.instance != null && InGameManager.instance != null)
        {
            DiscardedCardHistoryManager.instance.AddCard(InGameManager.instance.GetCurrentTurnUserId(), cardData, true);
        }
    }

    public static void SetJokerCard(CardData cardData)
    {
        jokerCard = cardData;
    }

    /// <summary>
    /// The discard pile object shows its top card, and hides when the pile is empty.
    /// </summary>
    private static void ShowDiscardedCard()
    {
        GameObject discardedCardObject = InGameManager.instance.GetTableCards(CardType.DiscardedCard);
        if (discardedCards.Count == 0)
        {
            discardedCardObject.SetActive(false);
            return;
        }

        discardedCardObject.SetActive(true);
        Card card = discardedCardObject.GetComponent<Card>();
        card.Init(discardedCards[discardedCards.Count - 1]);
        card.ShowCardPicture(true);
    }

    /// <summary>
    /// Orders by rank, then suit; the printed jokers come last.
    /// </summary>
    public static List<Card> SortCard(List<Card> cards)
    {
        return cards.OrderBy(card => (int)card.GetCardData().cardNumber).ThenBy(card => (int)card.GetCardData().cardIcon).ToList();
    }

    /// <summary>
    /// Makes a card object from the prefab under parent, at spawnTransform's position, with the
    /// given sorting layer; face up or showing the back side.
    /// </summary>
    public static Card SpawnCard(GameObject cardPrefab, Transform spawnTransform, CardData cardData, Transform parent, int layer, bool isShowCard)
    {
        GameObject cardObject = Instantiate(cardPrefab, parent);
        cardObject.transform.position = spawnTransform.position;
        Card card = cardObject.GetComponent<Card>();
        card.Init(cardData, isShowCard ? null : currentCardBackSideSprite, !isShowCard);
        card.SetLayer(layer);
        if (isShowCard)
        {
            card.ShowCardPicture(true);
        }
        else
        {
            card.HideCardPicture();
        }
        return card;
    }
}
