/*
 * Groups one player's id, name, profile sprite and scene object; Serializable lets Unity edit it
 * in the Inspector.
 */
using UnityEngine;
[System.Serializable]
public class PLayer_data_7updown
{
    public string userid;
    public string name;
    public Sprite profile;
    public GameObject game_object;
}
