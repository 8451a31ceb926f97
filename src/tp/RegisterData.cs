/*
 * Serializable shapes for a server reply: a success flag, token, payment link and error text
 * wrapping a nested Data record with the player's profile, game counts and settings.
 */
using UnityEngine;

namespace tp
{
[System.Serializable]
public class Data
{
    public int avtarId;
    public int totalGamesPlayed;
    public int won;
    public int loss;
    public int music;
    public int sound;
    public int vibration;
    public float amount;
    public int isLogin;
    public string _id;
    public string name;
    public string email;
    public string mobile;
    public string password;
    public string deviceId;
    public string paymentpaymentLink;
}

[System.Serializable]
public class RegisterData
{
    public bool success;
    public string token;
    public Data data;
    public string paymentLink;
    public string error = "Something Went Wrong";
}
}
