/*
 * Two plain serializable classes with public fields and no behavior; a field-mapping serializer
 * uses these names as keys.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

[System.Serializable]
public class JoiningRequestData
{
    public string roomId;
    public string players;
    public int gameOrpoint;
    public string value;
    public string pointvalue;
    public string userId;
    public string coins;
    public string userName;
    public string valueType;
    public string gameType;
    public string valueSubType;
    public string ispractice;
    public string adminCommission;
}


/// <summary>
/// Shares roomId, players, value and userId with JoiningRequestData but is a separate type, so
/// changing one leaves the other as is.
/// </summary>
[System.Serializable]
public class JoinPrivateTableData
{
    public string roomId;
    public string players;
    public string value;
    public string userId;
    public string tableId;
    public string privateName;
    public string privateAvatarIndex;
}
