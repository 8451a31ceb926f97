using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One request of WebServices: what is sent, where, and who hears the answer.
/// </summary>
public class APIRequests
{
    public byte[] pdata;
    public string postdata;
    public WWWForm form;
    public string url;
    public RequestType requestCode;
    public Action<RequestType, string, bool, string> callbackMethod;
    public Action<float, RequestType> progressCallBackMethod;
    public bool isShowErrorMessage;
    public int retryCount;
    public IEnumerator requestMethod;
}
