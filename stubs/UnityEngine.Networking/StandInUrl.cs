// Stand-in networking core (no Unity counterpart): the one URL rule that points every address the
// code names at this machine (GAME_SERVER), and the HTTP transfer that UnityWebRequest and WWW share:
// one HttpClient on a background task, the answer handed to the code on the frame pump's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine.Networking
{
    public static partial class StandInUrl
    {
        /// <summary>
        /// Scheme and host become GAME_SERVER's (default http://127.0.0.1); an explicit port is kept, a URL
        /// without one gets GAME_SERVER's port (3000 if it names none). Path and query are kept.
        /// file: URLs and other schemes are left alone.
        /// </summary>
        public static string Map(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return url;
            if (!Split(url.Trim(), out var scheme, out _, out var port, out var rest)) return url;
            if (scheme != null && !IsWeb(scheme)) return url;
            var server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrWhiteSpace(server)) server = "http://127.0.0.1";
            Split(server.Trim(), out var gScheme, out var gHost, out var gPort, out _);
            return (gScheme ?? "http").ToLowerInvariant() + "://" + gHost + ":" + (port ?? gPort ?? "3000") + rest;
        }

        static bool IsWeb(string scheme)
        {
            scheme = scheme.ToLowerInvariant();
            return scheme == "http" || scheme == "https" || scheme == "ws" || scheme == "wss";
        }

        /// <summary>scheme (null if none), host, explicit port (null if none), and the path+query+fragment.</summary>
        static bool Split(string url, out string scheme, out string host, out string port, out string rest)
        {
            scheme = null; host = port = null; rest = "";
            int sep = url.IndexOf("://", StringComparison.Ordinal);
            if (sep > 0) { scheme = url.Substring(0, sep); url = url.Substring(sep + 3); }
            else if (url.StartsWith("//")) url = url.Substring(2);
            else if (Regex.IsMatch(url, @"^[A-Za-z][A-Za-z0-9+.-]*:(?!\d)")) return false; // "mailto:x" and the like
            int end = url.IndexOfAny(new[] { '/', '?', '#' });
            string authority = end < 0 ? url : url.Substring(0, end);
            rest = end < 0 ? "" : url.Substring(end);
            int at = authority.LastIndexOf('@');
            if (at >= 0) authority = authority.Substring(at + 1);
            int colon = authority.LastIndexOf(':');
            if (colon > authority.LastIndexOf(']') && colon >= 0)
            {
                var p = authority.Substring(colon + 1);
                if (p.Length > 0) port = p;
                authority = authority.Substring(0, colon);
            }
            host = authority;
            return true;
        }
    }

    /// <summary>One HTTP exchange; its results are set on the pump thread, then Done is true.</summary>
    internal sealed class Transfer
    {
        /// <summary>
        /// Each exchange is limited to 60 s; Unity's UnityWebRequest has no time limit unless its
        /// timeout is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(60) };
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        long received, length = -1;

        public bool Done;
        public long Code;
        public byte[] Body = new byte[0];
        public string NetworkError;
        public string Reason = "";

        public float Progress => Done ? 1f : length > 0 ? Math.Min(1f, (float)Interlocked.Read(ref received) / length) : 0f;

        public static Transfer Start(string method, string url, byte[] body, string contentType,
            List<KeyValuePair<string, string>> headers, Action<Transfer> onDone)
        {
            var t = new Transfer();
            // Every web address is sent to GAME_SERVER here, whereas Unity's UnityWebRequest
            // contacts the host its URL names.
            var target = StandInUrl.Map(url);
            Task.Run(() => t.Run(method, target, body, contentType, headers)).ContinueWith(r =>
            {
                var (code, data, reason, error) = r.Result;
                Player.Post(() =>
                {
                    t.Code = code; t.Body = data ?? new byte[0]; t.Reason = reason ?? ""; t.NetworkError = error;
                    t.Done = true;
                    onDone?.Invoke(t);
                });
            });
            return t;
        }

        async Task<(long, byte[], string, string)> Run(string method, string url, byte[] body, string contentType,
            List<KeyValuePair<string, string>> headers)
        {
            try
            {
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    var path = Uri.UnescapeDataString(url.Substring(5));
                    if (!OperatingSystem.IsWindows()) path = "/" + path.TrimStart('/');
                    else path = path.TrimStart('/');
                    return File.Exists(path) ? (0L, await File.ReadAllBytesAsync(path), "", null)
                                             : (0L, null, "", "Cannot connect to destination host");
                }
                using var request = new HttpRequestMessage(new HttpMethod(method), url);
                if (body != null)
                {
                    request.Content = new ByteArrayContent(body);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/octet-stream");
                }
                foreach (var h in headers)
                {
                    if (request.Headers.TryAddWithoutValidation(h.Key, h.Value)) continue;
                    if (request.Content == null) request.Content = new ByteArrayContent(new byte[0]);
                    request.Content.Headers.Remove(h.Key);
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                length = response.Content.Headers.ContentLength ?? -1;
                using var stream = await response.Content.ReadAsStreamAsync(cancel.Token);
                var buffer = new MemoryStream();
                var chunk = new byte[16 * 1024];
                int n;
                while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, cancel.Token)) > 0)
                {
                    buffer.Write(chunk, 0, n);
                    Interlocked.Add(ref received, n);
                }
                return ((long)response.StatusCode, buffer.ToArray(), response.ReasonPhrase, null);
            }
            catch (OperationCanceledException) when (cancel.IsCancellationRequested) { return (0L, null, "", "Request aborted"); }
            catch (OperationCanceledException) { return (0L, null, "", "Request timeout"); }
            catch (HttpRequestException e) when (e.InnerException is System.Net.Sockets.SocketException se
                                                 && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound)
            { return (0L, null, "", "Cannot resolve destination host"); }
            catch (Exception) { return (0L, null, "", "Cannot connect to destination host"); }
        }

        public void Abort() => cancel.Cancel();
    }
}
