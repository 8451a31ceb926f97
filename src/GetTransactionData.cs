/*
 * Serializable data holder whose only field is a user id string.
 */
using UnityEngine;

[System.Serializable]
public class GetTransactionData 
{
    public string userId;
}
