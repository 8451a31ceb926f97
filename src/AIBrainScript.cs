/*
 * Works out how a rummy hand should be grouped so that it counts the fewest points, and judges
 * single groups. FindBestCardSequence optionally tries each card as the discard and calls the
 * outer ArrangeCards. That method tries every way of keeping cut-rank wild cards as themselves and
 * calls the inner ArrangeCards for each. The inner one lists candidate melds with BuildMelds and
 * AddMelds, runs a memoised Search over a bitmask of used cards, and rebuilds the groups from the
 * recorded choices. The fields normalCards, meldsByFirstCard, memo and choice hold the state of
 * one inner call, so those calls must not overlap. The static checks also serve CardsManager and
 * CalculateHandPoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Rummy sense for the offline bot: the meld checks on one group, and the arrangement of a hand
/// that leaves the fewest points. A hand counts only its unmelded cards when it holds a pure
/// sequence and a second sequence; with one pure sequence only, the sequence alone is melded;
/// without a pure sequence every card counts. Points are capped at 80.
/// </summary>
public class AIBrainScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to this component; the last one to wake is the one kept.
    /// </summary>
    public static AIBrainScript instance;

    /// <summary>
    /// The cap on every hand total here; CardsManager.CalculateCardPoints applies it only when
    /// asked.
    /// </summary>
    public const int MAX_HAND_POINTS = 80;
    /// <summary>
    /// Marks "no valid arrangement". Card points added on top of it only raise it, so such a result
    /// still loses every comparison with a real total.
    /// </summary>
    private const int NOT_VALID = 100000;

    /// <summary>
    /// One candidate meld over the normal cards, built by AddMelds.
    /// </summary>
    private class Meld
    {
        /// <summary>
        /// One bit per index into normalCards; two melds that share a bit cannot both be used.
        /// </summary>
        public int mask;
        public List<int> cardIndexes = new List<int>();
        public int jokers;
        /// <summary>
        /// The sum of the real cards' points only, since jokers add nothing.
        /// </summary>
        public int point;
        public bool isPure;
        public bool isSequence;
    }

    /// <summary>
    /// Working state of one inner ArrangeCards call, rebuilt on each call; BuildMelds, Search and
    /// GetFirstFreeCard all read normalCards.
    /// </summary>
    private List<CardData> normalCards;
    private List<Meld>[] meldsByFirstCard;
    /// <summary>
    /// Keyed by GetStateKey; it is valid only for the cards of the current call.
    /// </summary>
    private Dictionary<long, int> memo;
    /// <summary>
    /// The meld Search picked for each state, where null means the first free card stays unmelded;
    /// it is walked again to rebuild the groups.
    /// </summary>
    private Dictionary<long, Meld> choice;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Arranges the hand for the fewest points. With isRemoveCard the hand holds one card too many:
    /// each non-joker card is tried out and the one whose leaving gives the fewest points is handed
    /// back (between equal results the card worth more), with the groups and points of the rest.
    /// </summary>
    public void FindBestCardSequence(List<Card> cards, Action<List<List<Card>>, int, Card> callBackMethod, bool isRemoveCard)
    {
        List<Card> hand = new List<Card>(cards);
        List<List<Card>> bestGroups = null;
        int bestPoint = int.MaxValue;
        Card bestCardToRemove = null;

        if (isRemoveCard)
        {
            for (int i = 0; i < hand.Count; i++)
            {
                // Printed jokers and cards of the cut rank are never offered as the discard.
                if (CardsManager.IsJokerCard(hand[i].GetCardData()))
                {
                    continue;
                }

                List<Card> remainingCards = new List<Card>(hand);
                remainingCards.RemoveAt(i);
                int point;
                List<List<Card>> groups = ArrangeCards(remainingCards, out point);
                // The first card tried always wins, because the result is capped at 80 and so is
                // below int.MaxValue, so bestCardToRemove is never read while null. On a tie at 12
                // points, a king (10) is dropped before a 4.
                if (point < bestPoint || (point == bestPoint && CardsManager.GetCardPoint(hand[i].GetCardData()) > CardsManager.GetCardPoint(bestCardToRemove.GetCardData())))
                {
                    bestPoint = point;
                    bestGroups = groups;
                    bestCardToRemove = hand[i];
                }
            }
        }

        // This runs when isRemoveCard is false or every card is a joker; the whole hand is then
        // arranged and no card is handed back.
        if (bestGroups == null)
        {
            bestGroups = ArrangeCards(hand, out bestPoint);
        }

        if (callBackMethod != null)
        {
            callBackMethod(bestGroups, bestPoint, bestCardToRemove);
        }
    }

    /// <summary>
    /// The points a hand counts as it is grouped now: NORMAL groups count, melds count nothing, with
    /// the same pure sequence rules as above.
    /// </summary>
    public static int CalculateHandPoints(List<List<Card>> cardGroups)
    {
        int pureSequences = 0, sequences = 0;
        int allPoints = 0, normalPoints = 0, nonSequencePoints = 0;
        for (int i = 0; i < cardGroups.Count; i++)
        {
            // Passing false means no cap per group; only the total is capped.
            int groupPoints = CardsManager.CalculateCardPoints(cardGroups[i], false);
            allPoints += groupPoints;
            if (IsPureSequence(cardGroups[i]))
            {
                pureSequences++;
                sequences++;
            }
            else if (IsImPureSequence(cardGroups[i]))
            {
                sequences++;
                nonSequencePoints += groupPoints;
            }
            else
            {
                nonSequencePoints += groupPoints;
                if (!IsSet(cardGroups[i]))
                {
                    // Only groups that are neither a sequence nor a set add here.
                    normalPoints += groupPoints;
                }
            }
        }

        int points = allPoints;
        if (pureSequences > 0)
        {
            // Example: pure 5-6-7, a set of 9s (27) and a loose K (10) give one sequence, so 37
            // counts. Adding an impure sequence makes two, so only the 10 counts.
            points = (sequences >= 2) ? normalPoints : nonSequencePoints;
        }
        return Mathf.Min(points, MAX_HAND_POINTS);
    }

    public static bool IsPureSequence(List<Card> cards)
    {
        if (cards == null || cards.Count < 3)
        {
            return false;
        }

        List<int> ranks = new List<int>();
        for (int i = 0; i < cards.Count; i++)
        {
            CardData cardData = cards[i].GetCardData();
            // Only printed jokers are refused; a card of the cut rank stands here as its own rank.
            if (cardData.cardNumber == CardNumber.JOKER || cardData.cardIcon != cards[0].GetCardData().cardIcon)
            {
                return false;
            }
            ranks.Add((int)cardData.cardNumber);
        }
        return IsRun(ranks, 0);
    }

    /// <summary>
    /// A sequence whose gaps are filled by jokers; a pure sequence is not counted here.
    /// </summary>
    public static bool IsImPureSequence(List<Card> cards)
    {
        // A pure sequence is ruled out, so a group is never counted as both kinds.
        if (cards == null || cards.Count < 3 || IsPureSequence(cards))
        {
            return false;
        }

        int jokers = 0;
        List<int> ranks = new List<int>();
        CardIcon? cardIcon = null;
        for (int i = 0; i < cards.Count; i++)
        {
            CardData cardData = cards[i].GetCardData();
            // Here every card of the cut rank is taken as a joker, even one that would fit in its
            // own place.
            if (CardsManager.IsJokerCard(cardData))
            {
                jokers++;
                continue;
            }
            if (cardIcon != null && cardIcon != cardData.cardIcon)
            {
                return false;
            }
            cardIcon = cardData.cardIcon;
            ranks.Add((int)cardData.cardNumber);
        }
        // A group of jokers only leaves ranks empty, which IsRun accepts.
        return IsRun(ranks, jokers);
    }

    /// <summary>
    /// Three or four cards of one rank in different suits; jokers stand in for missing ones.
    /// </summary>
    public static bool IsSet(List<Card> cards)
    {
        if (cards == null || cards.Count < 3 || cards.Count > 4)
        {
            return false;
        }

        List<CardIcon> icons = new List<CardIcon>();
        CardNumber? cardNumber = null;
        for (int i = 0; i < cards.Count; i++)
        {
            CardData cardData = cards[i].GetCardData();
            if (CardsManager.IsJokerCard(cardData))
            {
                continue;
            }
            // Example: 7♠ 7♥ and a joker pass, but 7♠ 7♠ and a joker fail on the repeated suit.
            if ((cardNumber != null && cardNumber != cardData.cardNumber) || icons.Contains(cardData.cardIcon))
            {
                return false;
            }
            cardNumber = cardData.cardNumber;
            icons.Add(cardData.cardIcon);
        }
        // A group of jokers only is not a set.
        return icons.Count > 0;
    }

    /// <summary>
    /// Distinct ranks that, with the jokers filling the gaps, make one run; the ace may be low
    /// (A-2-3) or high (Q-K-A).
    /// </summary>
    private static bool IsRun(List<int> ranks, int jokers)
    {
        if (ranks.Count == 0)
        {
            return true;
        }

        // Two passes: the ace as 0 (below TWO), then as 13 (above KING, which is 12).
        for (int aceValue = 0; aceValue <= 13; aceValue += 13)
        {
            List<int> values = new List<int>();
            for (int i = 0; i < ranks.Count; i++)
            {
                values.Add(ranks[i] == (int)CardNumber.ACE ? aceValue : ranks[i]);
            }
            values.Sort();

            bool isDistinct = true;
            for (int i = 1; i < values.Count; i++)
            {
                if (values[i] == values[i - 1])
                {
                    isDistinct = false;
                }
            }

            // The empty places between lowest and highest must not outnumber the jokers. Example:
            // Q, K, A gives 0, 11, 12 on the first pass (10 gaps) and 11, 12, 13 on the second (0
            // gaps).
            if (isDistinct && (values[values.Count - 1] - values[0] + 1 - values.Count) <= jokers)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A card of the cut joker's rank is wild, but may also stand as itself (a pure sequence may
    /// hold it in its own place), so every choice of the wild cards kept as themselves is tried.
    /// </summary>
    private List<List<Card>> ArrangeCards(List<Card> hand, out int point)
    {
        // Only cut-rank cards can also stand as themselves; printed jokers are always jokers.
        List<Card> wildCards = hand.FindAll(card => CardsManager.IsJokerCard(card.GetCardData()) && card.GetCardData().cardNumber != CardNumber.JOKER);
        List<List<Card>> bestGroups = null;
        point = int.MaxValue;
        // Bit i set keeps wildCards[i] as a normal card; two wild cards give four tries.
        for (int keptAsItself = 0; keptAsItself < (1 << wildCards.Count); keptAsItself++)
        {
            List<Card> jokers = new List<Card>();
            List<Card> normals = new List<Card>();
            for (int i = 0; i < hand.Count; i++)
            {
                int wildIndex = wildCards.IndexOf(hand[i]);
                if (CardsManager.IsJokerCard(hand[i].GetCardData()) && (wildIndex < 0 || (keptAsItself & (1 << wildIndex)) == 0))
                    jokers.Add(hand[i]);
                else
                    normals.Add(hand[i]);
            }

            int groupsPoint;
            List<List<Card>> groups = ArrangeCards(normals, jokers, out groupsPoint);
            // A strict comparison means that on equal points the earlier try wins, and try 0
            // treats every wild card as a joker.
            if (groupsPoint < point)
            {
                point = groupsPoint;
                bestGroups = groups;
            }
        }
        return bestGroups;
    }

    private List<List<Card>> ArrangeCards(List<Card> normals, List<Card> jokers, out int point)
    {
        // This must come first, since BuildMelds and Search index these cards.
        normalCards = normals.ConvertAll(card => card.GetCardData());
        int totalPoints = 0;
        for (int i = 0; i < normalCards.Count; i++)
        {
            totalPoints += CardsManager.GetCardPoint(normalCards[i]);
        }

        BuildMelds(jokers.Count);
        // A fresh table each call, because state keys do not encode which cards are in play.
        memo = new Dictionary<long, int>();
        choice = new Dictionary<long, Meld>();
        int validPoints = Search(0, jokers.Count, false, 0);

        Meld bestPureSequence = null;
        for (int i = 0; i < meldsByFirstCard.Length; i++)
        {
            foreach (Meld meld in meldsByFirstCard[i])
            {
                // The pure sequence worth the most points leaves the fewest when melded alone.
                if (meld.isPure && (bestPureSequence == null || meld.point > bestPureSequence.point))
                {
                    bestPureSequence = meld;
                }
            }
        }
        int pureOnlyPoints = bestPureSequence == null ? NOT_VALID : totalPoints - bestPureSequence.point;

        List<Meld> melds = new List<Meld>();
        // There are three candidates: the fully valid hand, the pure sequence alone, or every card
        // counted. Ties favour the first and then the second, and a NOT_VALID result never beats
        // the real total.
        if (validPoints <= pureOnlyPoints && validPoints <= totalPoints)
        {
            point = validPoints;
            long state = GetStateKey(0, jokers.Count, false, 0);
            int mask = 0, jokersLeft = jokers.Count, sequences = 0;
            bool hasPure = false;
            // Follows Search's choices from the start state; the walk stops at the state with
            // every card used, which Search never records.
            while (choice.ContainsKey(state))
            {
                Meld meld = choice[state];
                int first = GetFirstFreeCard(mask);
                if (meld == null)
                {
                    // A null choice means the first free card stays unmelded.
                    mask |= 1 << first;
                }
                else
                {
                    melds.Add(meld);
                    mask |= meld.mask;
                    jokersLeft -= meld.jokers;
                    hasPure |= meld.isPure;
                    // This uses the same cap of 2 as Search, so the keys match the recorded ones.
                    sequences = Math.Min(2, sequences + (meld.isSequence ? 1 : 0));
                }
                state = GetStateKey(mask, jokersLeft, hasPure, sequences);
            }
        }
        else if (pureOnlyPoints <= totalPoints)
        {
            point = pureOnlyPoints;
            melds.Add(bestPureSequence);
        }
        else
        {
            point = totalPoints;
        }
        point = Mathf.Min(point, MAX_HAND_POINTS);

        List<List<Card>> groups = new List<List<Card>>();
        int usedMask = 0, usedJokers = 0;
        foreach (Meld meld in melds)
        {
            List<Card> group = new List<Card>();
            foreach (int index in meld.cardIndexes)
            {
                group.Add(normals[index]);
            }
            for (int j = 0; j < meld.jokers; j++)
            {
                // Jokers are handed out in list order, since any joker fills any gap.
                group.Add(jokers[usedJokers++]);
            }
            usedMask |= meld.mask;
            groups.Add(group);
        }

        List<Card> unmeldedCards = new List<Card>();
        for (int i = 0; i < normals.Count; i++)
        {
            if ((usedMask & (1 << i)) == 0)
            {
                unmeldedCards.Add(normals[i]);
            }
        }
        for (int j = usedJokers; j < jokers.Count; j++)
        {
            unmeldedCards.Add(jokers[j]);
        }
        // All leftovers, normal cards and spare jokers alike, form one last group, which is left
        // out when everything is melded.
        if (unmeldedCards.Count > 0)
        {
            groups.Add(unmeldedCards);
        }
        return groups;
    }

    /// <summary>
    /// Every sequence and set the cards can make with up to the given jokers, filed under the
    /// meld's first card. With two decks, each copy of a card makes its own melds.
    /// </summary>
    private void BuildMelds(int jokerCount)
    {
        // Melds are filed by their lowest card index, because Search only extends from the first
        // free card and so meets each meld at exactly one point.
        meldsByFirstCard = new List<Meld>[normalCards.Count];
        for (int i = 0; i < normalCards.Count; i++)
        {
            meldsByFirstCard[i] = new List<Meld>();
        }

        // CardIcon.JOKER serves as the number of real suits.
        for (int icon = 0; icon < (int)CardIcon.JOKER; icon++)
        {
            // Rank 13 is the ace again, above the king.
            List<int>[] cardsByRank = new List<int>[14];
            for (int rank = 0; rank < 14; rank++)
            {
                cardsByRank[rank] = new List<int>();
            }
            for (int i = 0; i < normalCards.Count; i++)
            {
                if ((int)normalCards[i].cardIcon == icon)
                {
                    cardsByRank[(int)normalCards[i].cardNumber].Add(i);
                }
            }
            // The ace's list is shared, so one ace can end a run as A-2-3 or as Q-K-A.
            cardsByRank[13] = cardsByRank[0];

            // Windows start at most at index 11 (the queen), so Q-K-A is the highest.
            for (int start = 0; start < 12; start++)
            {
                int missing = 0;
                // A window holds at most 13 ranks, so the ace never sits at both ends.
                for (int end = start; end < 14 && end - start < 13; end++)
                {
                    if (cardsByRank[end].Count == 0)
                    {
                        missing++;
                    }
                    // Widening only adds gaps, so a window with too many gaps ends its start.
                    if (missing > jokerCount)
                    {
                        break;
                    }
                    // At least three ranks and at least one real card are needed. Example: hearts
                    // 4 and 6 with one joker give 4-joker-6 (missing 1).
                    if (end - start >= 2 && missing < end - start + 1)
                    {
                        List<List<int>> choices = new List<List<int>>();
                        for (int rank = start; rank <= end; rank++)
                        {
                            if (cardsByRank[rank].Count > 0)
                            {
                                choices.Add(cardsByRank[rank]);
                            }
                        }
                        // The empty places become the meld's joker count, so a meld is pure only
                        // when none is missing.
                        AddMelds(choices, missing, true);
                    }
                }
            }
        }

        for (int rank = 0; rank < 13; rank++)
        {
            List<List<int>> cardsByIcon = new List<List<int>>();
            for (int icon = 0; icon < (int)CardIcon.JOKER; icon++)
            {
                List<int> sameCards = new List<int>();
                for (int i = 0; i < normalCards.Count; i++)
                {
                    if ((int)normalCards[i].cardNumber == rank && (int)normalCards[i].cardIcon == icon)
                    {
                        sameCards.Add(i);
                    }
                }
                if (sameCards.Count > 0)
                {
                    cardsByIcon.Add(sameCards);
                }
            }

            // Every choice of suits, one card each, filled up to three with jokers.
            for (int subset = 1; subset < (1 << cardsByIcon.Count); subset++)
            {
                // One list per chosen suit, each holding the copies of that card.
                List<List<int>> choices = new List<List<int>>();
                for (int i = 0; i < cardsByIcon.Count; i++)
                {
                    if ((subset & (1 << i)) != 0)
                    {
                        choices.Add(cardsByIcon[i]);
                    }
                }
                // Jokers only fill up to three. Example: 9♠ 9♥ needs 1 joker, while four suits
                // need none and never take a fifth card.
                int jokersNeeded = Math.Max(0, 3 - choices.Count);
                if (jokersNeeded <= jokerCount)
                {
                    AddMelds(choices, jokersNeeded, false);
                }
            }
        }
    }

    /// <summary>
    /// Builds the cartesian product, one card from each list. picked is one shared buffer, copied
    /// at each leaf.
    /// </summary>
    private void AddMelds(List<List<int>> choices, int jokers, bool isSequence, int index = 0, List<int> picked = null)
    {
        picked = picked ?? new List<int>();
        if (index == choices.Count)
        {
            Meld meld = new Meld
            {
                cardIndexes = new List<int>(picked),
                jokers = jokers,
                isPure = isSequence && jokers == 0,
                isSequence = isSequence
            };
            foreach (int cardIndex in picked)
            {
                meld.mask |= 1 << cardIndex;
                meld.point += CardsManager.GetCardPoint(normalCards[cardIndex]);
            }
            // The lowest index among the picked cards decides where the meld is filed.
            meldsByFirstCard[picked.Min()].Add(meld);
            return;
        }

        foreach (int cardIndex in choices[index])
        {
            picked.Add(cardIndex);
            AddMelds(choices, jokers, isSequence, index + 1, picked);
            picked.RemoveAt(picked.Count - 1);
        }
    }

    private int GetFirstFreeCard(int mask)
    {
        for (int i = 0; i < normalCards.Count; i++)
        {
            if ((mask & (1 << i)) == 0)
            {
                return i;
            }
        }
        // -1 once every normal card is used, which ends Search.
        return -1;
    }

    private long GetStateKey(int mask, int jokersLeft, bool hasPure, int sequences)
    {
        // sequences sits in bits 0-1, hasPure in bit 2, jokersLeft in bits 3-7 and the mask from
        // bit 8. Example: mask 101, 2 jokers, pure, 1 sequence gives 1280+16+4+1 = 1301.
        return ((long)mask << 8) | ((long)jokersLeft << 3) | ((hasPure ? 1L : 0L) << 2) | (long)sequences;
    }

    /// <summary>
    /// The fewest points the free cards can leave in a valid hand (NOT_VALID if none is): the first
    /// free card is either left unmelded or goes into one of the melds it starts.
    /// </summary>
    private int Search(int mask, int jokersLeft, bool hasPure, int sequences)
    {
        int first = GetFirstFreeCard(mask);
        if (first < 0)
        {
            // A hand is valid only with a pure sequence and at least two sequences in all; spare
            // jokers count nothing.
            return (hasPure && sequences >= 2) ? 0 : NOT_VALID;
        }

        long state = GetStateKey(mask, jokersLeft, hasPure, sequences);
        if (memo.ContainsKey(state))
        {
            return memo[state];
        }

        // The default leaves the first free card unmelded and pays its points.
        int best = CardsManager.GetCardPoint(normalCards[first]) + Search(mask | (1 << first), jokersLeft, hasPure, sequences);
        Meld bestMeld = null;
        foreach (Meld meld in meldsByFirstCard[first])
        {
            // A meld is skipped if it reuses a card or needs more jokers than remain.
            if ((meld.mask & mask) != 0 || meld.jokers > jokersLeft)
            {
                continue;
            }
            // A pure meld sets hasPure, and any sequence raises the count, capped at 2 to keep the
            // states few.
            int points = Search(mask | meld.mask, jokersLeft - meld.jokers, hasPure || meld.isPure, Math.Min(2, sequences + (meld.isSequence ? 1 : 0)));
            // A strict comparison means that on equal points the card stays unmelded.
            if (points < best)
            {
                best = points;
                bestMeld = meld;
            }
        }

        memo[state] = best;
        choice[state] = bestMeld;
        return best;
    }
}
