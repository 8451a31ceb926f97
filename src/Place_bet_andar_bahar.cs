/*
 * Serializable bet fields, all strings: table, amount, bet type and user.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Place_bet_andar_bahar
{
    public string tableId;
    public string betamt;
    public string bettype;
    public string userId;
}
