using UnityEngine;

/// <summary>
/// The user's touches on the table. During the take step a touch on the stack or the discard pile
/// takes its top card; any time a touch on a card in the user's hand selects or unselects it.
/// Touches are ignored while dragging is off (a screen covers the table).
/// </summary>
public class DragHandller : MonoBehaviour
{
    public static DragHandller instance;

    private PlayerAction playerAction = PlayerAction.NULL;
    private bool isDraggingAllowed = true;

    private void Awake()
    {
        instance = this;
    }

    public PlayerAction GetPlayerAction()
    {
        return playerAction;
    }

    /// <summary>
    /// The topmost card of the user's hand under the point, or null.
    /// </summary>
    private Card GetCardAtPos(Vector3 pos)
    {
        Player myPlayer = InGameManager.instance.GetMyPlayerObject();
        if (myPlayer == null)
        {
            return null;
        }

        Card touchedCard = null;
        foreach (Card card in myPlayer.GetAllCards())
        {
            if (IsPosOnObject(card.gameObject, pos) && (touchedCard == null || card.GetSortingOrder() > touchedCard.GetSortingOrder()))
            {
                touchedCard = card;
            }
        }
        return touchedCard;
    }

    private bool IsPosOnObject(GameObject gameObjectToCheck, Vector3 pos)
    {
        if (gameObjectToCheck == null || !gameObjectToCheck.activeInHierarchy)
        {
            return false;
        }
        Bounds bounds = gameObjectToCheck.GetComponent<SpriteRenderer>().bounds;
        return pos.x >= bounds.min.x && pos.x <= bounds.max.x && pos.y >= bounds.min.y && pos.y <= bounds.max.y;
    }

    public void OnClickOnCard(Card card)
    {
        if (!isDraggingAllowed || card == null)
        {
            return;
        }
        card.ToggleCardSelection();
    }

    public void OnClickOnTableCard(CardType cardType)
    {
        if (!isDraggingAllowed || playerAction != PlayerAction.TakeCard)
        {
            return;
        }
        InGameManager.instance.OnPlayerActionCompleted(PlayerAction.TakeCard, cardType, null);
    }

    /// <summary>
    /// A touch at a world position: the stack, then the discard pile, then the hand.
    /// </summary>
    public void OnTouch(Vector3 pos)
    {
        if (IsPosOnObject(InGameManager.instance.GetTableCards(CardType.Stack), pos))
        {
            OnClickOnTableCard(CardType.Stack);
        }
        else if (IsPosOnObject(InGameManager.instance.GetTableCards(CardType.DiscardedCard), pos))
        {
            OnClickOnTableCard(CardType.DiscardedCard);
        }
        else
        {
            OnClickOnCard(GetCardAtPos(pos));
        }
    }

    public void SetPlayerAction(PlayerAction action)
    {
        playerAction = action;
    }

    public void ToggleDragging(bool isAllow)
    {
        isDraggingAllowed = isAllow;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            OnTouch(pos);
        }
    }
}
