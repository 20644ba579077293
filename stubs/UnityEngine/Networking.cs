// Stand-in for the Unity engine (UnityEngine.Networking and the legacy WWW): requests run with
// System.Net.Http on a worker thread (file: URLs read the local file); the operation is done when the
// response has arrived.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        static readonly HttpClient s_Client = new HttpClient();
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        byte[] m_Body;
        Task m_Task;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; downloadHandler = new DownloadHandlerBuffer(); }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }
        public static UnityWebRequest Post(string uri, string postData)
        {
            return new UnityWebRequest(uri, "POST") { m_Body = Encoding.UTF8.GetBytes(postData ?? "") };
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get { return m_Task != null && m_Task.IsCompleted; } }
        public bool isNetworkError { get { return isDone && error != null && responseCode == 0; } }
        public bool isHttpError { get { return responseCode >= 400; } }
        public Result result { get { return !isDone ? Result.InProgress : error == null ? Result.Success : responseCode >= 400 ? Result.ProtocolError : Result.ConnectionError; } }
        /// <summary>
        /// Progress jumps from 0 to 1 when the task finishes, unlike Unity, which reports partial
        /// download fractions while the body arrives.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        /// <summary>
        /// The value is stored but never applied to the request, unlike Unity, which aborts the
        /// request after that many seconds.
        /// </summary>
        public int timeout { get; set; }

        public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this, isDone = false };
            m_Task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file:"))
                    {
                        downloadHandler.m_Data = System.IO.File.ReadAllBytes(new Uri(url).LocalPath);
                        responseCode = 200;
                        downloadHandler.isDone = true;
                        return;
                    }
                    var msg = new HttpRequestMessage(new HttpMethod(method), url);
                    if (m_Body != null) msg.Content = new ByteArrayContent(m_Body);
                    foreach (var h in m_Headers) msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    HttpResponseMessage response = await s_Client.SendAsync(msg);
                    responseCode = (long)response.StatusCode;
                    downloadHandler.m_Data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                downloadHandler.isDone = true;
            });
            m_Task.ContinueWith(t => op.isDone = true);
            return op;
        }

        /// <summary>
        /// Abort does nothing in this stub, unlike Unity, which stops the running request and marks
        /// it as failed.
        /// </summary>
        public void Abort() { }
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    [Obsolete("Use UnityWebRequest")]
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest m_Request;

        public WWW(string url) { m_Request = Networking.UnityWebRequest.Get(url); m_Request.SendWebRequest(); }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Request = new Networking.UnityWebRequest(url, postData == null ? "GET" : "POST");
            typeof(Networking.UnityWebRequest).GetField("m_Body", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(m_Request, postData);
            if (headers != null) foreach (var h in headers) m_Request.SetRequestHeader(h.Key, h.Value);
            m_Request.SendWebRequest();
        }
        public string url { get { return m_Request.url; } }
        public bool isDone { get { return m_Request.isDone; } }
        public string error { get { return m_Request.error; } }
        public string text { get { return m_Request.downloadHandler.text; } }
        public byte[] bytes { get { return m_Request.downloadHandler.data; } }
        public float progress { get { return m_Request.downloadProgress; } }
        public override bool keepWaiting { get { return !isDone; } }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
        public void Dispose() { }
    }
}
