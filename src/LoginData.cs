/*
 * Plain data holder for login credentials, device id and login type.
 */
using UnityEngine;

public class LoginData
{
    public string password;
    public string email;
    public string LoginType;
    public string deviceId;


}
