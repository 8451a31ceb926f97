/*
 * A serializable record that pairs a user id and name with a profile sprite and scene object.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PLayer_data_andar_bahar
{
    public string userid;
    public string name;
    public Sprite profile;
    public GameObject game_object;
}
