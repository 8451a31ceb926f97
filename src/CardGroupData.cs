/*
 * Serializable list of card group types with a total group point value.
 */
using System.Collections.Generic;
[System.Serializable]
public class CardGroupData
{
    public List<CardsGroupType> cardGroupType;
    public int totalCardGroupPoint;
}
