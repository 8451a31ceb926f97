/*
 * Lays out a winner's grouped cards on a fixed array of UI images and places a point label for
 * each group. For each entry in winnerRecords.cardGroups it builds Card objects through Init_tmp
 * so CardsManager can classify and score the group. It then fills consecutive images with sprite,
 * tint and joker-icon state while an x cursor advances and wraps to a second row. The group scores
 * are gathered in group order and written into details_texts, which are spaced evenly between the
 * first and last card x positions. Texts left over are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public static class ArrangeCard
{


    public static void ArrangeCardSequence(Image[] cardImage, WinnersRecord winnerRecords, Text[] details_texts)
    {
        Debug.LogError("ArrangeCardSequence = calling ");
        Vector3 firstCardPos = winnerRecords.firstCardPos;

        float xPos = firstCardPos.x;


        Debug.LogError("first xpos = " + xPos);
        Debug.LogError("first xpos = " + winnerRecords.lastCardPos.x);
        // def becomes lastCardPos.x minus firstCardPos.x, the width the labels are spread over;
        // for example, first x -4 and last x 4 give def 8.
        var def = xPos * -1;
                def = def + winnerRecords.lastCardPos.x;  

        // This is the right-hand end of the first row, at the last card's x and the first card's
        // y; the second row starts back at the first card's x on the last card's y.
        Vector3 firstCardRowFirstPos = new Vector3(winnerRecords.lastCardPos.x, winnerRecords.firstCardPos.y, 0);
        Vector3 secondCardRowFirstPos = new Vector3(winnerRecords.firstCardPos.x, winnerRecords.lastCardPos.y, 0);

        
        // The step per card is the row width minus one gap per group boundary, divided by the
        // image count plus 0.1; for example, width 8, 3 groups and 13 images give (8 - 1.6) /
        // 13.1, about 0.49.
        float EachCardxPosition = 1 * (firstCardRowFirstPos.x - firstCardPos.x);
        float cardSpace = 0.8f;

        EachCardxPosition -= (winnerRecords.cardGroups.Count - 1) * cardSpace;
        EachCardxPosition /= (cardImage.Length + 0.1f);

        Vector3 cardPosition = firstCardPos;

        // index runs across all groups, so cardImage needs at least as many entries as there are
        // cards in all groups together.
        int index = 0;

        List<int> totalPoints = new List<int>();

        for (int i = 0; i < winnerRecords.cardGroups.Count; i++)
        {
            var Point = 0;
            List<Card> cards = new List<Card>();
            foreach (CardData cardData in winnerRecords.cardGroups[i])
            {
                Card newCard = new Card();
                newCard.Init_tmp(cardData, null, false);
                cards.Add(newCard);
            }
            // Only NORMAL groups are scored; any other group type records 0, so totalPoints keeps
            // exactly one entry per group and in the same order.
            if (CardsManager.GetGroupType(cards) == CardsGroupType.NORMAL)
            {
                Point = CardsManager.CalculateCardPoints(cards, true);
                totalPoints.Add(Point);
            }
            else
            {
                Point = 0;
                totalPoints.Add(Point);
            }

            for (int j = 0; j < winnerRecords.cardGroups[i].Count; j++)
            {
                if (!CardsManager.IsJokerCard(winnerRecords.cardGroups[i][j]))
                {
                    cardImage[index].sprite = winnerRecords.cardGroups[i][j].cardsSprite;
                    cardImage[index].color = CardsManager.instance.normalCardColor;
                    cardImage[index].transform.Find("Joker_Icon").gameObject.SetActive(false);
                }
                else
                {
                    

                    // A joker card that is not the printed JOKER keeps its own face sprite but
                    // gets the joker tint and icon; the printed JOKER uses the shared joker sprite
                    // with normal tint.
                    if (winnerRecords.cardGroups[i][j].cardNumber != CardNumber.JOKER)
                    {
                        cardImage[index].sprite = winnerRecords.cardGroups[i][j].cardsSprite;
                        cardImage[index].color = CardsManager.instance.jokerCardColor;
                        cardImage[index].transform.Find("Joker_Icon").gameObject.SetActive(true);
                    }
                    else
                    {
                        cardImage[index].sprite = CardsManager.instance.jokerCardSprite;
                        cardImage[index].color = CardsManager.instance.normalCardColor;
                        cardImage[index].transform.Find("Joker_Icon").gameObject.SetActive(false);
                    }
                }

                // The check runs before the image is placed, so the first card whose cursor has
                // passed the row end goes to the start of the second row.
                if (cardPosition.x > firstCardRowFirstPos.x)
                {
                    Debug.Log("cards row changed,index: " + index + " cardpos" + cardPosition.x + " > " + firstCardRowFirstPos.x, cardImage[index]);
                    cardPosition = secondCardRowFirstPos;
                }

                cardImage[index].transform.position = cardPosition;
                cardPosition.x += EachCardxPosition;
                index++;
            }
            // The gap is added after every group, which matches the cardSpace per group boundary
            // already taken out of the step width.
            cardPosition.x += cardSpace;
        }


        Debug.LogError("Def Texts = " +def );
        // The label spacing is def divided by the group count plus one; with def 8 and 3 groups it
        // is 2, so the labels land at first x + 2, + 4 and + 6.
        float points = def / (totalPoints.Count + 1);
        Debug.LogError("def Space = " + points);


        var last = winnerRecords.firstCardPos.x;
        for (int i = 0; i < details_texts.Length; i++)
        {
            if (i < totalPoints.Count)
            {
                // Non-zero scores turn red; a zero score keeps whatever colour the text already
                // had.
                if (totalPoints[i].ToString() != "0")
                {
                    details_texts[i].color = Color.red;
                }
                    details_texts[i].text = totalPoints[i].ToString();

                    var tempPos = details_texts[i].gameObject.transform.position;
                    last += points;
                    Debug.LogError("pos x = " + last);
                    details_texts[i].gameObject.transform.position = new Vector3(
                        last, tempPos.y, tempPos.z);
                    


            }
            else
            {
                // Texts beyond the number of groups are deactivated here and are not reactivated
                // by this method.
                details_texts[i].gameObject.SetActive(false);
            }
        }

    }
}
