/*
 * Sends the game's HTTP requests and downloads images from one object kept across scene loads.
 * SendRequest packs a request code and JSON body into an APIRequests record and looks up its URL,
 * and SendRequestToServer starts WaitForServerResponse, which posts it with the x-access-token
 * header and returns the body to the caller's callback. The token field is shared by all requests
 * and can be replaced from the server through GetToken. The image helpers turn downloaded data
 * into a Texture2D or a Sprite and pass it to a callback, or null on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WebServices : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to wake; later copies destroy their own GameObject, and the kept
    /// one survives scene loads.
    /// </summary>
    public static WebServices instance;
    /// <summary>
    /// Sent as x-access-token on every request; GetToken replaces it from prefs and then from the
    /// server.
    /// </summary>
    string token = "YOUR_API_TOKEN";

    void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// The POST's answer is only logged, and no callback is offered.
    /// </summary>
    public void ClosePreviousTableSessions(string[] tableIds,string url) {
        StartCoroutine(WaitAndClosePreviousTableSessions(tableIds, url));
    }

    public void DownloadImage(string imageUrl,string imageName, Action<Texture2D> callBackMathod) {
        Debug.LogError("Player Image = " + imageUrl);
        StartCoroutine(WaitAndDownloadImage(imageUrl, imageName, callBackMathod));
    }

    /// <summary>
    /// Without network reachability the callback gets null at once, with the same image name as on
    /// a failed download.
    /// </summary>
    public void DownloadImage_banner(string imageUrl, string imageName, Action<Sprite,string> callBackMathod)
    {
       if(IsInternetAvailable())
        StartCoroutine(WaitAndDownloadImage_banner(imageUrl, imageName, callBackMathod));
      else
                callBackMathod?.Invoke(null, imageName);

    }
    
    /// <summary>
    /// On success the image is copied into an RGBA32 texture and wrapped in a sprite with a centred
    /// pivot at 100 pixels per unit, named imageName; otherwise the callback gets null. The
    /// callback always receives imageName, so a caller can match replies to requests.
    /// </summary>
    public IEnumerator WaitAndDownloadImage_banner(string imageUrl, string imageName, Action<Sprite,string> callBackMathod)
    {
        Debug.Log("download profile image " + imageUrl);
        WWW www = new WWW(imageUrl);
        yield return www;
        Texture2D downloaded = www.texture;
        if (downloaded != null)
        {
            Debug.LogError("banner_size w = " + downloaded.width);
            Debug.LogError("banner_size h = " + downloaded.height);
            Texture2D texture = new Texture2D(downloaded.width, downloaded.height, TextureFormat.RGBA32, false);
            // Only the size of this first texture is used, so it is destroyed before the data is
            // loaded into the new one.
            Destroy(downloaded);
                www.LoadImageIntoTexture(texture);
                Rect rec = new Rect(0, 0, texture.width, texture.height);
                Sprite spriteToUse = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f), 100);
                spriteToUse.name = imageName;
            if (callBackMathod != null)
            {
                callBackMathod(spriteToUse, imageName);
            }
            www.Dispose();
        }
            else
            {
                if (callBackMathod != null)
                {
                    callBackMathod(null, imageName);
                }
                www.Dispose();
            }
    }
    public  string GetHeaderToken() {
        return token;
    }

    /// <summary>
    /// Loads the saved token first, so requests sent before the reply use it, then asks for a new
    /// one; the reply replaces and saves the token only when the body parses with status true. An
    /// error string from the failure paths, such as retry exceeded, leaves the token as it was.
    /// </summary>
    void GetToken() {
        string tokenKey = PlayerPrefsData.GetString(PrefsKey.Token);
        if (tokenKey.Length >= 0) {
            token = tokenKey;
        }
        SendRequest(RequestType.GetApiToken, "{}", false, false, (requestType, serverResponse, isShowErrorMessage, errorMessage) =>
        {
            if (requestType == RequestType.GetApiToken && errorMessage.Length <= 0) {
                if (serverResponse.Length > 0) {
                    var jsonData = LitJson.JsonMapper.ToObject(serverResponse);
                    if (jsonData["status"].Equals((LitJson.JsonData)true)) {
                        token = jsonData["data"].ToString();
                        PlayerPrefsData.SaveData(PrefsKey.Token, token);
                        Debug.Log("Token Updated");
                    }
                }
            }
        });
    }

    /// <summary>
    /// Checks only the device's reachability setting; a reachable network can still fail to reach
    /// the server.
    /// </summary>
    public bool IsInternetAvailable() {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// requestCode indexes GameConstants.GAME_URLS, so each RequestType value needs a URL at its
    /// position. The body is encoded as ASCII, so characters outside ASCII become '?', and a null
    /// or empty body sends no raw data. A non-null formdata is posted as a form instead of the JSON
    /// body.
    /// </summary>
    public void SendRequest(RequestType requestCode, string requestData,bool isShowErrorMessage,bool isRetry, Action<RequestType,string,bool,string> callbackMethod = null,Action<float,RequestType> progressCallBackMethod = null,WWWForm formdata=null) {
        APIRequests request = new APIRequests();
        request.postdata = requestData;
        request.form = formdata;
        if (string.IsNullOrEmpty(requestData)) {
            request.pdata = null;
        }
        else
        {
            request.pdata = System.Text.Encoding.ASCII.GetBytes(requestData.ToCharArray());
        }
        request.url = GameConstants.GAME_URLS[(int)requestCode];
        request.requestCode = requestCode;
        request.callbackMethod = callbackMethod;
        request.isShowErrorMessage = isShowErrorMessage;
        request.progressCallBackMethod = progressCallBackMethod;
        if (isRetry) {
            request.retryCount = 0;
        }
        else {
            request.retryCount = 0;
        }
        Debug.Log("Calling API sending data requestCode = "+ request.requestCode +"  data = "+requestData+"  url = "+request.url);
        SendRequestToServer(request);
    }

    private void OnDestroy()
    {
        Debug.LogError("destroy webservice calling ");
    }

    /// <summary>
    /// Allows one attempt per request: the first pass raises retryCount to 1 and starts
    /// WaitForServerResponse, and any later pass with the same request reports "Retry count
    /// exceeded" to the callback, or logs when there is none.
    /// </summary>
    void SendRequestToServer(APIRequests request) {

        if (request.retryCount < 1) {
            request.retryCount = request.retryCount + 1;
            // The coroutine is kept on the request so a timeout can stop it.
            request.requestMethod = WaitForServerResponse(request);
            StartCoroutine(request.requestMethod);
        }
        else {
            Debug.Log("API retry count exceeded api code = "+request.requestCode);
            if (request.callbackMethod == null) {
                Debug.LogError("Call back method is null ");
                return;
            }
            request.callbackMethod((RequestType)request.requestCode, "", request.isShowErrorMessage, "Retry count exceeded");
        }
    }

    /// <summary>
    /// Posts the table ids and this user's id as JSON with the token header through the WWW class.
    /// </summary>
    IEnumerator WaitAndClosePreviousTableSessions(string[] tableIds,string url) {
        Dictionary<string, string> headers = new Dictionary<string, string>
        {
            { "Content-Type", "application/json" }
        };
        headers.Add("x-access-token", token ?? "");

        PreviousTableSessionData data = new PreviousTableSessionData();
        data.tableIds = tableIds;
        data.userId =  GlobalGameManager.USER_ID+"";
        string postData =LitJson.JsonMapper.ToJson(data);
        Debug.LogError("Closing other device session =" + postData+"  url = "+url);

        WWW www = new WWW(url, System.Text.Encoding.ASCII.GetBytes(postData.ToCharArray()), headers);
        yield return www;
        Debug.LogError("Left other table response found = " + www.text);
    }

    /// <summary>
    /// Copies the download into an RGB24 texture, which has no alpha channel, and names it
    /// imageName; a missing texture gives the callback null.
    /// </summary>
    IEnumerator WaitAndDownloadImage(string imageUrl,string imageName, Action<Texture2D> callBackMathod) {
        WWW www = new WWW(imageUrl);
        yield return www;
        if (www.texture == null) {
            Debug.LogError("Error while downloading opponent profile picture ...");
            if (callBackMathod != null) {
                callBackMathod(null);
            }
        }
        else {
            Texture2D tex = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(tex);
            tex.name = imageName;
            if (callBackMathod != null) {
                callBackMathod(tex);
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Waits 40 seconds for SetKycDetails and 15 for other requests, then stops the request's
    /// coroutine and hands the request back to SendRequestToServer, where a retryCount of 1 ends in
    /// the "Retry count exceeded" callback instead of a second send.
    /// </summary>
    IEnumerator WaitForAPIResponse(APIRequests request) {
        if (request.requestCode == RequestType.SetKycDetails)
        {
            yield return new WaitForSeconds(40f);
        }
        else
        {
            yield return new WaitForSeconds(15f);
        }
        Debug.LogError("API Response not Found within = "+ 15f + "  sending request again requestCode = "+request.requestCode);
        StopCoroutine(request.requestMethod);
        SendRequestToServer(request);
    }

    /// <summary>
    /// Without reachability it waits 2 seconds and reports "Internet Connection not available."
    /// only when isShowErrorMessage is set; otherwise the caller hears nothing. Online it POSTs the
    /// form or the raw JSON with the token header, then passes the response body with an empty
    /// error string whatever the HTTP status, and disposes the request.
    /// </summary>
    IEnumerator WaitForServerResponse(APIRequests request) {
        if (!IsInternetAvailable()) {
            yield return new WaitForSeconds(2);
            if (request.isShowErrorMessage)
            {
                request.callbackMethod?.Invoke((RequestType)request.requestCode, "", request.isShowErrorMessage, "Internet Connection not available.");
            }
            yield break;
        }
        Dictionary<string, string> headers = new Dictionary<string, string>
        {
           { "Content-Type", "application/json" }
        };
        headers.Add("x-access-token", token ?? "");
        headers.Add("Access-Control-Allow-Origin", "*");
        UnityEngine.Networking.UploadHandlerRaw uploadHandlerRaw = new UnityEngine.Networking.UploadHandlerRaw(request.pdata);
        uploadHandlerRaw.contentType = "application/json";

        UnityEngine.Networking.UnityWebRequest req2;
        if (request.form != null)
        {
            // UnityWebRequest.Post with a WWWForm supplies its own form body and content type, so
            // the JSON upload handler is left out.
            req2 = UnityEngine.Networking.UnityWebRequest.Post(request.url, request.form);
        }
        else
        {
            req2 = new UnityEngine.Networking.UnityWebRequest(request.url, "POST", new UnityEngine.Networking.DownloadHandlerBuffer(), uploadHandlerRaw);
        }
        req2.SetRequestHeader("Access-Control-Allow-Origin", "*");
        req2.SetRequestHeader("x-access-token", token ?? "");
        request.progressCallBackMethod = null;
        Debug.Log("sending request from null prograce ");
        yield return req2.SendWebRequest();
        if (request.progressCallBackMethod != null)
        {
            request.progressCallBackMethod(req2.downloadProgress, (RequestType)request.requestCode);
        }
        Debug.Log("Response Found requestCode = " + (RequestType)request.requestCode + "    data = " + req2.downloadHandler.text);

        if (request.callbackMethod!=null)
        {
            request.callbackMethod((RequestType)request.requestCode, req2.downloadHandler.text, request.isShowErrorMessage, "");
        }
        req2.Dispose();
    }
}
