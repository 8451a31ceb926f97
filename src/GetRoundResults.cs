/*
 * Serializable data holder pairing a user id with a table id, both strings.
 */
using UnityEngine;

[System.Serializable]
public class GetRoundResults
{
	public string userId;
    public string tableId;
}
