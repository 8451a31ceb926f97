/*
 * A playing card object in the scene. It keeps its own copy of CardData and draws it through the
 * SpriteRenderer on the same object plus a child "JokerIcon" renderer, and it moves, scales and
 * rotates with DOTween. Init copies the incoming data, including the server fields outside offline
 * mode, and sets the joker icon. The show and hide methods switch between the face sprite and the
 * shared back sprite. Selection raises or lowers the card relative to positions from
 * InGameManager. Move schedules a delayed snapshot of the position into cardInitialPos. The
 * SpriteRenderer is fetched lazily, so many methods look it up when it is still null.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Collections;

public class Card : MonoBehaviour
{
    /// <summary>
    /// World units added to y by HighLightCard; for example, y -3 becomes -2.
    /// </summary>
    const float HIGHLIGHT_POS = 1.0f;
    public const float CARD_SCALE = 1f;

    [SerializeField] private CardData cardData;
    private SpriteRenderer cardsSprite;
    public SpriteRenderer jokerImage;

    private Vector3 cardInitialPos;
    [SerializeField] private int groupId;
    [SerializeField] private bool isSelectedCard = false;
    [SerializeField] private bool isDiscardedCard = false;
    [SerializeField] bool isCardSubmited = false;

    /// <summary>
    /// Read by ToggleCardSelection when a card is lowered.
    /// </summary>
    private int zPos;

    /// <summary>
    /// While true, ToggleJokerIcon always hides the icon; UnlockJokerCards clears it.
    /// </summary>
    bool isHideJokerCardIcon = false;

    /// <summary>
    /// Set through ToggleCardSpace and read through IsMakeForSpaceForDummyCard; nothing else in
    /// this class acts on it.
    /// </summary>
    [SerializeField] bool isMakeSpaceForDummyCard = false;

    DG.Tweening.Ease animationType = DG.Tweening.Ease.OutCirc;

    /// <summary>
    /// If the component is missing, cardsSprite stays null and only an error is logged, so callers
    /// must handle a null renderer.
    /// </summary>
    void AssignCardSprite()
    {
        if (GetComponent<SpriteRenderer>() == null)
        {
            Debug.LogError("Null reference exception found card doesn't have SpriteRenderer Component.");
            return;
        }
        cardsSprite = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// The new sprite replaces the face stored in cardData, which is then shown; ShowCardPicture
    /// also records cardInitialPos and refreshes the joker icon. A null sprite changes nothing.
    /// </summary>
    public void ChangeCardSprite(Sprite sprite)
    {
        if (cardsSprite == null)
        {
            AssignCardSprite();
        }
        if (sprite != null)
        {
            cardData.cardsSprite = sprite;
            ShowCardPicture(false);
        }
    }

    public CardData GetCardData()
    {
        return cardData;
    }

    public Vector3 GetCardInitialPos()
    {
        return cardInitialPos;
    }

    public int GetGroupId()
    {
        return groupId;
    }

    /// <summary>
    /// Returns 0 when no SpriteRenderer can be found.
    /// </summary>
    public int GetLayer()
    {
        if (cardsSprite == null)
        {
            AssignCardSprite();
        }
        if (cardsSprite != null)
        {

            return cardsSprite.sortingOrder;
        }
        Debug.LogError("Null Reference exception found card sprite is null.");
        return 0;
    }

    public int GetSortingOrder()
    {
        if (cardsSprite == null)
        {
            AssignCardSprite();
        }

        return cardsSprite.sortingOrder;
    }

    /// <summary>
    /// A higher sorting order gives a more negative z; for example, order 5 gives z -5, so Move
    /// keeps depth in step with draw order.
    /// </summary>
    public float GetZPos()
    {
        return GetLayer() * -1;
    }

    /// <summary>
    /// cardsSprite must already be assigned, for example by Init, because this method does not
    /// fetch it.
    /// </summary>
    public void HideCardPicture()
    {
        ToggleJokerIcon(false);
        cardsSprite.sprite = CardsManager.currentCardBackSideSprite;
    }

    public void HighLightCard()
    {
        Vector3 tempPos = transform.position;

        tempPos.y += HIGHLIGHT_POS;
        transform.position = tempPos;
    }

    /// <summary>
    /// Cards tagged "DiscardCard" are marked discarded and keep their scale; all others are reset
    /// to CARD_SCALE. The incoming data is copied field by field into a new CardData, so later
    /// edits to the passed object are not seen, and isDiscarded is not copied. Outside OFFLINE mode
    /// the passed card must carry a serverCardObject. The object must have a child named JokerIcon,
    /// because the lookup reads .gameObject on the Find result.
    /// </summary>
    public void Init(CardData card, Sprite backSideSprite = null, bool isIgnoreJokerCard = false)
    {
        isHideJokerCardIcon = isIgnoreJokerCard;
        if (gameObject.tag != "DiscardCard")
        {
            transform.localScale = Vector3.one * CARD_SCALE;
        }
        else
        {
            isDiscardedCard = true;
        }
        AssignCardSprite();
        cardData = new CardData()
        {
            cardId = card.cardId,
            cardIndex = card.cardIndex,
            cardIcon = card.cardIcon,
            cardNumber = card.cardNumber,
            cardsSprite = card.cardsSprite,
        };

        if (GlobalGameManager.instance.GetGameMode() != GameMode.OFFLINE)
        {
            cardData.serverCardObject = new ServerCardObject()
            {
                cardId = card.serverCardObject.cardId,
                cardIndex = card.serverCardObject.cardIndex,
                cardTitle = card.serverCardObject.cardTitle,
                cardType = card.serverCardObject.cardType,
                cardValue = card.serverCardObject.cardValue,
            };
        }


        // Without a backSideSprite the renderer keeps whatever sprite it already shows.
        if (backSideSprite != null)
        {
            cardsSprite.sprite = backSideSprite;
        }
        jokerImage = transform.Find("JokerIcon").gameObject.GetComponent<SpriteRenderer>();

        if (jokerImage != null)
        {
            // When joker icons are ignored, the icon is hidden and the rest of the joker check is
            // skipped.
            if (isHideJokerCardIcon)
            {
                ToggleJokerIcon(false);
                return;
            }
            if (cardData != null && CardsManager.IsJokerCard(cardData))
            {
                ToggleJokerIcon(true);
            }
            else
            {
                ToggleJokerIcon(false);
            }
        }
    }

    /// <summary>
    /// A lighter form of Init that copies the card data and does not touch tag, scale, renderer
    /// lookup or joker icon. This lets ArrangeCard build Card objects only to classify and score
    /// groups. The copy's serverCardObject stays null, while cardId and cardIndex are written back
    /// into the source card's server object.
    /// </summary>
    public void Init_tmp(CardData card, Sprite backSideSprite = null, bool isIgnoreJokerCard = false)
    {
        isHideJokerCardIcon = isIgnoreJokerCard;
        
        cardData = new CardData()
        {
            cardId = card.cardId,
            cardIndex = card.cardIndex,
            cardIcon = card.cardIcon,
            cardNumber = card.cardNumber,
            cardsSprite = card.cardsSprite,
        };


        if (card.serverCardObject != null)
        {
            card.serverCardObject.cardId = card.cardId;
            card.serverCardObject.cardIndex = card.cardIndex;
            
        }
       
        var mode = GlobalGameManager.instance.GetGameMode();
        // cardsSprite is not looked up here, so passing a backSideSprite requires the renderer to
        // be assigned already.
        if (backSideSprite != null)
        {
            cardsSprite.sprite = backSideSprite;
        }
    }

    public bool IsMakeForSpaceForDummyCard()
    {
        return isMakeSpaceForDummyCard;
    }

    public bool IsSelected()
    {
        return isSelectedCard;
    }

    public bool ISSubmited()
    {
        return isCardSubmited;
    }

    /// <summary>
    /// pos.z is always replaced by GetZPos, so the caller's z is ignored. The snapshot into
    /// cardInitialPos is scheduled even when the card does not move, and it fires 0.4 s later
    /// whatever movingSpeed is.
    /// </summary>
    public void Move(Vector3 pos, float movingSpeed = 0.3f, bool isAnimate = true)
    {
        pos.z = GetZPos();
        if (transform.position != pos)
        {
            if (isAnimate == false)
            {
                transform.position = pos;
            }
            else
            {
                // DOMove runs asynchronously, so transform.position still holds the old value when
                // this method returns.
                transform.DOMove(pos, movingSpeed, false).SetEase(animationType);
            }
        }
        StoreCardPos(0.3f);
    }

    public void ResetScale()
    {
        transform.localScale = Vector3.one * CARD_SCALE;

    }

    public void ResetScaleSmooth()
    {
        transform.DOScale(CARD_SCALE, 0.3f).SetEase(DG.Tweening.Ease.OutExpo);

    }

    public void Scale(float scale, float animationSpeed = 0.3f)
    {
        transform.DOScale(scale, animationSpeed).SetEase(Ease.OutBack);
    }

    public void SetGroupId(int id)
    {
        groupId = id;
    }

    /// <summary>
    /// The joker icon is drawn one order above the card so it stays on top; for example, order 10
    /// puts the icon at 11.
    /// </summary>
    public void SetLayer(int orderNumber)
    {
        if (cardsSprite == null)
        {
            AssignCardSprite();
        }
        if (cardsSprite != null)
        {
            cardsSprite.sortingOrder = orderNumber;

            if (jokerImage != null)
            {
                jokerImage.sortingOrder = orderNumber + 1;
            }
        }
    }

    /// <summary>
    // Call this to show the card with actual card sprite
    // </summary>
    public void ShowCardPicture(bool isInitialiseJokerCard = false)
    {
        // When the face sprite is present, the joker state set here is set again from cardData at
        // the end of the method.
        if (isInitialiseJokerCard)
        {
            if (cardData != null && CardsManager.IsJokerCard(cardData))
            {
                ToggleJokerIcon(true);
            }
            else
            {
                ToggleJokerIcon(false);
            }
        }
        if (cardsSprite == null)
        {
            AssignCardSprite();
        }
        // On a missing face sprite the method returns before cardInitialPos and the joker icon are
        // updated.
        if (cardData.cardsSprite == null)
        {
            Debug.LogError("Null reference exception found cardData.cardSprite is nul in card.showcardpicture");
            return;
        }
        cardsSprite.sprite = cardData.cardsSprite;
        // Showing the face also records the current position as the card's initial position.
        cardInitialPos = transform.position;

        if (cardData != null && CardsManager.IsJokerCard(cardData))
        {
            ToggleJokerIcon(true);
        }
        else
        {
            ToggleJokerIcon(false);
        }
    }
    /// <summary>
    // add a sprite you than want to show as the card's sprite 
    // </summary>
    public void ShowCardPicture(Sprite spriteToShow)
    {
        if (cardsSprite == null)
        {
            AssignCardSprite();
        }
        if (spriteToShow == null)
        {
            Debug.LogError("Null Reference Exception SprieToShow is null in cards.ShowCardPicture .. ");
            return;
        }

        cardsSprite.sprite = spriteToShow;
    }

    public void ShowInititalCardTurnAnimation(Vector3 rotationValue, float movingSpeed = 0.3f)
    {

        StartCoroutine(WaitAndShowInitialCardTurnAnimation(rotationValue, movingSpeed));
    }

    /// <summary>
    /// The card is first flipped 180 degrees on y, then rotated by rotationValue added on its local
    /// axes. The face sprite appears after a quarter of the duration; for example, 0.3 s gives
    /// 0.075 s.
    /// </summary>
    IEnumerator WaitAndShowInitialCardTurnAnimation(Vector3 rotationValue, float movingSpeed)
    {
        transform.Rotate(0, -180, 0);
        transform.DORotate(rotationValue, movingSpeed, RotateMode.LocalAxisAdd).SetEase(DG.Tweening.Ease.Flash);
        yield return new WaitForSeconds(movingSpeed * 0.25f);
        ShowCardPicture(false);
    }

    /// <summary>
    /// Invoke looks the method up by name, so WaitAndStoreCardPos must keep that exact name; each
    /// call schedules its own snapshot.
    /// </summary>
    void StoreCardPos(float delay)
    {
        Invoke("WaitAndStoreCardPos", delay + 0.1f);
    }

    /// <summary>
    /// Discarded cards cannot be selected. Selecting moves the card to InGameManager's selected y
    /// plus 0.5, and deselecting moves it back to that y. Move then replaces z with the value from
    /// the sorting order.
    /// </summary>
    public void ToggleCardSelection()
    {
        if (isDiscardedCard)
        {
            Debug.Log("Cannot select this card its discarded card");
            return;
        }
        isSelectedCard = !isSelectedCard;
        Vector3 tempPos = transform.position;
        if (isSelectedCard is false)
        {
            tempPos.z = zPos;
            tempPos.y = InGameManager.instance.GetSelectedCardPosY();
        }
        else
        {
            tempPos.y = InGameManager.instance.GetSelectedCardPosY() + 0.5f;
        }

        Move(tempPos, 0.3f);
    }

    public void ToggleCardSpace(bool isShow)
    {
        isMakeSpaceForDummyCard = isShow;
    }

    public void ToggleCardSubmission(bool isShow)
    {
        isCardSubmited = isShow;
    }

    /// <summary>
    /// The tint follows the icon: joker colour when shown and normal colour when hidden. Neither
    /// changes if the JokerIcon renderer cannot be found.
    /// </summary>
    public void ToggleJokerIcon(bool isShow)
    {
        if (isHideJokerCardIcon)
        {
            isShow = false;
        }
        if (cardsSprite == null)
        {
            AssignCardSprite();
        }
        if (jokerImage == null)
        {
            jokerImage = transform.Find("JokerIcon").gameObject.GetComponent<SpriteRenderer>();
        }

        if (jokerImage != null)
        {
            jokerImage.gameObject.SetActive(isShow);
            if (isShow)
                cardsSprite.color = CardsManager.instance.jokerCardColor;
            else
                cardsSprite.color = CardsManager.instance.normalCardColor;
        }
    }

    /// <summary>
    /// Clearing the flag first lets ShowCardPicture(true) show the icon for joker cards again.
    /// </summary>
    public void UnlockJokerCards()
    {
        isHideJokerCardIcon = false;
        ShowCardPicture(true);
    }

    /// <summary>
    /// isSelectedCard is cleared in every case except for discarded cards. With animation, only a
    /// card above the player's card row is moved down to it. Without animation, the card snaps to
    /// the row y and its sorting-order z only when isResetPos is true.
    /// </summary>
    public void UnSelectCard(bool isAnimate = true, bool isResetPos = false)
    {
        if (isDiscardedCard)
        {
            Debug.Log("Cannot unselect this card its discarded card");
            return;
        }
        isSelectedCard = false;

        if (isAnimate)
        {
            // Only a card raised above the card row is animated back down.
            if (transform.position.y > InGameManager.instance.GetMyPlayerObject().GetCardPos().y)
            {
                Vector3 initialpos = transform.position;
                initialpos.y = InGameManager.instance.GetMyPlayerObject().GetCardPos().y;
                Move(initialpos, 0.3f);
            }
        }
        else
        {
            if (isResetPos)
            {
                Vector3 tempPos = transform.position;
                tempPos.y = InGameManager.instance.GetMyPlayerObject().GetCardPos().y;
                tempPos.z = GetZPos();
                transform.position = tempPos;
            }
        }
    }

    /// <summary>
    /// Public and named to match the string that StoreCardPos passes to Invoke.
    /// </summary>
    public void WaitAndStoreCardPos()
    {
        cardInitialPos = transform.position;
    }
}
