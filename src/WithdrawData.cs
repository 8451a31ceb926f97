/*
 * Serializable fields of a withdrawal request, every one a string.
 */
using System;
using UnityEngine;
[Serializable]
public class WithdrawData
{
    public string userId;
    public string withdrawAmount;
    public string userMobileNo;
    public string paymentType;
    public string orderId;
}
