/*
 * Keeps one seat's hand of Card objects and that seat's UI, for both the local user and bots.
 * Cards sit in availableCards in display order, and each card carries a group id. The grouping
 * methods rewrite those ids, and GetAllCardsGroup gathers the groups for CardsManager to lay out.
 * Init must run before anything that touches the timer, dealer, drop, message or emoji UI, because
 * it binds those children. A turn runs OnTurnStarted, then PickCard and PutCard, then
 * OnTurnCompleted; in offline mode a bot plays its whole turn in a coroutine that asks
 * AIBrainScript which card to discard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;
using Newtonsoft.Json;
using static UnityEngine.UI.GridLayoutGroup;


public class Player : MonoBehaviour
{
	private Text nameText;
	private Text timerText;
	private Text messageText;

	private Image timerBar;
	private Image dropIcon;
	private Image emoji;

	private GameObject timerObject;
	private GameObject chairObject;
	private GameObject turnObject;

	/// <summary>
	/// Assigned by Init; its userId decides whether the seat is the local user or a bot.
	/// </summary>
	[SerializeField]
	private PlayerData playerData = new PlayerData();
	/// <summary>
	/// Anchor for laying out this seat's cards and spawn point for bot-picked cards; Init forces
	/// its z to 0.
	/// </summary>
	private RectTransform cardAnimationTarget;

	/// <summary>
	/// Hand in display order; its index is also the sorting layer basis used by ResetCardLayer and
	/// GetNextCardLayer.
	/// </summary>
	[SerializeField]
	public List<Card> availableCards;
	/// <summary>
	/// Exclusive upper bound of group ids that GetAllCardsGroup scans, so any card whose id is at
	/// or above it is left out of layout.
	/// </summary>
	[SerializeField]
	public int totalCardGroups = 1;

	private Transform uiParentTransform;
	[SerializeField] private PlayerRole playerRole;

	[SerializeField]
	private PlayerAction currentPlayerAction;
	/// <summary>
	/// Card added by the latest PickCard; PutBackLastCard returns this one to the discard pile.
	/// </summary>
	private Card lastTakenCard;

	[SerializeField]
	private int lastGamePoints;

	[SerializeField]
	private int bestCardCalculatedPoint;
	/// <summary>
	/// Static, so every Player shares it: each OnTurnStarted adds one, and each Init resets it to 0
	/// for all seats.
	/// </summary>
	public static int totalTurnCount;
	private int myTurnCount;
	/// <summary>
	/// Filled by AIBrainScript callbacks in SetCards and in the bot turn; GetBestCardSequence falls
	/// back to the whole hand when it is still null.
	/// </summary>
	private List<List<Card>> bestCardSequence;
	private bool isWrongShow;
	private Text dropText;

	[SerializeField] private bool isUserBlockedInOffline;
	[SerializeField] private bool isAlive = true;
	[SerializeField] private bool isDealer;
	[SerializeField] private bool isFoldCard;
	[SerializeField] private bool isFirstDrop;
	[SerializeField] private bool isMiddleDrop;

	private bool IsPlayerLeft;
	private bool IsPlayerOut;

	private bool isShowingFoldAnimation;


	/// <summary>
	/// Clears the selection, then writes CardsManager.AlignCard's ordering back over availableCards
	/// slot by slot. The flattened total must not exceed availableCards.Count, and groups come from
	/// GetAllCardsGroup, so submitted cards are not part of the aligned set.
	/// </summary>
	public void AlignCards()
	{
		int selectedCards = GetSelectedCardCount();
		ResetSelectedCards();

		List<List<Card>> alignedCardsList = CardsManager.AlignCard(GetAllCardsGroup());
		int cardCount = 0;
		for (int a = 0; a < alignedCardsList.Count; a++)
		{
			for (int b = 0; b < alignedCardsList[a].Count; b++)
			{
				availableCards[cardCount] = alignedCardsList[a][b];
				cardCount++;
			}
		}

		CardsManager.SetCardGroupPos(alignedCardsList, GetCardPos(), availableCards.Count, true);
	}

	/// <summary>
	/// Returns false only when the selected cards are exactly one whole group: no selected card
	/// sits outside the first selected card's group, and no unselected card sits inside it. Any
	/// other mix returns true. With no selection the id is -1, so the result is true only if some
	/// card has group -1.
	/// </summary>
	public bool CanMakeGroupOfSelectedCard()
	{
		//groupId of first selected card
		Card firstSelectedCard = GetFirstSelectedCard();
		int firstSelectedCardGroupId = -1;
		if (firstSelectedCard == null)
			Debug.LogError("Null reference Exception firstSelectedCard is null");
		else
			firstSelectedCardGroupId = firstSelectedCard.GetGroupId();


		//Whether whole group other card is selected or not
		for (int i = 0; i < availableCards.Count; i++)
		{
			if (availableCards[i].IsSelected())
			{
				if (availableCards[i].GetGroupId() != firstSelectedCardGroupId)
				{
					return true;
				}
			}
			else
			{
				if (availableCards[i].GetGroupId() == firstSelectedCardGroupId)
				{
					return true;
				}
			}
		}

		return false;
	}

	public void DummySetCardGroupPos(List<List<Card>> cardsGroup)
	{
		CardsManager.SetCardGroupPos(cardsGroup, GetCardPos(), availableCards.Count, true);
	}

	public List<Card> GetAllCards()
	{
		return availableCards;
	}

	/// <summary>
	/// Walks ids 0 to totalCardGroups-1 and keeps only non-empty groups, so gaps left by regrouping
	/// never reach layout. Each group is a new list, and submitted cards are skipped.
	/// </summary>
	public List<List<Card>> GetAllCardsGroup()
	{
		List<List<Card>> selectedCards = new List<List<Card>>();
		for (int i = 0; i < totalCardGroups; i++)
		{
			var cardsAtGroup = new List<Card>(GetGroupOfCard(i));
			if (cardsAtGroup != null && cardsAtGroup.Count > 0)
			{
				selectedCards.Add(cardsAtGroup);
			}
		}
		return selectedCards;
	}

	/// <summary>
	/// Besides collecting the selected cards, this unselects each one as it goes.
	/// </summary>
	public List<Card> GetAllSelectedCard()
	{
		List<Card> selectedCards = new List<Card>();
		for (int i = 0; i < availableCards.Count; i++)
		{
			if (availableCards[i].IsSelected())
			{
				availableCards[i].UnSelectCard();
				selectedCards.Add(availableCards[i]);
			}
		}
		return selectedCards;
	}

	public int GetBestCardCalculatedPoint()
	{
		return bestCardCalculatedPoint;
	}

	/// <summary>
	/// If no AI result has arrived yet, it logs and stores the live hand as a single group, so
	/// later calls return that same fallback.
	/// </summary>
	public List<List<Card>> GetBestCardSequence()
	{
		if (bestCardSequence == null)
		{
			Debug.LogError("Null reference exception found best card sequenc is null in Player script");
			bestCardSequence = new List<List<Card>>();
			bestCardSequence.Add(availableCards);
		}
		return bestCardSequence;
	}

	private List<Card> GetCardOrder()
	{
		return null;
	}

	public Vector3 GetCardPos()
	{
		return cardAnimationTarget.position;
	}

	public List<Card> GetCards()
	{
		return availableCards;
	}
	public Transform GetCardSpawnTransform()
	{
		return cardAnimationTarget;
	}

	public Transform GetEmojiTransform()
	{
		if (emoji == null)
		{
			return null;
		}
		return emoji.transform;
	}
	private Card GetFirstSelectedCard()
	{
		for (int i = 0; i < availableCards.Count; i++)
		{
			if (availableCards[i].IsSelected())
			{
				return availableCards[i];
			}
		}

		return null;
	}
	/// <summary>
	/// Looks only at cards before index, so MakeDefaultGroup reuses the id of the first earlier
	/// card with the same icon, or gets -1 for a new icon.
	/// </summary>
	private int GetGroupIdByIcon(CardIcon cardIcon, int index)
	{
		for (int i = 0; i < index; i++)
		{
			if (availableCards[i].GetCardData().cardIcon == cardIcon)
			{
				return availableCards[i].GetGroupId();
			}
		}
		return -1;
	}

	private List<Card> GetGroupOfCard(int groupId)
	{
		List<Card> cardsGroup = new List<Card>();
		for (int i = 0; i < availableCards.Count; i++)
		{
			if (availableCards[i].GetGroupId() == groupId && !availableCards[i].ISSubmited())
			{
				cardsGroup.Add(availableCards[i]);
			}
		}
		return cardsGroup;
	}

	public int GetLastGamePoints()
	{
		return lastGamePoints;
	}

	public int GetMyTurnCount()
	{
		return myTurnCount;
	}
	public int GetNextCardLayer()
	{
		return availableCards.Count + 1;
	}

	/// <summary>
	/// Needs at least one card; it places the next card 1.3 units right of the last one.
	/// </summary>
	public Vector3 GetNextCardPos()
	{
		Vector3 pos = availableCards[availableCards.Count - 1].gameObject.transform.position;
		pos.x += 1.3f;
		return pos;
	}

	public PlayerAction GetPlayerAction()
	{
		return currentPlayerAction;
	}

	public PlayerData GetPlayerData()
	{
		return playerData;
	}

	public Card GetSelectedCard()
	{
		for (int i = 0; i < availableCards.Count; i++)
		{
			if (availableCards[i].IsSelected())
			{
				return availableCards[i];
			}
		}
		return null;
	}

	public int GetSelectedCardCount()
	{
		int count = 0;
		for (int i = 0; i < availableCards.Count; i++)
		{
			if (availableCards[i].IsSelected())
			{
				count++;
			}
		}
		return count;
	}

	public Image GetTimerBar()
	{
		return timerBar;
	}

	public Text GetTimerText()
	{
		return timerText;
	}
	/// <summary>
	/// Counts distinct group ids in the hand. With isPickCard false, it subtracts groups whose
	/// every card is selected; for example, groups 0 (3 cards) and 1 (2 cards) with both group-1
	/// cards selected give 2 - 1 = 1.
	/// </summary>
	public int GetTotalGroupNumbers(bool isPickCard = false)
	{
		List<int> cardsGroupIds = new List<int>();
		Dictionary<int, List<Card>> groupIdsWithCards = new Dictionary<int, List<Card>>();
		for (int i = 0; i < availableCards.Count; i++)
		{
			if (!cardsGroupIds.Contains(availableCards[i].GetGroupId()))
			{
				cardsGroupIds.Add(availableCards[i].GetGroupId());
			}

			if (groupIdsWithCards.ContainsKey(availableCards[i].GetGroupId()))
			{
				groupIdsWithCards[availableCards[i].GetGroupId()].Add(availableCards[i]);
			}
			else
			{
				groupIdsWithCards.Add(availableCards[i].GetGroupId(), new List<Card>());
				groupIdsWithCards[availableCards[i].GetGroupId()].Add(availableCards[i]);
			}
		}

		if (isPickCard)
		{
			return cardsGroupIds.Count;
		}
		else
		{
			int groupsSubmited = 0;
			for (int i = 0; i < cardsGroupIds.Count; i++)
			{
				int groupId = cardsGroupIds[i];
				int cardSelectedCount = 0;
				for (int j = 0; j < groupIdsWithCards[groupId].Count; j++)
				{
					if (groupIdsWithCards[groupId][j].IsSelected())
					{
						cardSelectedCount++;
					}
				}
				if (cardSelectedCount == groupIdsWithCards[groupId].Count)
				{
					groupsSubmited++;
				}
			}

			return cardsGroupIds.Count - groupsSubmited;
		}
	}

	public int GetTotalTurnsCount()
	{
		return totalTurnCount;
	}

	/// <summary>
	/// Resets per-round flags and the shared turn counter, decides bot or real player, and binds UI
	/// children by fixed paths under uiParent. Each path must exist, since Find returning null
	/// makes the chained GetComponent call throw.
	/// </summary>
	public void Init(PlayerData pData, Transform uiParent, int lastGamePointsToAssign, bool dealerFlag, string profileUrl)
	{
		IsPlayerOut = false;
		isWrongShow = false;
		isUserBlockedInOffline = false;
		isAlive = true;
		lastGamePoints = lastGamePointsToAssign;
		isDealer = dealerFlag;
		uiParentTransform = uiParent;
		totalTurnCount = 0;
		myTurnCount = 0;
		currentPlayerAction = PlayerAction.NULL;

		if (pData.userId != GlobalGameManager.USER_ID)
		{
			playerRole = PlayerRole.Bot;
		}
		else
		{
			playerRole = PlayerRole.RealPlayer;
		}

		playerData = pData;

		// These lookups must happen before ToggleTimer and the text assignments below, which use
		// the fields they fill.
		timerBar = uiParent.Find("Timer/Bar").gameObject.GetComponent<Image>();
		dropIcon = uiParent.Find("DropCardImage").gameObject.GetComponent<Image>();
		nameText = uiParent.Find("Name").gameObject.GetComponent<Text>();
		timerText = uiParent.Find("Number").gameObject.GetComponent<Text>();
		timerObject = uiParent.Find("Timer").gameObject;
		turnObject = uiParent.Find("Turn").gameObject;
		messageText = uiParent.Find("Message").GetComponent<Text>();
		dropText = uiParent.Find("DropText").GetComponent<Text>();
		emoji = uiParent.Find("Emoji").GetComponent<Image>();

		if (!isDealer)
		{
			uiParent.Find("Dealer").gameObject.SetActive(false);
		}
		else
		{
			uiParent.Find("Dealer").gameObject.SetActive(true);
		}

		// PickPoker rooms show no score line; other game types show the last game's points.
		if (GlobalGameManager.instance.GetRoomDetails().gameType != GameType.PickPoker)
		{
			messageText.text = "Score : " + lastGamePoints;
		}
		else
		{
			messageText.text = "";
		}

		cardAnimationTarget = uiParent.Find("CardAnimationTarget").gameObject.GetComponent<RectTransform>();
		if (playerRole == PlayerRole.RealPlayer)
		{
			Vector3 v = cardAnimationTarget.position;
			cardAnimationTarget.position = v;
		}

		// Zeroing z keeps cards spawned at this anchor on the same depth plane as the rest of the
		// table.
		Vector3 pos = cardAnimationTarget.position;
		pos.z = 0;
		cardAnimationTarget.position = pos;

		timerText.text = "";
		timerBar.fillAmount = 1;

		ToggleTimer(false);
		if (playerData == null)
		{
			Debug.LogError("Null Reference Exception Found playerData is null in players script.");
		}
		else
		{
			nameText.text = playerData.userName+ playerData.userId;
		}
		profileUrl = "";
		// For the local user, the stored profile image is set first; in PLAY_WITH_FRIENDS mode the
		// chosen avatar then replaces it. privateAvtarIndex must be a valid index into
		// avatarSprites.
		if (GetPlayerData().userId == GlobalGameManager.USER_ID)
		{
			if (GlobalGameManager.playerProfileImage != null)
			{
				
				uiParent.transform.Find("Profile_Frame/Mask/Photo").GetComponent<RawImage>().texture = GlobalGameManager.playerProfileImage;
			}

            if (GlobalGameManager.instance.GetGameMode() == GameMode.PLAY_WITH_FRIENDS)
            {
				uiParent.transform.Find("Profile_Frame/Mask/Photo").GetComponent<RawImage>().texture = GlobalGameManager.instance.avatarSprites[pData.privateAvtarIndex].texture;
			}
		}
		else
		{
			if (GlobalGameManager.instance.GetGameMode() == GameMode.PLAY_WITH_FRIENDS)
			{
				uiParent.transform.Find("Profile_Frame/Mask/Photo").GetComponent<RawImage>().texture = GlobalGameManager.instance.avatarSprites[pData.privateAvtarIndex].texture;
			}
			else
			{
				if (profileUrl.Length > 0)
				{
					// The downloaded texture is kept on playerData so OnDestroy can free it.
					WebServices.instance.DownloadImage(profileUrl, "profileName" + GetPlayerData().userId, (downloadedTexture) => {

						if (downloadedTexture == null)
						{
							Debug.LogError("Null reference exception found unable download users profile in Player.Init");
							return;
						}
						playerData.profileTexture = downloadedTexture;
						uiParent.transform.Find("Profile_Frame/Mask/Photo").GetComponent<RawImage>().texture = downloadedTexture;
					});
				}
			}
		}
        // Only other players' photos open the emoji screen, with this player recorded as the
        // receiver.
        if (GetPlayerData().userId != GlobalGameManager.USER_ID)
        {
			uiParent.transform.Find("Profile_Frame/Mask/Photo").GetComponent<Button>().onClick.AddListener(() => {
				 InGameManager.instance.emojiRecieverID = pData.userId;
				 InGameUiManager.instance.ToggleScreen(InGameScreens.Emoji,true);
				});
        }
	}

	public void InsertCard(Card card, int index)
	{
		availableCards.Insert(index, card);
	}

	public bool IsDealer()
	{
		return isDealer;
	}

	public bool IsFirstDrop()
	{
		return isFirstDrop;
	}

	public bool IsMiddleDrop()
	{
		return isMiddleDrop;
	}

	public bool IsUserAlive()
	{
		return isAlive;
	}

	public bool IsUserBlock()
	{
		return isUserBlockedInOffline;
	}

	public bool IsWrongShow()
	{
		return isWrongShow;
	}

	/// <summary>
	/// Puts cards with the same cardIcon into one group, numbering new icons from 0 in order of
	/// first appearance. For icons A,B,A,C, the ids are 0,1,0,2, and the counter runs -1 to 2. The
	/// final +2 makes totalCardGroups 4, one above the highest id, leaving one spare id.
	/// </summary>
	public void MakeDefaultGroup()
	{
		totalCardGroups = -1;
		for (int i = 0; i < availableCards.Count; i++)
		{
			int previousIconIndex = GetGroupIdByIcon(availableCards[i].GetCardData().cardIcon, i);
			if (previousIconIndex < 0)
			{
				totalCardGroups += 1;
				availableCards[i].SetGroupId(totalCardGroups);
			}
			else
			{
				availableCards[i].SetGroupId(previousIconIndex);
			}
		}
		totalCardGroups += 2;
	}

	/// <summary>
	/// Moves the selected cards into a new group 0 at the front of the hand. Every unselected
	/// card's id rises by 1, and the selected cards are sorted by CardsManager.SortCard before
	/// insertion, so their order follows that sort.
	/// </summary>
	public void MakeGroupOfSelectedCard()
	{
		if (CanMakeGroupOfSelectedCard())
		{
			bool selectedCardCheckedOnce = false;
			List<Card> cardsToInsert = new List<Card>();
			for (int i = 0; i < availableCards.Count; i++)
			{
				if (!availableCards[i].IsSelected())
				{
					availableCards[i].SetGroupId(availableCards[i].GetGroupId() + 1);
				}
				else
				{
					availableCards[i].UnSelectCard();
					selectedCardCheckedOnce = true;
					availableCards[i].SetGroupId(0);
					cardsToInsert.Add(availableCards[i]);
					// RemoveAt shifts later cards down, and the i-- revisits the same index so no
					// card is skipped.
					availableCards.RemoveAt(i);

					i--;
				}
			}

			if (selectedCardCheckedOnce)
			{
				totalCardGroups += 1;
				cardsToInsert = new List<Card>(CardsManager.SortCard(cardsToInsert));
				// Inserting from the end at index 0 keeps the sorted order of cardsToInsert at the
				// front.
				for (int i = cardsToInsert.Count - 1; i >= 0; i--)
				{
					availableCards.Insert(0, cardsToInsert[i]);
				}
			}

			SetCardGroupPos();
		}
		else
		{
			// The selection is one whole group here. prevGroupId takes the id of the last selected
			// card, and if that group is already 0, or nothing is selected, the group only gets
			// unselected and re-laid out.
			int prevGroupId = -1;
			for (int i = 0; i < availableCards.Count; i++)
			{
				if (availableCards[i].IsSelected())
				{
					prevGroupId = availableCards[i].GetGroupId();
				}
			}
			if (prevGroupId <= 0)
			{
				for (int i = 0; i < availableCards.Count; i++)
				{
					if (availableCards[i].IsSelected())
					{
						availableCards[i].UnSelectCard();
					}
				}
				SetCardGroupPos();
				Debug.Log("avoiding card group moving to left because its already to left side");
				return;
			}

			// An existing group moves to the front the same way; its old id is left empty, which
			// GetAllCardsGroup skips.
			bool selectedCardCheckedOnce = false;
			List<Card> cardsToInsert = new List<Card>();
			for (int i = 0; i < availableCards.Count; i++)
			{
				if (!availableCards[i].IsSelected())
				{
					availableCards[i].SetGroupId(availableCards[i].GetGroupId() + 1);
				}
				else
				{
					availableCards[i].UnSelectCard();
					selectedCardCheckedOnce = true;
					availableCards[i].SetGroupId(0);
					cardsToInsert.Add(availableCards[i]);
					availableCards.RemoveAt(i);

					i--;
				}
			}

			if (selectedCardCheckedOnce)
			{
				totalCardGroups += 1;
				cardsToInsert = new List<Card>(CardsManager.SortCard(cardsToInsert));
				for (int i = cardsToInsert.Count - 1; i >= 0; i--)
				{
					availableCards.Insert(0, cardsToInsert[i]);
				}
			}

			SetCardGroupPos();
		}
	}

	/// <summary>
	/// Frees the profile texture stored on playerData, which was downloaded rather than loaded as
	/// an asset.
	/// </summary>
	private void OnDestroy()
	{
		if(playerData!=null && playerData.profileTexture != null)
		{
			Debug.Log("player sprite is not null destroying texture");
			DestroyImmediate(playerData.profileTexture);
		}
	}

	/// <summary>
	/// For the real player this closes the discard popup. In offline mode an unfinished turn with
	/// more than 13 cards means a card was taken but none was put back, so the taken card is
	/// returned. Offline turns then pass on through SwitchTurn unless the game has ended.
	/// </summary>
	public void OnTurnCompleted(bool isTurnCompleted,bool isGameFinished = false)
	{
		if (playerRole == PlayerRole.RealPlayer)
		{
			InGameUiManager.instance.DestroyOldScreen(InGameScreens.DiscardPopUp);

			//check for incompleteted turn
			if ((GlobalGameManager.instance.GetGameMode() == GameMode.OFFLINE) && !isTurnCompleted)
			{
				if (availableCards.Count > 13)
				{
					PutBackLastCard();
				}
			}
		}
		ResetTurn();
		DragHandller.instance.SetPlayerAction(PlayerAction.NULL);
		currentPlayerAction = PlayerAction.NULL;

		if (GlobalGameManager.instance.GetGameMode() == GameMode.OFFLINE && !isGameFinished)
		{
			InGameManager.instance.SwitchTurn(GetPlayerData().userId);
		}

	}

	/// <summary>
	/// Advances the shared and personal turn counters, shows the timer, and sets the action to
	/// TakeCard. Only the real player gets drag input, card glow and vibration. An offline bot
	/// starts its automated turn only while the round is in RoundStarted.
	/// </summary>
	public void OnTurnStarted()
	{
		totalTurnCount += 1;
		myTurnCount += 1;
		ToggleTimer(true);
		timerBar.fillAmount = 1;
		currentPlayerAction = PlayerAction.TakeCard;
		if (playerRole == PlayerRole.Bot)
		{
			InGameManager.instance.ToggleCardGlowEffect(false);
			DragHandller.instance.SetPlayerAction(PlayerAction.NULL);

		}
		else
		{
			DragHandller.instance.SetPlayerAction(PlayerAction.TakeCard);
			InGameManager.instance.ToggleCardGlowEffect(true);
			
			SoundManager.instance.Vibrate();
			
		}

		if (GlobalGameManager.instance.GetGameMode() == GameMode.OFFLINE)
		{
			if (playerRole == PlayerRole.Bot)
			{

				if (InGameManager.instance.GetCurrentInGameState() == InGameState.RoundStarted)
				{

					StartCoroutine(WaitAndPerformBotAction());
				}
			}
		}
	}
	/// <summary>
	/// Gathers the ids of groups that AIBrainScript judges a pure sequence, an impure sequence or a
	/// set. It then returns the group id of the first card with the given icon outside those
	/// groups. Without such a card it falls back to the same count logic as GetTotalGroupNumbers,
	/// so the result is either a group id or a group count.
	/// </summary>
	public int GetTotalGroupNumbers_for_pick(CardIcon cardtype, bool isPickCard = false)
	{
		List<int> submittedGids = new List<int>();
		foreach (List<Card> cardsGroup in GetAllCardsGroup())
		{
			if (AIBrainScript.IsPureSequence(cardsGroup))
			{
				if(cardsGroup.Count > 0)
				submittedGids.Add(cardsGroup[0].GetGroupId());
			}
			else if (AIBrainScript.IsImPureSequence(cardsGroup))
			{
				if (cardsGroup.Count > 0)
					submittedGids.Add(cardsGroup[0].GetGroupId());
			}
			else if (AIBrainScript.IsSet(cardsGroup))
			{
				if (cardsGroup.Count > 0)
					submittedGids.Add(cardsGroup[0].GetGroupId());
			}
		}

		List<int> cardsGroupIds = new List<int>();
		Dictionary<int, List<Card>> groupIdsWithCards = new Dictionary<int, List<Card>>();


		for (int i = 0; i < availableCards.Count; i++)
		{
			if (availableCards[i].GetCardData().cardIcon == cardtype && !submittedGids.Contains(availableCards[i].GetGroupId()))
			{
				return availableCards[i].GetGroupId();
			}

			if (!cardsGroupIds.Contains(availableCards[i].GetGroupId()))
			{
				cardsGroupIds.Add(availableCards[i].GetGroupId());
			}

			if (groupIdsWithCards.ContainsKey(availableCards[i].GetGroupId()))
			{
				groupIdsWithCards[availableCards[i].GetGroupId()].Add(availableCards[i]);
			}
			else
			{
				groupIdsWithCards.Add(availableCards[i].GetGroupId(), new List<Card>());
				groupIdsWithCards[availableCards[i].GetGroupId()].Add(availableCards[i]);
			}
		}

		if (isPickCard)
		{
			return cardsGroupIds.Count;
		}
		else
		{
			int groupsSubmited = 0;
			for (int i = 0; i < cardsGroupIds.Count; i++)
			{
				int groupId = cardsGroupIds[i];
				int cardSelectedCount = 0;
				for (int j = 0; j < groupIdsWithCards[groupId].Count; j++)
				{
					if (groupIdsWithCards[groupId][j].IsSelected())
					{
						cardSelectedCount++;
					}
				}
				if (cardSelectedCount == groupIdsWithCards[groupId].Count)
				{
					groupsSubmited++;
				}
			}

			return cardsGroupIds.Count - groupsSubmited;
		}
	}

	/// <summary>
	/// ResetGroupIds runs first so ids are consecutive from 0 and a count equals the next free id.
	/// With groups 0-3 and no matching icon, the lookup returns 4 and the card starts group 4. With
	/// an unfinished matching group 2, the card joins group 2. With six groups and no match, 6
	/// becomes 5, so the card joins the last group.
	/// </summary>
	public void PickCard(Card card, CardType cardPickedFrom)
	{
		currentPlayerAction = PlayerAction.PutCard;
		ResetGroupIds();
		int groupNumber = GetTotalGroupNumbers_for_pick(card.GetCardData().cardIcon, true);
		Debug.Log("mGroups = " + groupNumber);
		if (groupNumber < 6)
		{
			card.SetGroupId(groupNumber);
			totalCardGroups += 1;
		}
		else
		{
			card.SetGroupId(groupNumber - 1);
		}

		// The card is remembered so PutBackLastCard can return it if the turn ends without a
		// discard.
		lastTakenCard = card;
		availableCards.Add(card);
	}

	public void PutBackLastCard()
	{
		if (lastTakenCard != null)
		{
			StartCoroutine(ShowCardReturnAnimation());
		}
	}

	public void PutCard(Card card)
	{
		bool isSuccess = RemoveCard(card);
		if (!isSuccess)
		{
			Debug.LogError("Unable to remove card");
		}
	}

	/// <summary>
	/// Returns false when the card is not in the hand; PutCard only logs that case.
	/// </summary>
	public bool RemoveCard(Card card)
	{
		return availableCards.Remove(card);
	}

	/// <summary>
	/// Layers run from 1 upward in list order, which is why GetNextCardLayer returns Count + 1.
	/// </summary>
	public void ResetCardLayer()
	{
		for (int i = 0; i < availableCards.Count; i++)
		{
			availableCards[i].SetLayer(i + 1);
		}
	}

	/// <summary>
	/// Renumbers group ids to 0,1,2,... in the dictionary's key enumeration order; for example, ids
	/// 0,2,5 become 0,1,2. totalCardGroups is left as it is.
	/// </summary>
	private void ResetGroupIds()
	{
		List<int> cardsGroupIds = new List<int>();
		Dictionary<int, List<Card>> groupIdsWithCards = new Dictionary<int, List<Card>>();


		for (int i = 0; i < availableCards.Count; i++)
		{
			if (!cardsGroupIds.Contains(availableCards[i].GetGroupId()))
			{
				cardsGroupIds.Add(availableCards[i].GetGroupId());
			}

			if (groupIdsWithCards.ContainsKey(availableCards[i].GetGroupId()))
			{
				groupIdsWithCards[availableCards[i].GetGroupId()].Add(availableCards[i]);
			}
			else
			{
				groupIdsWithCards.Add(availableCards[i].GetGroupId(), new List<Card>());
				groupIdsWithCards[availableCards[i].GetGroupId()].Add(availableCards[i]);
			}
		}

		int count = 0;
		foreach (int groupId in groupIdsWithCards.Keys)
		{
			foreach (Card card in groupIdsWithCards[groupId])
			{
				card.SetGroupId(count);
			}
			count++;
		}
	}

	/// <summary>
	/// Passes false, false to UnSelectCard, unlike the plain UnSelectCard calls used elsewhere.
	/// </summary>
	public void ResetSelectedCards()
	{
		for (int i = 0; i < availableCards.Count; i++)
		{
			availableCards[i].UnSelectCard(false, false);
		}
	}

	public void ResetTurn()
	{
		ToggleTimer(false);
	}
	public void SetCardGroupPos(bool isAnimate = true)
	{
		CardsManager.SetCardGroupPos(GetAllCardsGroup(), GetCardPos(), availableCards.Count, isAnimate);
	}

	/// <summary>
	/// Stores a copy of the list. For an offline bot with no stored result, it starts one AI
	/// calculation; the callback keeps its result only if the field is still null, so an earlier
	/// result is never overwritten.
	/// </summary>
	public void SetCards(List<Card> cardsList)
	{
		availableCards = new List<Card>(cardsList);
		if (GlobalGameManager.instance.GetGameMode() == GameMode.OFFLINE)
		{
			if (playerRole == PlayerRole.Bot)
			{
				if (bestCardSequence == null)
				{
					AIBrainScript.instance.FindBestCardSequence(GetAllCards(), (calulatedCardGroup, calculatedPoint, bestCardToRemove) => {
						if (bestCardSequence == null)
						{
							bestCardSequence = calulatedCardGroup;
							bestCardCalculatedPoint = calculatedPoint;
						}
					},false);
				}
			}
		}
	}

	public void SetChairObject(GameObject chair)
	{
		chairObject = chair;
	}

	public void SetEmoji(Sprite sprite)
	{
		if (emoji != null)
		{
			emoji.sprite = sprite;
		}
	}

	public void ShowAllCardsSprite()
	{
	}

	/// <summary>
	/// Returns lastTakenCard to the discard pile. If no discard pile object is found, it logs and
	/// exits without touching the hand. Otherwise the card leaves the hand first, tweens onto the
	/// pile for 0.3 s, becomes the discarded card and is destroyed. Only the real player's hand is
	/// re-laid out.
	/// </summary>
	IEnumerator ShowCardReturnAnimation()
	{
		GameObject dummyCard = InGameManager.instance.GetTableCards(CardType.DiscardedCard);

		if(dummyCard == null)
		{
			Debug.LogError("Null Reference Exception dummyCard is null ");

			yield return new WaitForSeconds(0.1f);
			yield break;
		}
		currentPlayerAction = PlayerAction.NULL;
		DragHandller.instance.SetPlayerAction(PlayerAction.NULL);
		PutCard(lastTakenCard);

		lastTakenCard.gameObject.transform.DOMove(dummyCard.transform.position, 0.3f).SetEase(Ease.OutCirc);
		lastTakenCard.gameObject.transform.DOScale(dummyCard.transform.localScale, 0.3f);
		yield return new WaitForSeconds(0.3f);

		CardsManager.SetDiscardedCard(lastTakenCard.GetCardData(), true);
		Destroy(lastTakenCard.gameObject);

		if (playerRole == PlayerRole.RealPlayer)
		{
			SetCardGroupPos();
		}

		yield return new WaitForSeconds(0.1f);
	}

	public void ShowInititalCardTurnAnimation(bool isShowAnimation)
	{
		StartCoroutine(WaitAndShowCardTurnAnimation(isShowAnimation));
	}

	public void ToggleChairObject(bool isShow)
	{
		chairObject.SetActive(isShow);
	}

	public void ToggleDealerMark(bool isThisDealer)
	{
		isDealer = isThisDealer;
		uiParentTransform.Find("Dealer").gameObject.SetActive(isDealer);
	}

	/// <summary>
	/// Only one label is shown; when both flags are set, First-Drop wins.
	/// </summary>
	public void ToggleDrop(bool isFirstDrop1, bool isMiddleDrop1)
	{
		isFirstDrop = isFirstDrop1;
		isMiddleDrop = isMiddleDrop1;

		if (!isFirstDrop && !isMiddleDrop)
		{
			dropIcon.sprite = InGameUiManager.instance.GetPlayerDropIcon(false);
			dropText.gameObject.SetActive(false);
		}
		else
		{
			dropIcon.sprite = InGameUiManager.instance.GetPlayerDropIcon(true);
			dropText.gameObject.SetActive(true);
			if (isFirstDrop)
			{
				dropText.text = "First-Drop";
			}
			else
			{
				dropText.text = "Middle-Drop";
			}
		}
	}

	/// <summary>
	/// Calls made while the fold animation is running are ignored, so rapid taps cannot flip
	/// isFoldCard twice mid-animation.
	/// </summary>
	public void ToggleFoldCard(bool isForceFullyFold = false)
	{
		if (!isShowingFoldAnimation)
		{
			if (!isForceFullyFold)
				isFoldCard = !isFoldCard;
			else
				isFoldCard = true;

			StartCoroutine(WaitAndShowCardFoldAnimation());
		}
	}

	public void TogglePlayerLeft(bool isShow)
	{
		ToggleUserProfile(!isShow);
	}

	/// <summary>
	/// Like TogglePlayerLeft, true hides the seat's UI and chair, and false shows them.
	/// </summary>
	public void TogglePlayerOut(bool isShow)
	{
		ToggleUserProfile(!isShow);
	}

	private void ToggleTimer(bool isShow)
	{
		turnObject.SetActive(isShow);
		timerObject.SetActive(isShow);
		timerText.gameObject.SetActive(isShow);
	}

	/// <summary>
	/// false marks the player as not alive and, except in PickPoker rooms, shows the lost points;
	/// true only sets isAlive and leaves the message text as it is.
	/// </summary>
	public void ToggleUI(bool isShow, int points = 0)
	{

		isAlive = isShow;
		if (!isShow)
		{
			if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.PickPoker)
			{
				messageText.text = "";
			}
			else
			{
				messageText.text = "LOST Point : " + points;
			}
		}
	}

	private void ToggleUserProfile(bool isShow)
	{
		uiParentTransform.gameObject.SetActive(isShow);
		if (chairObject != null)
		{
			chairObject.SetActive(isShow);
		}
	}

	public void ToggleWrongShow(bool isShow)
	{
		isWrongShow = isShow;
	}

	public void UnlockJokerCards()
	{
		if (availableCards != null)
		{
			for (int i = 0; i < availableCards.Count; i++)
			{
				if (availableCards[i] != null)
				{
					availableCards[i].UnlockJokerCards();
				}
			}
		}
	}

	public void ValidateCards()
	{
		if (availableCards.Count > 13)
		{
			PutBackLastCard();
		}
	}

	/// <summary>
	/// Offline bot turn: wait, pick a card, wait, ask the AI for a discard, discard, and pass the
	/// turn. The round state is checked again after the waits so a bot does not act once the round
	/// has ended.
	/// </summary>
	IEnumerator WaitAndPerformBotAction()
	{
		yield return new WaitForEndOfFrame();

		if (totalTurnCount <= 1)
		{
			//wait for opening card animation to completed
			yield return new WaitForSeconds(5);
		}
		// The int overload excludes the max, so this waits 1 to 4 whole seconds.
		yield return new WaitForSeconds(Random.Range(1, 5));

		if (InGameManager.instance.GetCurrentInGameState() != InGameState.RoundStarted)
			yield break;

		// randomPick is 0 to 3; 1 to 3 map to CardType value 0 and 0 maps to value 1, so three
		// picks in four use value 0. A joker on the discard pile forces Stack regardless.
		int randomPick = Random.Range(0, 4);
		if (CardsManager.IsJokerOnDiscardedCard())
		{
			randomPick = (GetTotalTurnsCount() > 1) ? 1 : 0;
		}

		CardType cardType = (CardType)(randomPick != 0 ? 0 : 1);
		if (CardsManager.IsJokerOnDiscardedCard())
		{
			cardType = CardType.Stack;
		}

		CardData cardData = CardsManager.GetCardFrom(cardType);
		Card pickedCard = CardsManager.SpawnCard(InGameManager.instance.cardsPrefab, cardAnimationTarget.gameObject.transform, cardData, InGameManager.instance.allCardsParent, 0, false);
		// The spawned card starts at zero scale and far off-screen, so only
		// ShowOpponentCardAnimation shows the pick.
		pickedCard.transform.gameObject.transform.localScale = Vector3.zero;
		pickedCard.transform.gameObject.transform.position = Vector3.one * 1000;
		PickCard(pickedCard, cardType);
		Debug.Log("Picking card from " + cardType);
		InGameManager.instance.ShowOpponentCardAnimation(GetPlayerData().userId, cardType, cardData, cardData, true);

		//wait time of animation
		yield return new WaitForSeconds(Random.Range(2, 7));

		Card bestCardToRemove = null;

		bool isCalculationInProgress = true;

		AIBrainScript.instance.FindBestCardSequence(GetAllCards(), (calulatedCardGroup, calculatedPoint, cardToRemove) =>
		{
			bestCardToRemove = cardToRemove;
			bestCardSequence = calulatedCardGroup;
			bestCardCalculatedPoint = calculatedPoint;
			isCalculationInProgress = false;
			Debug.Log("Enter in method ");
		},true);

		// The coroutine stays here until the AIBrainScript callback clears the flag.
		yield return new WaitUntil(() => (!isCalculationInProgress));
		yield return new WaitForEndOfFrame();

		if (bestCardToRemove == null)
		{
			Debug.LogError("Null reference exception found card to remove not found while searching for best card sequence.");
			bestCardToRemove = availableCards[Random.Range(0, availableCards.Count)];
		}

		// The loop has no break, so the last non-joker card in the hand replaces a joker.
		if (CardsManager.IsJokerCard(bestCardToRemove.GetCardData()))
		{
			Debug.LogError("Unexpected calculation found best card sequence method saying to discard joker card.");
			for (int i = 0; i < availableCards.Count; i++)
			{
				if (!CardsManager.IsJokerCard(availableCards[i].GetCardData()))
				{
					bestCardToRemove = availableCards[i];
				}
			}
		}

		PutCard(bestCardToRemove);
		InGameManager.instance.ShowOpponentCardAnimation(GetPlayerData().userId, CardType.DiscardedCard, bestCardToRemove.GetCardData(), bestCardToRemove.GetCardData(), false, bestCardToRemove.GetCardData());

		InGameManager.instance.SwitchTurn(GetPlayerData().userId);
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Folded cards stack 0.1 units apart, centred on the spawn point. For 13 cards the offset is
	/// 1.3 / 2 = 0.65, so they run from x - 0.65 to x + 0.55. Unfolding shows the faces again and
	/// restores the group layout. The flag blocks new toggles for 0.4 s.
	/// </summary>
	IEnumerator WaitAndShowCardFoldAnimation()
	{
		isShowingFoldAnimation = true;
		Vector3 pos = GetCardSpawnTransform().position;
		float space = 0.1f;
		float val = space * availableCards.Count;
		val = val / 2;
		pos.x += -val;
		if (!isFoldCard)
		{

			for (int i = 0; i < availableCards.Count; i++)
			{
				availableCards[i].ShowCardPicture(false);
			}
			SetCardGroupPos();
		}
		else
		{
			CardsManager.DestroyAllCardStrip();
			for (int i = 0; i < availableCards.Count; i++)
			{
				availableCards[i].HideCardPicture();
				availableCards[i].Move(pos, 0.3f);
				pos.x += space;
			}
		}

		yield return new WaitForSeconds(0.4f);
		isShowingFoldAnimation = false;
	}

	/// <summary>
	/// Expects at least one card, since index 0 is read. Bot cards are moved off-screen. The real
	/// player's cards either flip one by one 0.1 s apart or just get their jokers unlocked. After
	/// that come layer reset, default grouping, alignment and layout; MakeDefaultGroup must set ids
	/// before AlignCards reads the groups.
	/// </summary>
	IEnumerator WaitAndShowCardTurnAnimation(bool isShowAnimation)
	{
		if (availableCards != null && availableCards[0] != null)
		{
			if (playerRole == PlayerRole.Bot)
			{
				for (int i = 0; i < availableCards.Count; i++)
				{
					if (availableCards[i] != null)
					{
						availableCards[i].gameObject.transform.position = Vector3.one * 1000;
					}
				}
			}
			else
			{
				for (int i = 0; i < availableCards.Count; i++)
				{
					if (!isShowAnimation)
					{
						availableCards[i].UnlockJokerCards();
					}
					else
					{
						availableCards[i].ShowInititalCardTurnAnimation(Vector3.up * 180, 0.5f);
						yield return new WaitForSeconds(0.1f);
					}
				}

				ResetCardLayer();

				MakeDefaultGroup();

				AlignCards();

				SetCardGroupPos();

			}
		}
		yield return new WaitForEndOfFrame();
	}
}
