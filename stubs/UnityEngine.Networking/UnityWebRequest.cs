// Stand-in for UnityEngine.Networking: UnityWebRequest, its async operation, download and upload
// handlers, and UnityWebRequestTexture. Real HTTP through StandInUrl's rule; the answer lands on the
// frame pump's thread, as in Unity. Not Unity's code; written from how src/ uses it.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Holds headers until SendWebRequest hands them, with the method, URL and upload bytes, to
        /// a Transfer. Finish then sets the code, the error and the whole body in one step, just
        /// before isDone turns true.
        /// </summary>
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        Transfer transfer;

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method;
            this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public Uri uri => Uri.TryCreate(url, UriKind.Absolute, out var u) ? u : null;
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }

        public bool isDone { get; private set; }
        public long responseCode { get; private set; }
        /// <summary>null on success; "HTTP/1.1 404 Not Found" on an HTTP error; the network error otherwise.</summary>
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public float downloadProgress => isDone ? 1f : transfer?.Progress ?? 0f;
        internal string reason => transfer?.Reason ?? "";

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null);

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var upload = new UploadHandlerRaw(formData?.data) { contentType = formData?.contentType };
            return new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), upload);
        }

        /// <summary>
        /// A null or empty name is accepted here, whereas Unity throws ArgumentException for it.
        /// </summary>
        public void SetRequestHeader(string name, string value)
        {
            headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (transfer != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its properties cannot be modified");
            transfer = Transfer.Start(method ?? "GET", url, uploadHandler?.data, uploadHandler?.contentType, headers, Finish);
            return new UnityWebRequestAsyncOperation(this);
        }

        void Finish(Transfer t)
        {
            responseCode = t.Code;
            if (t.NetworkError != null) { isNetworkError = true; error = t.NetworkError; }
            else if (t.Code >= 400) { isHttpError = true; error = $"HTTP/1.1 {t.Code} {t.Reason}"; }
            downloadHandler?.Receive(t.Body);
            isDone = true;
        }

        /// <summary>
        /// Only an unfinished transfer is aborted, and the handlers keep their data. Unity by
        /// default disposes the download and upload handlers as well.
        /// </summary>
        public void Dispose()
        {
            if (transfer != null && !isDone) transfer.Abort();
        }
    }

    public sealed partial class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
            doneCheck = () => request.isDone;
            progressCheck = () => request.downloadProgress;
        }

        public UnityWebRequest webRequest { get; }
    }

    public partial class DownloadHandler
    {
        byte[] bytes;
        internal virtual void Receive(byte[] data) => bytes = data;
        public byte[] data => bytes;
        public string text => bytes == null ? "" : new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
    }

    public sealed partial class DownloadHandlerBuffer : DownloadHandler { }

    public sealed partial class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D decoded;

        /// <summary>The downloaded image (size read from its PNG/JPEG header); null if it is not one.</summary>
        public Texture2D texture
        {
            get
            {
                if (decoded == null && data != null)
                {
                    var t = new Texture2D(2, 2);
                    if (t.LoadImage(data)) decoded = t;
                }
                return decoded;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            if (www == null) throw new NullReferenceException("Cannot get content from a null UnityWebRequest object");
            if (!www.isDone) throw new InvalidOperationException("Cannot get content from an unfinished UnityWebRequest object");
            if (www.error != null) throw new InvalidOperationException(www.error);
            return (www.downloadHandler as DownloadHandlerTexture)?.texture;
        }
    }

    public partial class UploadHandler
    {
        internal byte[] data;
        public string contentType { get; set; }
    }

    public sealed partial class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public static partial class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerTexture(), null);
    }
}
