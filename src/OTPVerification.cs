/*
 * Holds a mobile number and a one-time code as two public strings.
 */
using UnityEngine;

public class OTPVerification
{
    public string mobile;
    public string otp;
}
