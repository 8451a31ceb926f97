using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a 13 card rummy round at the table. Offline it deals two decks to the user and bots,
/// cuts a joker, opens one card and passes the turns itself; online the SocketController hands it
/// the server's players, cards and turns, and the user's moves go to the server. A turn is take a
/// card (stack or discard pile), then discard one or finish with one. A finish is right when every
/// group is a meld with a pure sequence and a second sequence; otherwise it is a wrong show. The
/// round ends with a right finish or when one player is left.
/// </summary>
public class InGameManager : MonoBehaviour
{
    public static InGameManager instance;

    public GameObject cardsPrefab;
    public Transform allCardsParent;
    public GameObject stackCardObject;
    // Carries a Card tagged DiscardCard that shows the pile's top card.
    public GameObject discardedCardObject;
    public GameObject finishCardObject;
    public GameObject jokerCardObject;
    public GameObject cardGlowEffect;
    // One seat UI a player; the user sits at the first.
    public Transform[] playersUiParent;

    public int emojiRecieverID;

    private const int TOTAL_HAND_CARDS = 13;
    private const float TURN_TIME = 30f;
    private const int FIRST_DROP_POINTS = 20;
    private const int MIDDLE_DROP_POINTS = 40;
    private const int WRONG_SHOW_POINTS = 80;
    private const int DEFAULT_OFFLINE_PLAYERS = 2;
    private const int MAX_CARD_GROUPS = 6;

    private MatchData matchData = new MatchData { players = new List<Player>() };
    private InGameState inGameState = InGameState.NULL;
    private int currentTurnUserId = -1;
    private float turnTimeLeft;
    private Dictionary<int, int> lostPoints = new Dictionary<int, int>();

    private void Awake()
    {
        instance = this;
    }

    public bool CanUseDropHere()
    {
        Player myPlayer = GetMyPlayerObject();
        return inGameState == InGameState.RoundStarted && myPlayer != null && myPlayer.IsUserAlive()
            && currentTurnUserId == myPlayer.GetPlayerData().userId && myPlayer.GetPlayerAction() == PlayerAction.TakeCard;
    }

    /// <summary>
    /// Makes a seat for each player, the user at the first seat and the others after in the given
    /// order; the dealer gets the dealer mark.
    /// </summary>
    private void CreatePlayers(List<PlayerData> playersData, int dealerUserId)
    {
        int myIndex = playersData.FindIndex(data => data.userId == GlobalGameManager.USER_ID);
        for (int i = 0; i < playersData.Count && i < playersUiParent.Length; i++)
        {
            PlayerData playerData = playersData[(Mathf.Max(myIndex, 0) + i) % playersData.Count];
            Player player = new GameObject("Player_" + playerData.userId).AddComponent<Player>();
            player.transform.SetParent(transform);
            playersUiParent[i].gameObject.SetActive(true);
            player.Init(playerData, playersUiParent[i], 0, playerData.userId == dealerUserId, "");
            matchData.players.Add(player);
        }
        for (int i = matchData.players.Count; i < playersUiParent.Length; i++)
        {
            playersUiParent[i].gameObject.SetActive(false);
        }
        matchData.numberOfPlayers = matchData.players.Count;
    }

    /// <summary>
    /// Deals the hands as hidden cards from the stack; the user's are laid out, then all are turned
    /// and the user's joker cards are marked.
    /// </summary>
    private IEnumerator DealCards(Dictionary<int, List<CardData>> cardsOfPlayers)
    {
        SetInGameState(InGameState.DistributingCards);
        foreach (Player player in matchData.players)
        {
            List<Card> cards = new List<Card>();
            for (int i = 0; i < cardsOfPlayers[player.GetPlayerData().userId].Count; i++)
            {
                cards.Add(CardsManager.SpawnCard(cardsPrefab, stackCardObject.transform, cardsOfPlayers[player.GetPlayerData().userId][i], allCardsParent, i + 1, false));
            }
            player.SetCards(cards);
            if (player == GetMyPlayerObject())
            {
                player.SetCardGroupPos();
            }
        }

        yield return new WaitForSeconds(0.5f);
        foreach (Player player in matchData.players)
        {
            player.ShowInititalCardTurnAnimation(player == GetMyPlayerObject());
        }

        yield return new WaitForSeconds(0.1f * TOTAL_HAND_CARDS + 0.5f);
        if (GetMyPlayerObject() != null)
        {
            GetMyPlayerObject().UnlockJokerCards();
        }
        // The user is seated now: the cards may be touched unless a screen covers them.
        InGameUiManager.instance.CheckCardsOnUI();
    }

    private void Discard(Player player, Card card)
    {
        player.PutCard(card);
        CardsManager.SetDiscardedCard(card.GetCardData(), true);
        card.transform.DOMove(discardedCardObject.transform.position, 0.3f);
        Destroy(card.gameObject, 0.3f);
        player.SetCardGroupPos();
    }

    private void Finish(Player player, Card card)
    {
        player.PutCard(card);
        card.transform.DOMove(finishCardObject.transform.position, 0.3f);
        Destroy(card.gameObject, 0.3f);
        player.SetCardGroupPos();

        List<List<Card>> cardGroups = player.GetAllCardsGroup();
        bool isRightShow = player.GetAllCards().Count == TOTAL_HAND_CARDS && AIBrainScript.CalculateHandPoints(cardGroups) == 0
            && cardGroups.TrueForAll(group => CardsManager.GetGroupType(group) != CardsGroupType.NORMAL);
        player.OnTurnCompleted(true, true);

        if (isRightShow)
        {
            OnRoundFinished(player);
            return;
        }

        InGameUiManager.instance.ShowTableNotificationMessage(player.GetPlayerData().userName + " made a wrong show");
        player.ToggleWrongShow(true);
        player.ToggleFoldCard(true);
        OnPlayerOut(player, WRONG_SHOW_POINTS);
    }

    /// <summary>
    /// Clears the table: cards, strips, history and turns; without isKeepPlayers the seats go too.
    /// </summary>
    public void FlushGameData(bool isKeepPlayers)
    {
        StopAllCoroutines();
        SetInGameState(InGameState.NULL);
        currentTurnUserId = -1;
        lostPoints.Clear();
        if (DragHandller.instance != null)
        {
            DragHandller.instance.SetPlayerAction(PlayerAction.NULL);
        }
        CardsManager.DestroyAllCardStrip();
        if (DiscardedCardHistoryManager.instance != null)
        {
            DiscardedCardHistoryManager.instance.ClearHistory();
        }

        for (int i = 0; i < allCardsParent.childCount; i++)
        {
            Destroy(allCardsParent.GetChild(i).gameObject);
        }

        foreach (Player player in matchData.players)
        {
            player.StopAllCoroutines();
            if (!isKeepPlayers)
            {
                Destroy(player.gameObject);
            }
        }
        if (!isKeepPlayers)
        {
            matchData.players.Clear();
            matchData.numberOfPlayers = 0;
        }
    }

    public InGameState GetCurrentInGameState()
    {
        return inGameState;
    }

    public int GetCurrentTurnUserId()
    {
        return currentTurnUserId;
    }

    public MatchData GetMatchDetals()
    {
        return matchData;
    }

    public Player GetMyPlayerObject()
    {
        return GetPlayerObject(GlobalGameManager.USER_ID);
    }

    private Player GetNextAlivePlayer(int userId)
    {
        int index = matchData.players.FindIndex(player => player.GetPlayerData().userId == userId);
        for (int i = 1; i <= matchData.players.Count; i++)
        {
            Player player = matchData.players[(index + i) % matchData.players.Count];
            if (player.IsUserAlive())
            {
                return player;
            }
        }
        return null;
    }

    public Player GetPlayerObject(int userId)
    {
        return matchData.players.Find(player => player.GetPlayerData().userId == userId);
    }

    /// <summary>
    /// The hand as the server takes it: every card, the groups with their types and the points.
    /// </summary>
    private SendCardData GetSendCardData(Player player, int points)
    {
        List<List<Card>> cardGroups = player.GetAllCardsGroup();
        ResultStatus resultStatus = new ResultStatus
        {
            groups = new ServerCardObject[cardGroups.Count][],
            groupTypes = new CardsGroupType[cardGroups.Count],
            points = points
        };
        for (int i = 0; i < cardGroups.Count; i++)
        {
            resultStatus.groups[i] = cardGroups[i].ConvertAll(card => card.GetCardData().serverCardObject).ToArray();
            resultStatus.groupTypes[i] = CardsManager.GetGroupType(cardGroups[i]);
        }

        return new SendCardData
        {
            cards = player.GetAllCards().ConvertAll(card => card.GetCardData().serverCardObject).ToArray(),
            point = points,
            cardGroup = resultStatus
        };
    }

    public float GetSelectedCardPosY()
    {
        return GetMyPlayerObject().GetCardPos().y;
    }

    public GameObject GetTableCards(CardType cardType)
    {
        switch (cardType)
        {
            case CardType.DiscardedCard:
                return discardedCardObject;
            case CardType.FinishCard:
                return finishCardObject;
            default:
                return stackCardObject;
        }
    }

    public void HidePlayerUI()
    {
        foreach (Player player in matchData.players)
        {
            player.TogglePlayerLeft(true);
        }
        allCardsParent.gameObject.SetActive(false);
    }

    private bool IsOffline()
    {
        return GlobalGameManager.instance.GetGameMode() == GameMode.OFFLINE;
    }

    /// <summary>
    /// True while the user may not touch the table: not seated, out of the round or blocked.
    /// </summary>
    public bool IsUserBlockPopUpActive()
    {
        Player myPlayer = GetMyPlayerObject();
        return myPlayer == null || !myPlayer.IsUserAlive() || myPlayer.IsUserBlock();
    }

    /// <summary>
    /// The user drops out of the round: 20 points before the first draw, 40 later (or the room's
    /// drop points).
    /// </summary>
    public void OnDrop()
    {
        if (!CanUseDropHere())
        {
            return;
        }

        Player myPlayer = GetMyPlayerObject();
        bool isFirstDrop = myPlayer.GetMyTurnCount() <= 1;
        RoomData roomData = GlobalGameManager.instance.GetRoomDetails();
        int points;
        if (!int.TryParse(isFirstDrop ? roomData.firstDrop : roomData.middleDrop, out points) || points <= 0)
        {
            points = isFirstDrop ? FIRST_DROP_POINTS : MIDDLE_DROP_POINTS;
        }

        myPlayer.ToggleDrop(isFirstDrop, !isFirstDrop);
        myPlayer.ToggleFoldCard(true);
        myPlayer.OnTurnCompleted(true, true);
        if (!IsOffline())
        {
            SocketController.instance.SendAllCards(GetSendCardData(myPlayer, points), true);
        }
        OnPlayerOut(myPlayer, points);
    }

    /// <summary>
    /// The user's move on the turn: TakeCard from the stack or the discard pile (a joker may not
    /// be taken from the pile), then PutCard to discard a card or to finish with it.
    /// </summary>
    public void OnPlayerActionCompleted(PlayerAction playerAction, CardType cardType, Card card)
    {
        Player myPlayer = GetMyPlayerObject();
        if (inGameState != InGameState.RoundStarted || myPlayer == null || currentTurnUserId != myPlayer.GetPlayerData().userId
            || myPlayer.GetPlayerAction() != playerAction)
        {
            return;
        }

        if (playerAction == PlayerAction.TakeCard)
        {
            if (cardType == CardType.DiscardedCard && CardsManager.IsJokerOnDiscardedCard())
            {
                InGameUiManager.instance.ShowMessage("You cannot take a joker from the discard pile.");
                return;
            }

            DragHandller.instance.SetPlayerAction(PlayerAction.NULL);
            ToggleCardGlowEffect(false);
            if (IsOffline())
            {
                TakeCard(myPlayer, cardType, CardsManager.GetCardFrom(cardType));
            }
            else
            {
                GameObject tableCard = GetTableCards(cardType);
                ServerCardObject tableCardObject = cardType == CardType.DiscardedCard ? tableCard.GetComponent<Card>().GetCardData().serverCardObject : null;
                SocketController.instance.SendCardGetRequest(tableCardObject, cardType);
            }
            return;
        }

        if (card == null)
        {
            return;
        }

        DragHandller.instance.SetPlayerAction(PlayerAction.NULL);
        if (cardType == CardType.FinishCard)
        {
            if (IsOffline())
            {
                Finish(myPlayer, card);
            }
            else
            {
                myPlayer.PutCard(card);
                Destroy(card.gameObject);
                myPlayer.SetCardGroupPos();
                SocketController.instance.SendAllCards(GetSendCardData(myPlayer, AIBrainScript.CalculateHandPoints(myPlayer.GetAllCardsGroup())), false);
                myPlayer.OnTurnCompleted(true);
            }
            return;
        }

        ServerCardObject cardObject = card.GetCardData().serverCardObject;
        Discard(myPlayer, card);
        if (!IsOffline())
        {
            SocketController.instance.SendCardDropRequest(cardObject, GetSendCardData(myPlayer, AIBrainScript.CalculateHandPoints(myPlayer.GetAllCardsGroup())));
        }
        myPlayer.OnTurnCompleted(true);
    }

    /// <summary>
    /// Online: another player took (isTakeCard) or discarded this card. The user's own take is
    /// added to the hand.
    /// </summary>
    public void OnPlayerCardMoved(int userId, CardType cardType, CardData cardData, bool isTakeCard)
    {
        Player player = GetPlayerObject(userId);
        if (player == null)
        {
            return;
        }

        if (isTakeCard)
        {
            if (cardType == CardType.DiscardedCard)
            {
                CardsManager.GetCardFrom(CardType.DiscardedCard);
            }
            if (player == GetMyPlayerObject())
            {
                TakeCard(player, cardType, cardData);
                return;
            }
            Card pickedCard = CardsManager.SpawnCard(cardsPrefab, player.GetCardSpawnTransform(), cardData, allCardsParent, 0, false);
            pickedCard.transform.localScale = Vector3.zero;
            pickedCard.transform.position = Vector3.one * 1000;
            player.PickCard(pickedCard, cardType);
            ShowOpponentCardAnimation(userId, cardType, cardData, cardData, true);
        }
        else
        {
            Card discardedCard = player.GetAllCards().Find(card => card.GetCardData().cardId == cardData.cardId);
            if (player == GetMyPlayerObject())
            {
                // The user's own discard has left the hand already; a card still in it was thrown
                // by the server when the turn's time ran out.
                if (discardedCard != null)
                {
                    Discard(player, discardedCard);
                }
                return;
            }

            // Other players' hands are hidden stand-in cards, so any one of them leaves.
            discardedCard = discardedCard ?? (player.GetAllCards().Count > 0 ? player.GetAllCards()[0] : null);
            if (discardedCard != null)
            {
                player.PutCard(discardedCard);
                Destroy(discardedCard.gameObject);
            }
            ShowOpponentCardAnimation(userId, CardType.DiscardedCard, cardData, cardData, false, cardData);
        }
    }

    /// <summary>
    /// The player leaves the round with these points lost; with one player left the round ends.
    /// </summary>
    private void OnPlayerOut(Player player, int points)
    {
        lostPoints[player.GetPlayerData().userId] = points;
        player.ToggleUI(false, points);

        int alivePlayers = matchData.players.FindAll(p => p.IsUserAlive()).Count;
        if (alivePlayers <= 1 && IsOffline())
        {
            OnRoundFinished(matchData.players.Find(p => p.IsUserAlive()));
        }
        else if (currentTurnUserId == player.GetPlayerData().userId && IsOffline())
        {
            SwitchTurn(player.GetPlayerData().userId);
        }
    }

    /// <summary>
    /// The cut joker of the round: shown beside the stack, and the user's joker cards are marked.
    /// </summary>
    public void OnJokerCardFound(CardData jokerCard)
    {
        CardsManager.SetJokerCard(jokerCard);
        if (jokerCardObject != null)
        {
            Card jokerCardView = jokerCardObject.GetComponent<Card>();
            jokerCardView.Init(jokerCard);
            jokerCardView.ShowCardPicture(false);
        }
        if (GetMyPlayerObject() != null)
        {
            GetMyPlayerObject().UnlockJokerCards();
        }
    }

    /// <summary>
    /// Online: the server's players for this round, their cards and the cut joker. Only the user's
    /// own cards are known; the others get hidden cards.
    /// </summary>
    public void OnPlayersFound(List<PlayerData> playersData, List<CardData> myCards, int dealerUserId)
    {
        FlushGameData(false);
        CardsManager.CreateDeck();
        CreatePlayers(playersData, dealerUserId);
        Dictionary<int, List<CardData>> cardsOfPlayers = new Dictionary<int, List<CardData>>();
        foreach (PlayerData playerData in playersData)
        {
            cardsOfPlayers[playerData.userId] = playerData.userId == GlobalGameManager.USER_ID ? myCards : new List<CardData>();
            for (int i = cardsOfPlayers[playerData.userId].Count; i < TOTAL_HAND_CARDS; i++)
            {
                cardsOfPlayers[playerData.userId].Add(new CardData { serverCardObject = new ServerCardObject() });
            }
        }
        StartCoroutine(DealCards(cardsOfPlayers));
    }

    /// <summary>
    /// Ends the round: the winner gets 0, every other player still in loses the points of the hand,
    /// the others what they lost when they went out.
    /// </summary>
    public void OnRoundFinished(Player winner)
    {
        SetInGameState(InGameState.RoundFinished);
        DragHandller.instance.SetPlayerAction(PlayerAction.NULL);
        ToggleCardGlowEffect(false);

        foreach (Player player in matchData.players)
        {
            player.ResetTurn();
            if (player == winner)
            {
                continue;
            }

            int points;
            if (!lostPoints.TryGetValue(player.GetPlayerData().userId, out points))
            {
                points = player == GetMyPlayerObject() ? AIBrainScript.CalculateHandPoints(player.GetAllCardsGroup()) : player.GetBestCardCalculatedPoint();
            }
            OnRoundResult(player.GetPlayerData().userId, points, false);
        }

        if (winner != null)
        {
            OnRoundResult(winner.GetPlayerData().userId, 0, true);
        }
    }

    /// <summary>
    /// One player's result: the seat shows the lost points, and the winner is announced with a
    /// way back to the lobby.
    /// </summary>
    public void OnRoundResult(int userId, int points, bool isWinner)
    {
        SetInGameState(InGameState.RoundFinished);
        Player player = GetPlayerObject(userId);
        if (player == null)
        {
            return;
        }

        player.ResetTurn();
        if (!isWinner)
        {
            player.ToggleUI(false, points);
            return;
        }

        string message = player.GetPlayerData().userName + " won this round";
        InGameUiManager.instance.ShowTableMessage(message);
        InGameUiManager.instance.ShowMessage(message, () =>
        {
            InGameUiManager.instance.GoToMainMenu(false);
        }, "OK");
        StartCoroutine(ShowResultCards(player));
    }

    /// <summary>
    /// The result screen lays out the winner's groups (ArrangeCard) between its FirstCardPos and
    /// LastCardPos, with the points of each group under Points. Online only the user's own cards
    /// are known, so another winner's place shows the user's hand.
    /// </summary>
    private IEnumerator ShowResultCards(Player winner)
    {
        Player player = IsOffline() || winner == GetMyPlayerObject() ? winner : GetMyPlayerObject();
        List<List<Card>> cardGroups = player == GetMyPlayerObject() ? player.GetAllCardsGroup() : player.GetBestCardSequence();
        InGameUiManager.instance.ToggleScreen(InGameScreens.ResultScreen, true);
        yield return new WaitUntil(() => InGameUiManager.instance.GetScreen(InGameScreens.ResultScreen) != null);

        Transform resultScreen = InGameUiManager.instance.GetScreen(InGameScreens.ResultScreen).transform;
        WinnersRecord winnersRecord = new WinnersRecord
        {
            playerData = player.GetPlayerData(),
            isWinner = player == winner,
            cardGroups = cardGroups.ConvertAll(group => group.ConvertAll(card => card.GetCardData())),
            firstCardPos = resultScreen.Find("FirstCardPos").position,
            lastCardPos = resultScreen.Find("LastCardPos").position
        };
        List<Image> cardImages = new List<Image>();
        for (int i = 0; i < cardGroups.Sum(group => group.Count); i++)
        {
            cardImages.Add(resultScreen.Find("Cards/" + i).GetComponent<Image>());
        }
        List<Text> pointTexts = new List<Text>();
        for (int i = 0; i < MAX_CARD_GROUPS; i++)
        {
            pointTexts.Add(resultScreen.Find("Points/" + i).GetComponent<Text>());
        }
        ArrangeCard.ArrangeCardSequence(cardImages.ToArray(), winnersRecord, pointTexts.ToArray());
    }

    /// <summary>
    /// Online: the turn has passed to userId; openCard, when given, is the discard pile's top.
    /// </summary>
    public void OnTurnChanged(int userId, CardData openCard)
    {
        if (openCard != null && (CardsManager.GetDiscardedCard() == null || CardsManager.GetDiscardedCard().cardId != openCard.cardId))
        {
            CardsManager.SetDiscardedCard(openCard, false);
        }

        Player previousPlayer = GetPlayerObject(currentTurnUserId);
        if (previousPlayer != null)
        {
            previousPlayer.OnTurnCompleted(true);
        }

        Player player = GetPlayerObject(userId);
        if (player != null)
        {
            SetInGameState(InGameState.RoundStarted);
            StartTurn(player);
        }
    }

    /// <summary>
    /// Online: seconds left of a player's turn, from the server.
    /// </summary>
    public void OnTurnTimeFound(int userId, int time)
    {
        Player player = GetPlayerObject(userId);
        if (player != null)
        {
            turnTimeLeft = time;
            player.GetTimerText().text = "" + time;
            player.GetTimerBar().fillAmount = time / TURN_TIME;
        }
    }

    private void SetInGameState(InGameState state)
    {
        inGameState = state;
    }

    /// <summary>
    /// Animates a card between the player's seat and the table: from the table when taken, to the
    /// discard pile when discarded. A discarded card is put on the pile; discardedCardData, when
    /// given, is the card that left the player's hand, whose object is removed.
    /// </summary>
    public void ShowOpponentCardAnimation(int userId, CardType cardType, CardData cardData, CardData tableCardData, bool isTakeCard, CardData discardedCardData = null)
    {
        Player player = GetPlayerObject(userId);
        if (player == null)
        {
            return;
        }

        Transform from = isTakeCard ? GetTableCards(cardType).transform : player.GetCardSpawnTransform();
        Vector3 to = isTakeCard ? player.GetCardSpawnTransform().position : GetTableCards(cardType).transform.position;
        bool isShowCard = !isTakeCard || cardType == CardType.DiscardedCard;
        Card movingCard = CardsManager.SpawnCard(cardsPrefab, from, cardData, allCardsParent, TOTAL_HAND_CARDS * 2, isShowCard);
        movingCard.transform.DOMove(to, 0.3f);
        Destroy(movingCard.gameObject, 0.4f);

        if (!isTakeCard)
        {
            CardsManager.SetDiscardedCard(tableCardData, true);
        }

        if (discardedCardData != null)
        {
            foreach (Card card in allCardsParent.GetComponentsInChildren<Card>())
            {
                if (card != movingCard && card.GetCardData() == discardedCardData)
                {
                    Destroy(card.gameObject);
                }
            }
        }
    }

    private void Start()
    {
        if (IsOffline())
        {
            StartCoroutine(StartOfflineRound());
        }
    }

    /// <summary>
    /// The user against bots: a new deck, the cut joker from the stack, 13 cards each, one card
    /// opened on the discard pile, and the player after the dealer starts.
    /// </summary>
    private IEnumerator StartOfflineRound()
    {
        int totalPlayers;
        if (!int.TryParse(GlobalGameManager.instance.GetRoomDetails().playersCount, out totalPlayers) || totalPlayers < 2)
        {
            totalPlayers = DEFAULT_OFFLINE_PLAYERS;
        }
        totalPlayers = Mathf.Min(totalPlayers, playersUiParent.Length);

        List<PlayerData> playersData = new List<PlayerData>();
        playersData.Add(new PlayerData { userId = GlobalGameManager.USER_ID, userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName });
        for (int i = 1; i < totalPlayers; i++)
        {
            playersData.Add(new PlayerData { userId = GlobalGameManager.USER_ID + i, userName = "Bot " + i });
        }
        int dealerIndex = Random.Range(0, playersData.Count);
        CreatePlayers(playersData, playersData[dealerIndex].userId);

        CardsManager.CreateDeck();
        OnJokerCardFound(CardsManager.GetCardFrom(CardType.Stack));

        Dictionary<int, List<CardData>> cardsOfPlayers = new Dictionary<int, List<CardData>>();
        foreach (PlayerData playerData in playersData)
        {
            cardsOfPlayers[playerData.userId] = new List<CardData>();
        }
        for (int i = 0; i < TOTAL_HAND_CARDS; i++)
        {
            foreach (PlayerData playerData in playersData)
            {
                cardsOfPlayers[playerData.userId].Add(CardsManager.GetCardFrom(CardType.Stack));
            }
        }
        CardsManager.SetDiscardedCard(CardsManager.GetCardFrom(CardType.Stack), false);

        yield return StartCoroutine(DealCards(cardsOfPlayers));

        SetInGameState(InGameState.RoundStarted);
        StartTurn(GetNextAlivePlayer(playersData[dealerIndex].userId));
    }

    private void StartTurn(Player player)
    {
        currentTurnUserId = player.GetPlayerData().userId;
        turnTimeLeft = TURN_TIME;
        player.OnTurnStarted();
    }

    /// <summary>
    /// Offline: userId's turn is over and passes to the next player still in. A bot whose hand is
    /// complete after its discard finishes the round.
    /// </summary>
    public void SwitchTurn(int userId)
    {
        if (inGameState != InGameState.RoundStarted)
        {
            return;
        }

        Player player = GetPlayerObject(userId);
        if (player != null)
        {
            player.ResetTurn();
            if (IsOffline() && player != GetMyPlayerObject() && player.IsUserAlive() && player.GetBestCardCalculatedPoint() == 0)
            {
                OnRoundFinished(player);
                return;
            }
        }

        Player nextPlayer = GetNextAlivePlayer(userId);
        if (nextPlayer != null)
        {
            StartTurn(nextPlayer);
        }
    }

    /// <summary>
    /// The drawn card joins the player's hand face up.
    /// </summary>
    private void TakeCard(Player player, CardType cardType, CardData cardData)
    {
        if (cardData == null)
        {
            return;
        }

        Card card = CardsManager.SpawnCard(cardsPrefab, GetTableCards(cardType).transform, cardData, allCardsParent, player.GetNextCardLayer(), true);
        player.PickCard(card, cardType);
        DragHandller.instance.SetPlayerAction(PlayerAction.PutCard);
        player.SetCardGroupPos();
    }

    public void ToggleCardGlowEffect(bool isShow)
    {
        if (cardGlowEffect != null)
        {
            cardGlowEffect.SetActive(isShow);
        }
    }

    /// <summary>
    /// Offline the turn timer runs here; when the user's time is up the turn ends as it stands.
    /// </summary>
    private void Update()
    {
        if (inGameState != InGameState.RoundStarted || !IsOffline())
        {
            return;
        }

        Player player = GetPlayerObject(currentTurnUserId);
        if (player == null)
        {
            return;
        }

        turnTimeLeft -= Time.deltaTime;
        player.GetTimerBar().fillAmount = Mathf.Max(turnTimeLeft, 0) / TURN_TIME;
        player.GetTimerText().text = "" + Mathf.CeilToInt(Mathf.Max(turnTimeLeft, 0));
        if (turnTimeLeft <= 0 && player == GetMyPlayerObject())
        {
            player.OnTurnCompleted(false);
        }
    }
}
