// Stand-in for UnityEngine.WWW (the legacy downloader; like Unity's, it runs on a UnityWebRequest),
// UnityEngine.WWWForm and UnityEngine.AssetBundle. A bundle is the stand-in server's component data
// {"assets":{"name":["ComponentType",...]}}; LoadAsset builds that prefab (Scenery.Prefab).
// Not Unity's code; written from how src/ uses it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine.Networking;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// Each WWW sends its UnityWebRequest in its constructor and reads all of its state from
        /// that request. WWWForm supplies the body and content type for Post, and assetBundle
        /// parses the downloaded bytes once and keeps the bundle.
        /// </summary>
        readonly UnityWebRequest request;
        AssetBundle bundle;

        public WWW(string url) : this(UnityWebRequest.Get(url)) { }
        public WWW(string url, WWWForm form) : this(UnityWebRequest.Post(url, form)) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var upload = postData == null ? null : new UploadHandlerRaw(postData) { contentType = "application/x-www-form-urlencoded" };
            request = new UnityWebRequest(url, postData == null ? "GET" : "POST", new DownloadHandlerBuffer(), upload);
            if (headers != null) foreach (var h in headers) request.SetRequestHeader(h.Key, h.Value);
            request.SendWebRequest();
        }

        WWW(UnityWebRequest request) { this.request = request; request.SendWebRequest(); }

        /// <summary>No cache in the stand-in: always downloads.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

        public override bool keepWaiting => !isDone;
        public bool isDone => request.isDone;
        public float progress => request.downloadProgress;
        public string text => isDone ? request.downloadHandler.text : "";

        /// <summary>null while running or on success; "404 Not Found" on an HTTP error; the network error otherwise.</summary>
        public string error => !isDone ? null
            : request.isNetworkError ? request.error
            : request.responseCode >= 400 ? $"{request.responseCode} {request.reason}" : null;

        /// <summary>A new texture from the downloaded image each time; null if the data is not a PNG/JPEG.</summary>
        public Texture2D texture
        {
            // Before the download ends this gives null, whereas Unity's WWW gives a new 2x2
            // Texture2D.
            get
            {
                var t = new Texture2D(2, 2);
                return isDone && t.LoadImage(request.downloadHandler.data) ? t : null;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (isDone && texture != null) texture.LoadImage(request.downloadHandler.data);
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (!isDone) { Debug.LogError("WWW.assetBundle: the download is not finished"); return null; }
                return bundle ??= AssetBundle.FromData(request.downloadHandler.data, request.url);
            }
        }

        public void Dispose() => request.Dispose();
    }

    public sealed partial class WWWForm
    {
        readonly List<(string name, byte[] value, string fileName, string type)> parts = new List<(string, byte[], string, string)>();
        readonly string boundary = new string(Enumerable.Range(0, 40).Select(_ => "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz"[System.Random.Shared.Next(62)]).ToArray());
        bool containsFiles;

        public void AddField(string fieldName, string value)
            => parts.Add((fieldName, Encoding.UTF8.GetBytes(value), null, "text/plain; charset=\"utf-8\""));

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));

        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, null, null);

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            containsFiles = true;
            bool png = contents != null && contents.Length > 8 && contents[0] == 0x89 && contents[1] == 'P' && contents[2] == 'N' && contents[3] == 'G';
            parts.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + (png ? ".png" : ".dat"),
                       mimeType ?? (png ? "image/png" : "application/octet-stream")));
        }

        internal string contentType => containsFiles
            ? "multipart/form-data; boundary=\"" + boundary + "\""
            : "application/x-www-form-urlencoded";

        /// <summary>The body: url-encoded fields, or multipart/form-data once binary data was added.</summary>
        public byte[] data
        {
            get
            {
                if (!containsFiles)
                    return Encoding.UTF8.GetBytes(string.Join("&", parts.Select(p =>
                        WebUtility.UrlEncode(p.name) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(p.value)))));
                var body = new MemoryStream();
                void Write(string s) { var b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); }
                foreach (var p in parts)
                {
                    Write("--" + boundary + "\r\nContent-Type: " + p.type + "\r\nContent-Disposition: form-data; name=\"" + p.name + "\""
                          + (p.fileName != null ? "; filename=\"" + p.fileName + "\"" : "") + "\r\n\r\n");
                    body.Write(p.value, 0, p.value.Length);
                    Write("\r\n");
                }
                Write("--" + boundary + "--\r\n");
                return body.ToArray();
            }
        }
    }

    public sealed partial class AssetBundle : Object
    {
        readonly Dictionary<string, string[]> assets = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        bool unloaded;

        /// <summary>The bundle from the stand-in server's JSON; null (with Unity's kind of error) if it is not one.</summary>
        internal static AssetBundle FromData(byte[] data, string source)
        {
            try
            {
                var json = JObject.Parse(Encoding.UTF8.GetString(data ?? new byte[0]));
                if (json["assets"] is JObject list)
                {
                    var bundle = new AssetBundle { name = source };
                    foreach (var p in list.Properties())
                        bundle.assets[p.Name] = (p.Value as JArray)?.Select(t => (string)t).ToArray() ?? new string[0];
                    return bundle;
                }
            }
            catch (Newtonsoft.Json.JsonException) { }
            Debug.LogError($"The AssetBundle '{source}' could not be loaded because it is not a valid AssetBundle.");
            return null;
        }

        public Object LoadAsset(string name)
        {
            // A null name logs an error and gives null here, whereas Unity throws for a null asset
            // name.
            if (unloaded || name == null || !assets.TryGetValue(name, out var types))
            {
                Debug.LogError($"Unable to load asset '{name}' from AssetBundle '{this.name}'");
                return null;
            }
            if (!loaded.TryGetValue(name, out var prefab) || IsNull(prefab)) loaded[name] = prefab = Scenery.Prefab(name, types);
            return prefab;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            if (unloadAllLoadedObjects) foreach (var go in loaded.Values) Player.DestroyNow(go);
        }
    }
}
