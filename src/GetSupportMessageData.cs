/*
 * Serializable data holder pairing a user id with a game string.
 */
using UnityEngine;

[System.Serializable]
public class GetSupportMessageData
{
    public string userId;
    public string game;
}
