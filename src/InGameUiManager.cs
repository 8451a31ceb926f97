/*
 * Runs the in-game HUD and pop-up screens of a card table: fits the backdrop and canvas to the
 * main camera, fills the table labels, and turns button presses into player actions or screens.
 * Screens are prefab instances parented under screenLayers; GetScreenLayer picks each type's
 * layer, and ToggleScreen closes the rest of that layer before spawning, retrying through
 * WaitForAnimationToEnd while an older screen closes. Each spawn or close ends in CheckCardsOnUI,
 * which at the end of the frame turns card dragging off while a covering screen is open. A
 * self-expiring button lock blocks the leave, discard, finish and group taps while screens change.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InGameUiManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the last manager to wake is the one other classes
    /// reach.
    /// </summary>
    public static InGameUiManager instance;
    public Canvas canvas;
    public Text calculatedtPointsText;
    public Text tableMessage;
    public Text tableId, tableEntryAmountText, winAmountText;
    public Text availableCoinsText;
    public SpriteRenderer background;

    // ScreenLayers
    // Layer1 = Reserved
    // Layer2 = SendCard, ResultScreen, Settings or Emoji
    // Layer3 = PopUp Screen like GroupPopUp, DiscardPopUp or MeldCard
    // Layer4 = SocketMessage, OpenCardHistory, Chat, PlayWithFriends or Scoreboard
    // Layer5 = reserved
    // Layer6 = Loader, MessagePopUp or LeavePopUp
    public Transform[] screenLayers;
    /// <summary>
    /// Prefabs indexed by the int value of InGameScreens, so slot order must follow the enum; a
    /// slot past the end or a null slot makes ToggleScreen log instead of spawning. screenLayers is
    /// likewise indexed by UIScreenLayers, and every child under a layer needs a ScreenScript,
    /// since the lookups call GetComponent&lt;ScreenScript&gt;() on each child without a null
    /// check.
    /// </summary>
    public GameObject[] screens;

    public GameObject dropButton, sortButton;

    public GameObject entryCoinIconImage;
    public GameObject messageNotification;
    public GameObject winCupImage;

    public GameObject tableNotificationPopUp;
    public Sprite[] tableSprites;
    public Sprite[] ambienceSprites;
    public Sprite playerCardDropIcon;
    public Sprite playerNormalCardIcon;

    public SpriteRenderer tableImage;
    public SpriteRenderer secondTableImage;

    public GameObject Leave_Room;
    public GameObject messageButton;
    public GameObject entryAmount;
    public GameObject cupAmount;

    /// <summary>
    /// Text of the live socket message screen, found by SpawnScreen; once that screen is destroyed,
    /// Unity's overloaded null check treats this as null, so ShowSocketMessage opens a new screen.
    /// </summary>
    private Text socketMessageText;

    /// <summary>
    /// isButtonLock is set by ToggleButtonLock and cleared half a second later by
    /// UnlockButtonEvents; isMessageNotificationisRunning keeps the notification punch from
    /// restarting while it plays.
    /// </summary>
    private bool isButtonLock, isMessageNotificationisRunning, isNotificationCoroutineRunning;


    /// <summary>
    /// Scales the ambience sprite so its bounds fill the camera view exactly, stretching when
    /// aspect ratios differ. Example: orthographic size 5.3 gives a view 10.6 units high; on a
    /// 1920x1080 screen that is 10.6 / 1080 * 1920 ≈ 18.84 units wide, so a 19.2 x 10.8 unit sprite
    /// gets scale ≈ (0.981, 0.981).
    /// </summary>
    private void AdjustBackground(SpriteRenderer background)
    {
        // The saved index picks the sprite and must be a valid index into ambienceSprites.
        background.sprite = ambienceSprites[PlayerPrefsData.GetInt(PrefsKey.SelectedAmbienceIndex, 0)];
        float spriteWidth = background.sprite.bounds.size.x;
        float spriteHeight = background.sprite.bounds.size.y;

        // An orthographic camera shows twice its size vertically in world units; the width follows
        // from the screen's pixel aspect.
        double worldScreenHeight = Camera.main.orthographicSize * 2.0;
        float worldScreenWidth = (float)(worldScreenHeight / Screen.height * Screen.width);

        float newWidth = (float)(worldScreenWidth / spriteWidth);
        float newHeight = (float)(worldScreenHeight / spriteHeight);

        background.transform.localScale = new Vector3(newWidth, newHeight, 1);
    }

    /// <summary>
    /// Shifts the table sprite along its own y axis by 0.16969 units per unit the camera size sits
    /// below INITITAL_CAM_SIZE, the other way when it is larger; a gap of 0.5 moves it about
    /// 0.0848. Each call moves it again from where it is, so two calls double the shift.
    /// </summary>
    private void AdjustTablePos()
    {
        float sizeDiff = GlobalGameManager.INITITAL_CAM_SIZE - Camera.main.orthographicSize;
        float offSetSize = sizeDiff * 0.16969f;

        tableImage.transform.Translate(0, offSetSize, 0);
    }

    private void Awake()
    {
        instance = this;

        // Raises the camera size to at least 5.3 before the background is sized, so
        // AdjustBackground sees the final view; larger sizes are kept.
        Camera.main.orthographicSize = Camera.main.orthographicSize < 5.3f ? 5.3f : Camera.main.orthographicSize;

        AdjustBackground(background);
        // Without a canvas the method stops after the background, and the canvas keeps its
        // existing camera and render mode.
        if (canvas == null)
        {
            Debug.LogError("Null Reference Exception found canvas is null in InGameUiMAnager.Awake");
            return;
        }

        // ScreenSpaceCamera ties the canvas to the main camera, so the UI renders through the same
        // camera as the table sprites.
        canvas.worldCamera = Camera.main;
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
    }

    // Quick launch here means screen can be opened without waiting for its closing animation
    public bool CanQuickLauch(InGameScreens screenName)
    {
        // Only SocketMessage, DiscardPopUp and GroupPopUp qualify; WaitForAnimationToEnd waits
        // 0.02 seconds for them instead of 0.2 before retrying ToggleScreen.
        if (screenName == InGameScreens.SocketMessage || screenName == InGameScreens.DiscardPopUp || screenName == InGameScreens.GroupPopUp)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Defers the drag check to the end of the frame through WaitAndCheckScreensOnCard, so screens
    /// spawned or destroyed this frame are counted as they will stand.
    /// </summary>
    public void CheckCardsOnUI()
    {
        StartCoroutine(WaitAndCheckScreensOnCard());
    }

    /// <summary>
    /// Hides every screen of that type in its layer, leaving other types open, then sets the button
    /// lock to isLockButton and rechecks dragging. HandleUiEvents passes true so the 0.5-second
    /// lock covers the discard or group action that follows.
    /// </summary>
    public void DestroyOldScreen(InGameScreens screenName, bool isLockButton = false)
    {
        UIScreenLayers screenLayer = GetScreenLayer(screenName);

        for (int i = 0; i < screenLayers[(int)screenLayer].childCount; i++)
        {
            ScreenScript screenScript = screenLayers[(int)screenLayer].GetChild(i).gameObject.GetComponent<ScreenScript>();
            if ((InGameScreens)screenScript.GetScreenType() == screenName)
            {
                screenScript.ToggleScreen(false);
            }
        }

        ToggleButtonLock(isLockButton);
        CheckCardsOnUI();
    }
    /// <summary>
    /// Hides every screen in the layer whatever its type; Sort uses it on LAYER_3 to close the
    /// discard, group and meld pop-ups together.
    /// </summary>
    public void DestroyOldScreen(UIScreenLayers uiLayer, bool isLockButton = false)
    {
        for (int i = 0; i < screenLayers[(int)uiLayer].childCount; i++)
        {
            screenLayers[(int)uiLayer].GetChild(i).gameObject.GetComponent<ScreenScript>().ToggleScreen(false);
        }

        ToggleButtonLock(isLockButton);
        CheckCardsOnUI();
    }
    /// <summary>
    /// Clears the layer for screenName and tells ToggleScreen what to do next: 0 when nothing more
    /// is needed (the target is open and stays, or was just hidden), 1 when other screens were
    /// closed and the target is absent, so the caller retries after their closing animation, and 2
    /// when the layer held no other live screen and no target, so the target can spawn now.
    /// Example: opening Chat over an open Scoreboard, both in LAYER_4, closes Scoreboard and
    /// returns 1.
    /// </summary>
    public int DestroyOldScreen(UIScreenLayers uiLayer, InGameScreens screenName, bool isShow)
    {
        bool isSomeOtherScreenIsActive = false;
        ScreenScript targetScreenScript = null;
        // Once the screens closed here have gone, the cards may be touched again if nothing covers them.
        CheckCardsOnUI();

        for (int i = 0; i < screenLayers[(int)uiLayer].childCount; i++)
        {
            ScreenScript screenScript = screenLayers[(int)uiLayer].GetChild(i).gameObject.GetComponent<ScreenScript>();
            // A screen already closing (it goes at the end of the frame) is passed over, so a new one
            // may open in its place, such as a result message right after a confirm pop-up.
            if (screenScript.IsHiding())
            {
                continue;
            }
            if ((InGameScreens)screenScript.GetScreenType() == screenName)
            {
                targetScreenScript = screenScript;
            }
            else
            {
                isSomeOtherScreenIsActive = true;
                screenLayers[(int)uiLayer].GetChild(i).gameObject.GetComponent<ScreenScript>().ToggleScreen(false);
            }
        }

        if (!isShow && targetScreenScript != null)
        {
            targetScreenScript.ToggleScreen(false);
        }

        // Another live screen in the layer means a new target must wait for it to close, hence 1
        // when the target is absent.
        if (isSomeOtherScreenIsActive)
        {
            if (targetScreenScript == null)
            {
                return 1;
            }
            if (!isShow)
            {
                targetScreenScript.ToggleScreen(false);
                return 0;
            }
            return 0;
        }

        // No live screen and no target in the layer: 2 lets ToggleScreen spawn at once on a show
        // request and do nothing on a close request.
        if (targetScreenScript == null)
        {
            return 2;
        }

        if (!isShow)
        {
            targetScreenScript.ToggleScreen(false);
        }

        return 0;
    }

    /// <summary>
    /// Reports the type of the first child of the first non-empty layer, checked in the order
    /// LAYER_6, LAYER_4, LAYER_2, LAYER_3, or NULL when all four are empty. LAYER_2 comes before
    /// LAYER_3, so an open Settings screen is reported ahead of a discard pop-up, and screens still
    /// closing count because only child counts are checked.
    /// </summary>
    public InGameScreens GetDestroyableActiveScreen()
    {
        if (0 < screenLayers[(int)UIScreenLayers.LAYER_6].childCount)
        {
            return (InGameScreens)screenLayers[(int)UIScreenLayers.LAYER_6].GetChild(0).gameObject.GetComponent<ScreenScript>().GetScreenType();
        }
        else if (0 < screenLayers[(int)UIScreenLayers.LAYER_4].childCount)
        {
            return (InGameScreens)screenLayers[(int)UIScreenLayers.LAYER_4].GetChild(0).gameObject.GetComponent<ScreenScript>().GetScreenType();
        }
        else if (0 < screenLayers[(int)UIScreenLayers.LAYER_2].childCount)
        {
            return (InGameScreens)screenLayers[(int)UIScreenLayers.LAYER_2].GetChild(0).gameObject.GetComponent<ScreenScript>().GetScreenType();
        }
        else if (0 < screenLayers[(int)UIScreenLayers.LAYER_3].childCount)
        {
            return (InGameScreens)screenLayers[(int)UIScreenLayers.LAYER_3].GetChild(0).gameObject.GetComponent<ScreenScript>().GetScreenType();
        }

        return InGameScreens.NULL;
    }

    /// <summary>
    /// Only sends the request to the socket layer; nothing here waits for or displays the reply.
    /// </summary>
    public void GetLastResult()
    {
        SocketController.instance.RequestForLastRoundResult();
    }

    public Sprite GetPlayerDropIcon(bool isDrop)
    {
        if (isDrop)
            return playerCardDropIcon;
        else
            return playerNormalCardIcon;
    }


    /// <summary>
    /// Returns the first instance of screenName in its layer, including one still closing, or null
    /// when none is there.
    /// </summary>
    public GameObject GetScreen(InGameScreens screenName)
    {
        UIScreenLayers screenLayer = GetScreenLayer(screenName);
        int childCount = screenLayers[(int)screenLayer].childCount;

        for (int i = 0; i < childCount; i++)
        {
            ScreenScript screenScript = screenLayers[(int)screenLayer].GetChild(i).gameObject.GetComponent<ScreenScript>();
            if ((InGameScreens)screenScript.GetScreenType() == screenName)
            {
                return screenScript.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Maps each screen type to the layer it spawns into and is cleared from; a type not listed
    /// also lands in LAYER_6. Moving a type changes which screens replace one another, since
    /// ToggleScreen closes the rest of the target's layer.
    /// </summary>
    public UIScreenLayers GetScreenLayer(InGameScreens screenName)
    {
        switch (screenName)
        {
            case InGameScreens.Loading:
            case InGameScreens.MessageScreen:
            case InGameScreens.LeavePopUp:
                return UIScreenLayers.LAYER_6;

            case InGameScreens.SocketMessage:
            case InGameScreens.OpenCardHistory:
            case InGameScreens.Chat:
            case InGameScreens.PLAY_WITH_FRIENDS:
            case InGameScreens.Scoreboard:
                return UIScreenLayers.LAYER_4;

            case InGameScreens.DiscardPopUp:
            case InGameScreens.GroupPopUp:
            case InGameScreens.MeldCard:
                return UIScreenLayers.LAYER_3;

            case InGameScreens.SendCard:
            case InGameScreens.ResultScreen:
            case InGameScreens.Settings:
            case InGameScreens.Emoji:
                return UIScreenLayers.LAYER_2;
        }

        return UIScreenLayers.LAYER_6;
    }

    /// <summary>
    /// The scene change runs over later frames in WaitAndLeaveTable; true also sends a leave-table
    /// request when the game is not offline.
    /// </summary>
    public void GoToMainMenu(bool isSendLeaveTableRequest)
    {
        StartCoroutine(WaitAndLeaveTable(isSendLeaveTableRequest));
    }

    /// <summary>
    /// Plays the click sound first for every event, even ones then refused by the lock or the
    /// rules. Leave_Room, Discard, Finish and Group are ignored while isButtonLock is set, and
    /// Discard and Group set that lock themselves for half a second.
    /// </summary>
    public void HandleUiEvents(InGameUiEvents eventType)
    {
        SoundManager.instance.PlayClickSound();

        switch (eventType)
        {
            case InGameUiEvents.Leave_Room:
                {
                    if (isButtonLock)
                    {
                        Debug.LogError("Button is lock");
                        return;
                    }

                    // Opens the leave pop-up when it is absent and closes it when present.
                    ToggleScreen(InGameScreens.LeavePopUp, !IsScreenActive(InGameScreens.LeavePopUp));

                    break;
                }
            case InGameUiEvents.Discard:
                {
                    if (isButtonLock)
                    {
                        Debug.LogError("Buton is lock");
                        return;
                    }

                    // Closes the discard pop-up and locks the buttons for 0.5 seconds, so a repeat
                    // tap within that time is ignored.
                    DestroyOldScreen(InGameScreens.DiscardPopUp, true);
                    Player myPlayerObject = InGameManager.instance.GetMyPlayerObject();
                    if (myPlayerObject == null)
                    {
                        Debug.LogError("Null Reference Exception Found myPlayerObject is null in InGameUiManager.HandleUiEvents event Type = " + InGameUiEvents.Discard);
                        return;
                    }

                    // With no selected card the event stops after logging; the pop-up stays closed
                    // and the lock still runs out on its own.
                    Card cardToLeave = myPlayerObject.GetSelectedCard();
                    if (cardToLeave == null)
                    {
                        Debug.LogError("Null Reference Exception Found card is null in InGameUiManager.HandleUiEvents event Type = " + InGameUiEvents.Discard + "  totalSelectedCard = " + InGameManager.instance.GetMyPlayerObject().GetSelectedCardCount());
                        return;
                    }

                    // The card is unselected first, and the discard reaches InGameManager only
                    // while the player's pending action is PutCard; otherwise the tap just
                    // unselects it.
                    cardToLeave.UnSelectCard(false);
                    if (myPlayerObject.GetPlayerAction() == PlayerAction.PutCard)
                        InGameManager.instance.OnPlayerActionCompleted(PlayerAction.PutCard, CardType.DiscardedCard, cardToLeave);

                    break;
                }
            case InGameUiEvents.Finish:
                {
                    if (isButtonLock)
                    {
                        Debug.LogError("Buton is lock");
                        return;
                    }

                    // Finish mirrors Discard but sends CardType.FinishCard, and neither closes a
                    // pop-up nor sets the lock.
                    Player myPlayerObject = InGameManager.instance.GetMyPlayerObject();
                    if (myPlayerObject == null)
                    {
                        Debug.LogError("Null Reference Exception Found myPlayerObject is null in InGameUiManager.HandleUiEvents event Type = " + InGameUiEvents.Discard);
                        return;
                    }

                    Card cardToFinish = myPlayerObject.GetSelectedCard();
                    if (cardToFinish == null)
                    {
                        Debug.LogError("Null Reference Exception Found card is null in InGameUiManager.HandleUiEvents event Type = " + InGameUiEvents.Discard);
                        return;
                    }
                    cardToFinish.UnSelectCard(false);
                    if (myPlayerObject.GetPlayerAction() == PlayerAction.PutCard)
                        InGameManager.instance.OnPlayerActionCompleted(PlayerAction.PutCard, CardType.FinishCard, cardToFinish);
                    break;
                }
            case InGameUiEvents.Group:
                {
                    if (isButtonLock)
                    {
                        Debug.LogError("Buton is lock");
                        return;
                    }

                    // Like Discard, closes its pop-up and locks the buttons before forming the
                    // group.
                    DestroyOldScreen(InGameScreens.GroupPopUp, true);

                    Player myPlayerObject = InGameManager.instance.GetMyPlayerObject();

                    if (myPlayerObject == null)
                    {
                        Debug.LogError("Null Reference Exception found myplayerobject is null in InGameUiManager.handleEvents event = " + InGameUiEvents.Group);
                        return;
                    }

                    // Groups are capped at six: with five or fewer a new group is made from the
                    // selected cards, at six or more a message is shown instead.
                    if (myPlayerObject.GetTotalGroupNumbers(false) < 6)
                    {
                        myPlayerObject.MakeGroupOfSelectedCard();
                    }
                    else
                    {
                        ShowMessage("You cannot make more than 6 groups.");
                    }
                    break;
                }
            case InGameUiEvents.Drop:
                {
                    // CanUseDropHere gates the drop before any confirmation appears.
                    if (!InGameManager.instance.CanUseDropHere())
                    {
                        return;
                    }

                    // The drop happens only on Yes; the No handler does nothing further.
                    ShowMessage("Are you sure you wanted to drop this round?", () =>
                    {
                        InGameManager.instance.OnDrop();
                    },
                    () =>
                    {
                    });

                    break;
                }
            case InGameUiEvents.Next:
                {
                    // Opens the open-card history, which closes anything else in LAYER_4.
                    ToggleScreen(InGameScreens.OpenCardHistory, true);
                    break;
                }
            case InGameUiEvents.Sort:
                {
                    // Realigns the hand, then closes every LAYER_3 pop-up; this overload also
                    // clears any button lock.
                    InGameManager.instance.GetMyPlayerObject().AlignCards();
                    DestroyOldScreen(UIScreenLayers.LAYER_3);
                    break;
                }
            case InGameUiEvents.GoToLobby:
                {
                    // Returns to the lobby without a leave request; QuitGame below sends one.
                    GoToMainMenu(false);
                    break;
                }
            case InGameUiEvents.QuitGame:
                {
                    // Yes leaves the table with a leave request; No closes the leave pop-up.
                    ShowMessage("Are you sure you wants to Quit this game?", () =>
                    {
                        GoToMainMenu(true);
                    },
                    () =>
                    {
                        ToggleScreen(InGameScreens.LeavePopUp, false);
                    });
                    break;
                }
            case InGameUiEvents.Settings:
                {
                    if (IsScreenActive(InGameScreens.Settings))
                    {
                        ToggleScreen(InGameScreens.Settings, false);
                    }
                    else
                    {
                        ToggleScreen(InGameScreens.Settings, true);
                    }
                    break;
                }
            case InGameUiEvents.Chat:
                {
                    // Chat and Scoreboard open only while the socket reports Game_Running; in any
                    // other state, or without a SocketController, the event only closes them.
                    if (SocketController.instance == null || SocketController.instance.GetSocketState() != SocketState.Game_Running)
                    {
                        ToggleScreen(InGameScreens.Chat, false);
                    }
                    else
                    {
                        ToggleScreen(InGameScreens.Chat, !IsScreenActive(InGameScreens.Chat));
                    }

                    break;
                }
            case InGameUiEvents.Scoreboard:
                {
                    if (SocketController.instance == null || SocketController.instance.GetSocketState() != SocketState.Game_Running)
                    {
                        ToggleScreen(InGameScreens.Scoreboard, false);
                    }
                    else
                    {
                        ToggleScreen(InGameScreens.Scoreboard, !IsScreenActive(InGameScreens.Scoreboard));
                    }
                    break;
                }
            // Events without a case are logged after the click sound has already played.
            default:
                {
                    Debug.LogError("Unhandlled Event found = " + eventType);
                    break;
                }
        }
    }

    /// <summary>
    /// Shows or hides the message button and the entry and cup widgets together; Start passes false
    /// in offline games.
    /// </summary>
    private void IntialiseAmouts(bool OnOrOff)
    {
        messageButton.SetActive(OnOrOff);
        entryAmount.SetActive(OnOrOff);
        cupAmount.SetActive(OnOrOff);
    }

    public bool IsButtonLock()
    {
        return isButtonLock;
    }

    /// <summary>
    /// True when any instance of the type is a child of its layer, including one still closing; the
    /// toggles in HandleUiEvents use this to choose between open and close.
    /// </summary>
    public bool IsScreenActive(InGameScreens screenName)
    {
        UIScreenLayers screenLayer = GetScreenLayer(screenName);
        int childCount = screenLayers[(int)screenLayer].childCount;

        for (int i = 0; i < childCount; i++)
        {
            if ((InGameScreens)screenLayers[(int)screenLayer].GetChild(i).gameObject.GetComponent<ScreenScript>().GetScreenType() == screenName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The saved index must be a valid index into tableSprites.
    /// </summary>
    private void SetTableImage()
    {
        int selectedSheetIndex = PlayerPrefsData.GetInt(PrefsKey.SelectedTableIndex, 0);
        tableImage.sprite = tableSprites[selectedSheetIndex];
    }

    /// <summary>
    /// Opens a one-button message. SpawnScreen reads this layout: [0] true for single-button, [1]
    /// text, [2] callback, [3] button label; any change in order or length must be made there too.
    /// </summary>
    public void ShowMessage(string messageToShow, Action callBackMethod = null, string okButtonText = "OK")
    {
        object[] paramList = new object[4] { new object(), new object(), new object(), new object() };
        paramList[0] = true;
        paramList[1] = messageToShow;
        paramList[2] = callBackMethod;
        paramList[3] = okButtonText;

        ToggleScreen(InGameScreens.MessageScreen, true, messageOptions: paramList);
    }

    /// <summary>
    /// Two-button form: [0] false, [1] text, [2] Yes action, [3] No action, [4] and [5] button
    /// labels; the false at [0] makes SpawnScreen call ShowDualButtonPopUp.
    /// </summary>
    public void ShowMessage(string messageToShow, Action onClickOnYes, Action onClickOnNo, string yesButtonText = "Yes", string noButtontext = "No")
    {
        object[] paramList = new object[6] { new object(), new object(), new object(), new object(), new object(), new object() };
        paramList[0] = false;
        paramList[1] = messageToShow;
        paramList[2] = onClickOnYes;
        paramList[3] = onClickOnNo;
        paramList[4] = yesButtonText;
        paramList[5] = noButtontext;
        ToggleScreen(InGameScreens.MessageScreen, true, messageOptions: paramList);
    }

    /// <summary>
    /// Writes into the open socket message screen while its cached Text is alive, and otherwise
    /// opens one.
    /// </summary>
    public void ShowSocketMessage(string message)
    {
        if (socketMessageText != null)
        {
            socketMessageText.text = message;
        }
        else
        {
            // Spawning the socket message screen sets socketMessageText, but only when
            // DestroyOldScreen returns 2. After a delayed spawn the field is still null here, so
            // the text is passed along and set when the screen spawns.
            ToggleScreen(InGameScreens.SocketMessage, true, messageOptions: new object[] { message });
            if (socketMessageText != null)
            {
                socketMessageText.text = message;
            }
            else
            {
                Debug.LogError("Null Reference Exception found socketMessageText is null ");
            }
        }
    }

    /// <summary>
    /// With isShowInitialMessage it shows the waiting text, clears both amounts, hides their icons
    /// and returns. Otherwise it labels the table with the room's player count, and a non-empty
    /// tableIdToAssign also fills the entry amount and the prize after commission. A null tableId
    /// only logs, and the amounts are still filled.
    /// </summary>
    public void ShowTableId(string tableIdToAssign, bool isShowInitialMessage = false)
    {
        if (tableId == null)
        {
            Debug.LogError("Null reference exception found tableId text is null");
        }
        else
        {
            if (isShowInitialMessage)
            {
                tableId.text = "Waiting For Game";
                tableEntryAmountText.text = "";
                winAmountText.text = "";
                entryCoinIconImage.SetActive(false);
                winCupImage.SetActive(false);
                return;
            }
            else
            {
                // Example: 4 players and id "T12" give "4Pl.  T12".
                tableId.text = GlobalGameManager.instance.GetRoomDetails().playersCount + "Pl.  " + tableIdToAssign;
                Debug.LogError("tableIdToAssign : " + tableIdToAssign);
            }
        }

        if (tableEntryAmountText == null)
        {
            Debug.LogError("Null reference exception found tableEntryAmountText text is null");
            return;
        }
        else
        {
            // An empty id clears the entry amount and hides its coin icon, leaving the win amount
            // as it was.
            if (tableIdToAssign.Length > 0)
            {
                tableEntryAmountText.text = GlobalGameManager.instance.GetRoomDetails().values;
                entryCoinIconImage.SetActive(true);

                // Deal games and offline play show no prize.
                if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.DEAL || GlobalGameManager.instance.GetGameMode() == GameMode.OFFLINE)
                {
                    winAmountText.text = "";
                    winCupImage.SetActive(false);
                }
                else
                {
                    // The prize is the entry value times the match's player count, less the
                    // commission percentage. Example: value "10", 4 players and commission "10"
                    // give 40 - 40 * 0.1 = 36, shown as "36.00". float.Parse throws when values or
                    // commission is not a number in the current culture's format.
                    float winAmount = float.Parse(GlobalGameManager.instance.GetRoomDetails().values) * InGameManager.instance.GetMatchDetals().players.Count;
                    string commssiion = GlobalGameManager.instance.GetRoomDetails().commission;

                    // A missing, zero or negative commission hides the prize rather than showing
                    // the full pot.
                    if (string.IsNullOrEmpty(commssiion))
                    {
                        winAmountText.text = "";
                        winCupImage.SetActive(false);
                    }
                    else
                    {
                        float commssionFee = float.Parse(commssiion);
                        if (commssionFee > 0)
                        {
                            commssionFee = commssionFee / 100;
                            winAmount = winAmount - (winAmount * commssionFee);
                            winAmountText.text = winAmount.ToString("0.00");
                            winCupImage.SetActive(true);
                        }
                        else
                        {
                            winAmountText.text = "";
                            winCupImage.SetActive(false);
                        }
                    }


                }
            }
            else
            {
                tableEntryAmountText.text = "";
                entryCoinIconImage.SetActive(false);
            }
        }
    }

    public void ShowTableMessage(string messageToShow)
    {
        if (tableMessage == null)
        {
            Debug.LogError("Null reference exception found table maessge text is null");
            return;
        }

        tableMessage.text = messageToShow;
    }

    public void ShowTableNotificationMessage(string messageToShow)
    {
        StartCoroutine(WaitAndShowTableNotificationAnimation(messageToShow));
    }

    /// <summary>
    /// Instantiates the prefab for screenName under the given layer and feeds it its start-up data:
    /// SocketMessage caches its child Text and takes a string from messageOptions[0], while
    /// MessageScreen reads the ShowMessage layout to pick the one- or two-button popup. It ends
    /// with CheckCardsOnUI so dragging reflects the new screen.
    /// </summary>
    private void SpawnScreen(UIScreenLayers uiLayer, InGameScreens screenName, object[] messageOptions, Vector3 tableButtonPos)
    {
        GameObject screenToPop = Instantiate(screens[(int)screenName], screenLayers[(int)uiLayer]);
        if (screenName == InGameScreens.SocketMessage)
        {
            // Find looks only at direct children, so the prefab must keep a child named "Text" at
            // its top level.
            socketMessageText = screenToPop.transform.Find("Text").gameObject.GetComponent<Text>();
            if (messageOptions != null && messageOptions.Length > 0 && messageOptions[0] is string message)
            {
                socketMessageText.text = message;
            }
        }
        else if (screenName == InGameScreens.MessageScreen)
        {
            if (messageOptions == null)
            {
                Debug.LogError("Null reference exception found messagOptions are null");
            }
            else
            {
                // Fewer than three entries is rejected with a log; the casts below expect the full
                // four- or six-entry layout built by ShowMessage.
                if (messageOptions.Length <= 2)
                {
                    Debug.LogError("Array index out of range exception found messageOptions array is not valid = " + messageOptions.Length);
                }
                else
                {
                    bool isSingleButton = (bool)messageOptions[0];
                    if (!isSingleButton)
                    {
                        screenToPop.GetComponent<MessageScript>().ShowDualButtonPopUp((string)messageOptions[1],
                            (Action)messageOptions[2], (Action)messageOptions[3],
                            (string)messageOptions[4], (string)messageOptions[5]);
                    }
                    else
                    {
                        screenToPop.GetComponent<MessageScript>().ShowSingleButtonPopUp((string)messageOptions[1],
                            (Action)messageOptions[2], (string)messageOptions[3]);
                    }
                }
            }
        }
        CheckCardsOnUI();
    }

    /// <summary>
    /// Resets the HUD for a new table: badge hidden, waiting label shown, amount widgets hidden
    /// offline, drop button and table art set, and any LAYER_2 screens left in the scene destroyed.
    /// The play-with-friends screen opens only when there is no previous table and the mode is
    /// PLAY_WITH_FRIENDS.
    /// </summary>
    private void Start()
    {
        messageNotification.SetActive(false);
        ShowTableId("", true);
        ShowTableMessage("");
        IntialiseAmouts(!(GlobalGameManager.instance.GetRoomDetails().gameMode == GameMode.OFFLINE));
        int selectedSheetIndex = PlayerPrefsData.GetInt(PrefsKey.SelectedTableIndex, 0);
        ToggleDropButton(GlobalGameManager.instance.GetRoomDetails().isDropAvailable);
        UpdatePointsText("", false);

        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every LAYER_2 child is removed.
        for (int i = 0; i < screenLayers[(int)UIScreenLayers.LAYER_2].childCount; i++)
        {
            Destroy(screenLayers[(int)UIScreenLayers.LAYER_2].GetChild(i).gameObject);
        }

        if (!GlobalGameManager.instance.IsPreviousTableAvailable() && GlobalGameManager.instance.GetGameMode() == GameMode.PLAY_WITH_FRIENDS)
        {
            ToggleScreen(InGameScreens.PLAY_WITH_FRIENDS, true);
        }

        UpdateAvailableCoinsText();
        SetTableImage();
    }

    /// <summary>
    /// Cancels any pending unlock and sets the lock; a lock expires 0.5 seconds after the last call
    /// that set it. Because ToggleScreen and the isLockButton overloads of DestroyOldScreen pass
    /// their own flag here, any of them called without a lock ends a lock set moments before.
    /// UnlockButtonEvents is invoked by name, so renaming it breaks the unlock.
    /// </summary>
    public void ToggleButtonLock(bool isLockButtons)
    {
        if (IsInvoking("UnlockButtonEvents"))
        {
            CancelInvoke("UnlockButtonEvents");
        }

        isButtonLock = isLockButtons;

        if (isLockButtons)
        {
            Invoke("UnlockButtonEvents", 0.5f);
        }
    }

    public void ToggleDropButton(bool isShow)
    {
        dropButton.SetActive(isShow);
    }

    /// <summary>
    /// Hiding is immediate. Showing updates the counter text every time but starts the punch only
    /// when none is running, so calls within its 1.1-second window just change the number.
    /// </summary>
    public void ToggleMessageNotification(bool isShow, int pendingCounters = 0)
    {
        if (isShow == false)
        {
            messageNotification.SetActive(false);
        }
        else
        {
            messageNotification.transform.Find("Text").GetComponent<Text>().text = pendingCounters + "";

            if (!isMessageNotificationisRunning)
            {
                StartCoroutine(WaitAndShowMessageNotificationIcon(isShow));
            }
        }
    }

    /// <summary>
    /// Applies the button lock, lets DestroyOldScreen clear the target's layer, then acts on its
    /// code: 0 stops, 1 waits through WaitForAnimationToEnd and calls this again with the same
    /// arguments, 2 spawns the prefab when showing and does nothing when closing. Example: showing
    /// Settings while Emoji is open in LAYER_2 hides Emoji and returns 1; 0.2 seconds later the
    /// second pass finds Emoji hiding or gone, gets 2 and spawns Settings.
    /// </summary>
    public void ToggleScreen(InGameScreens screenType, bool isShow, bool isLockButton = false, object[] messageOptions = null, Vector3 tableButtonPos = new Vector3())
    {
        ToggleButtonLock(isLockButton);

        int screenIndex = (int)screenType;
        UIScreenLayers screenLayer = GetScreenLayer(screenType);
        int requestType = DestroyOldScreen(screenLayer, screenType, isShow);

        if (requestType == 0)
        {
            return;
        }
        else if (requestType == 1)
        {
            StartCoroutine(WaitForAnimationToEnd(screenType, isShow, isLockButton, messageOptions, tableButtonPos));
        }
        else
        {
            if (isShow)
            {
                // Chat sits in LAYER_4, so the LAYER_2 clearing would not close it; the result
                // screen closes it here.
                if (screenType == InGameScreens.ResultScreen)
                {
                    ToggleScreen(InGameScreens.Chat, false);
                }

                // A screen type past the end of screens, or with a null slot, logs and spawns
                // nothing.
                if (screenIndex < screens.Length)
                {
                    if (screens[screenIndex] == null)
                    {
                        Debug.LogError("Null Reference Exception Found screen is null = " + screenType);
                        return;
                    }

                    SpawnScreen(screenLayer, screenType, messageOptions, tableButtonPos);
                }
                else
                {
                    Debug.LogError("Index Out of range Exeption please assign screen " + screenType);
                }
            }
        }


    }

    public void ToggleSortButton(bool isShow)
    {
        if (sortButton != null)
        {
            sortButton.SetActive(isShow);
        }
    }

    /// <summary>
    /// Reached through Invoke by name from ToggleButtonLock.
    /// </summary>
    private void UnlockButtonEvents()
    {
        isButtonLock = false;
    }

    /// <summary>
    /// Shows the first entry of gamePoints, which must not be empty.
    /// </summary>
    public void UpdateAvailableCoinsText()
    {
        Debug.LogError("availableCoinsText = " + GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0]);
        availableCoinsText.text = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];
    }

    /// <summary>
    /// Either sets the points text or, when isChangeParentStatus is true, shows or hides the text's
    /// parent without touching the text.
    /// </summary>
    public void UpdatePointsText(string str, bool isChangeParentStatus = false, bool isShow = false)
    {
        if (!isChangeParentStatus)
        {
            calculatedtPointsText.text = str;
        }
        else
        {
            calculatedtPointsText.transform.parent.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Decides whether cards can be dragged once the frame's spawns and destroys have settled.
    /// Dragging is off while the user-block pop-up is up or anything sits in LAYER_4 or LAYER_6,
    /// and off while LAYER_2 holds any screen other than SendCard; LAYER_3 pop-ups and SendCard
    /// leave it on.
    /// </summary>
    IEnumerator WaitAndCheckScreensOnCard()
    {
        yield return new WaitForEndOfFrame();

        if (InGameManager.instance.IsUserBlockPopUpActive())
        {
            DragHandller.instance.ToggleDragging(false);
        }
        else if (screenLayers[(int)UIScreenLayers.LAYER_4].childCount > 0 ||
             screenLayers[(int)UIScreenLayers.LAYER_6].childCount > 0)
        {
            DragHandller.instance.ToggleDragging(false);
        }
        else
        {
            bool isScreenAvailable = false;

            if (screenLayers[(int)UIScreenLayers.LAYER_2].childCount > 0)
            {
                for (int i = 0; i < screenLayers[(int)UIScreenLayers.LAYER_2].childCount; i++)
                {
                    InGameScreens activeScreens = (InGameScreens)screenLayers[(int)UIScreenLayers.LAYER_2].GetChild(i).GetComponent<ScreenScript>().GetScreenType();
                    if (activeScreens != InGameScreens.SendCard)
                    {
                        isScreenAvailable = true;
                        i = 100;
                    }
                }
            }

            DragHandller.instance.ToggleDragging(!isScreenAvailable);
        }
    }

    /// <summary>
    /// Shows the loader and hides the player UI; when asked and online it sends the leave request
    /// and gives it two seconds. The table id is reset only when a leave request was asked for, and
    /// game data is flushed before the main menu scene loads.
    /// </summary>
    private IEnumerator WaitAndLeaveTable(bool isSendLeaveTableRequest)
    {
        ToggleScreen(InGameScreens.Loading, true);
        InGameManager.instance.HidePlayerUI();
        if (isSendLeaveTableRequest && GlobalGameManager.instance.GetGameMode() != GameMode.OFFLINE)
        {
            SocketController.instance.LeaveTable();
            yield return new WaitForSeconds(2f);
        }

        yield return new WaitForEndOfFrame();

        if (isSendLeaveTableRequest)
        {
            SocketController.instance.SetTableId("", 0);
        }

        InGameManager.instance.FlushGameData(false);
        GlobalGameManager.instance.LoadScene(GameScenes.MainMenu);
    }

    /// <summary>
    /// Shows the badge with a 1-second punch of 0.3 scale (10 vibrations, elasticity 1) and holds
    /// the running flag 0.1 seconds longer, so ToggleMessageNotification cannot restart the punch
    /// midway.
    /// </summary>
    private IEnumerator WaitAndShowMessageNotificationIcon(bool isShow)
    {
        isMessageNotificationisRunning = true;
        float timeDelay = 1f;

        if (isShow == false)
        {
            messageNotification.SetActive(false);
        }
        else
        {
            messageNotification.SetActive(true);
            messageNotification.transform.DOPunchScale(Vector3.one * 0.3f, timeDelay, 10, 1f);
        }

        yield return new WaitForSeconds(timeDelay + 0.1f);

        isMessageNotificationisRunning = false;
    }

    /// <summary>
    /// The pop-up grows from zero width in 0.4 s, types the message over 1 s, holds it 4 s, clears
    /// the text, shrinks back over 0.5 s and is hidden at 0.6 s, about 6 s in all; starting from x
    /// scale 0 makes it open sideways.
    /// </summary>
    private IEnumerator WaitAndShowTableNotificationAnimation(string messageToShow)
    {
        isNotificationCoroutineRunning = true;
        tableNotificationPopUp.SetActive(true);

        tableNotificationPopUp.transform.localScale = new Vector3(0, 1, 1);

        Text txt = tableNotificationPopUp.transform.Find("Text").GetComponent<Text>();
        txt.text = "";
        tableNotificationPopUp.transform.DOScale(Vector3.one, 0.4f);
        yield return new WaitForSeconds(0.4f);
        txt.DOText(messageToShow, 1f);
        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(4);
        txt.text = "";
        tableNotificationPopUp.transform.DOScale(new Vector3(0, 1, 1), 0.5f);
        yield return new WaitForSeconds(0.6f);
        tableNotificationPopUp.SetActive(false);

        isNotificationCoroutineRunning = false;
    }

    /// <summary>
    /// Gives the screens DestroyOldScreen just hid time to close, 0.2 seconds normally or 0.02 for
    /// quick-launch types, then retries ToggleScreen with the same arguments.
    /// </summary>
    private IEnumerator WaitForAnimationToEnd(InGameScreens screenType, bool isShow, bool isLockButton, object[] messageOptions, Vector3 tableButtonPos)
    {
        if (!CanQuickLauch(screenType))
        {
            yield return new WaitForSeconds(0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.02f);
        }

        ToggleScreen(screenType, isShow, isLockButton, messageOptions, tableButtonPos);
    }
}
