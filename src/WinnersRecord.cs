/*
 * Serializable result entry for one player: the player data, card sprites, grouped cards and their
 * points, flags for win, wrong show, out, rejoin, split and drop kinds, display strings for points
 * and amounts, a result status and pointsForSorting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class WinnersRecord {
    public PlayerData playerData;
    public Sprite[] cardSprites;
    public int cardPoints;
    public bool isWinner;
    public bool isWrongShow;
    public bool isOut;
    public bool isRejoininnig;
    public bool isSplit;
    public bool isFirstDrop;
    public bool isMiddleDrop;
    public List<List<CardData>> cardGroups;
    public Vector3 firstCardPos;
    public Vector3 lastCardPos;
    public string currentCardPoint;
    public string totalCardPoint;
    public string winningOrLosingAmount;
    public string splitAmount;
    public string splitMessage;

    public ResultStatus resultStatus;

    public float pointsForSorting;
}
