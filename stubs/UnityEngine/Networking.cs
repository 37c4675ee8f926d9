// Stand-in for the Unity engine (this machine has no Unity): UnityWebRequest and its download
// handlers, doing real transfers through HttpClient off the frame loop. Every http(s) request goes
// to the server that LAUNCHER_WEB_SERVER names (scheme, host and port), never to the host in the
// address; file:/// addresses read the file as named.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Not IDisposable, unlike Unity's UnityWebRequest, so it has no Dispose and cannot stand in a
    /// using statement.
    /// </summary>
    public class UnityWebRequest
    {
        public const string ServerVariable = "LAUNCHER_WEB_SERVER";
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone => done;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public ulong downloadedBytes => (ulong)Interlocked.Read(ref received);
        public float downloadProgress => done && error == null ? 1 : length > 0 ? (float)Interlocked.Read(ref received) / length : 0;

        volatile bool done;
        long received, length = -1;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();

        public UnityWebRequest(string url) { this.url = url; }

        /// <summary>
        /// Unity's SendWebRequest returns an async operation and throws InvalidOperationException
        /// when the request was already sent; this one returns nothing and starts a second transfer
        /// on a second call.
        /// </summary>
        public void SendWebRequest()
        {
            if (downloadHandler != null)
                downloadHandler.url = url;
            Task.Run(Transfer);
        }

        public string GetResponseHeader(string name) =>
            headers.FirstOrDefault(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

        public void Abort() => cancel.Cancel();

        async Task Transfer()
        {
            try
            {
                if (url.StartsWith("file://"))
                    ReadFile(url.Substring("file://".Length).TrimStart('/'));
                else
                    await Download();
            }
            catch (OperationCanceledException)
            {
                error = "Request aborted";
            }
            catch (Exception e)
            {
                error = "Cannot connect to destination host (" + e.Message + ")";
            }
            finally
            {
                downloadHandler?.Complete();
                done = true;
            }
        }

        void ReadFile(string path)
        {
            path = Path.IsPathRooted(path) ? path : "/" + path;
            if (!File.Exists(path))
            {
                responseCode = 404;
                error = "HTTP/1.1 404 Not Found";
                return;
            }
            byte[] bytes = File.ReadAllBytes(path);
            length = bytes.Length;
            responseCode = 200;
            downloadHandler?.Receive(bytes, bytes.Length);
            received = bytes.Length;
        }

        async Task Download()
        {
            string server = Environment.GetEnvironmentVariable(ServerVariable);
            if (string.IsNullOrEmpty(server))
                throw new InvalidOperationException(ServerVariable + " is not set");
            int start = url.IndexOf("://") + 3;
            int end = url.IndexOfAny(new[] { '/', '?', '#' }, start);
            string address = server.TrimEnd('/') + (end < 0 ? "/" : url.Substring(end));

            using var request = new HttpRequestMessage(new HttpMethod(method), address);
            using HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
            headers = response.Headers.Concat(response.Content.Headers).ToDictionary(h => h.Key, h => string.Join(",", h.Value));
            length = response.Content.Headers.ContentLength ?? -1;
            responseCode = (long)response.StatusCode;
            using Stream body = await response.Content.ReadAsStreamAsync(cancel.Token);
            byte[] buffer = new byte[64 * 1024];
            int n;
            while ((n = await body.ReadAsync(buffer, cancel.Token)) > 0)
            {
                downloadHandler?.Receive(buffer, n);
                Interlocked.Add(ref received, n);
            }
            if (responseCode >= 400)
                error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
        }
    }

    public class DownloadHandler
    {
        readonly MemoryStream buffer = new MemoryStream();
        internal string url;

        public virtual byte[] data
        {
            get { lock (buffer) return buffer.ToArray(); }
        }
        public string text => Encoding.UTF8.GetString(data);

        internal virtual void Receive(byte[] bytes, int count)
        {
            lock (buffer)
                buffer.Write(bytes, 0, count);
        }

        internal virtual void Complete() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture
        {
            get
            {
                var texture = new Texture2D(2, 2) { name = url };
                texture.LoadImage(data);
                return texture;
            }
        }
    }

    /// <summary>Writes the body into the file as it arrives.</summary>
    public class DownloadHandlerFile : DownloadHandler
    {
        readonly FileStream file;

        public DownloadHandlerFile(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
        }

        /// <summary>
        /// Writing only to the file leaves the base buffer empty, so data and text give empty
        /// results here, whereas Unity's DownloadHandlerFile refuses raw data access with an
        /// exception.
        /// </summary>
        internal override void Receive(byte[] bytes, int count) => file.Write(bytes, 0, count);

        internal override void Complete() => file.Dispose();
    }
}
