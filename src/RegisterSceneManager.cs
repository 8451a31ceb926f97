/*
 * Declares the registration screen states (none, sign-up and login) and RegistrationData, a plain
 * holder of account, contact, referral, club and device fields, all kept as strings.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public enum RegistrationScreen
{
    NONE,
    SIGN_UP,
    LOGIN,
}

public class RegistrationData
{
    public string userName;
    public string name;
    public string email;
    public string mobile;
    public string countryName;
    public string password;
    public string registrationType;
    public string deviceId;
    public string socialId;
    public string referalCode;
    public string deviceName;
    public string deviceOs;
    public string deviceRam;
    public string deviceModel;
    public string deviceProcessor;
    public string club_id;
}
