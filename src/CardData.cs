/*
 * Serializable description of one card: ids, icon, number, face sprite, server copy, discarded
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class CardData
{
    public int cardId;
    public int cardIndex;
    public CardIcon cardIcon;
    public CardNumber cardNumber;
    public Sprite cardsSprite;
    public ServerCardObject serverCardObject;
    public bool isDiscarded;
}
