// Stand-in for UnityEngine.Networking's UnityWebRequest, its download handlers and WWWForm: real HTTP
// through one shared HttpClient, run in the background. The result is handed over on the player loop,
// where the request's AsyncOperation becomes done, so a coroutine that yields it resumes the frame
// after the response has arrived. A failed connection sets the error state; nothing is thrown.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Only text fields, so it is sent as application/x-www-form-urlencoded, as Unity does then.</summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public abstract class DownloadHandler : IDisposable
    {
        /// <summary>True once the whole body has been received.</summary>
        public bool isDone { get; internal set; }

        public virtual byte[] data => throw new NotSupportedException("Raw data access is not supported");
        public virtual string text => throw new NotSupportedException("String access is not supported");

        /// <summary>Runs on the background thread with the response body.</summary>
        internal abstract Task Receive(HttpContent content, CancellationToken cancel);

        internal virtual void Abort() { }

        public virtual void Dispose() { }
    }

    /// <summary>The handler that Get and Post give a request: the body kept in memory.</summary>
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        byte[] body;

        public override byte[] data => body;
        public override string text => body == null ? null : Encoding.UTF8.GetString(body);

        internal override async Task Receive(HttpContent content, CancellationToken cancel) =>
            body = await content.ReadAsByteArrayAsync(cancel);
    }

    /// <summary>Writes the body to the file; with removeFileOnAbort, a request that fails deletes it.</summary>
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;

        public bool removeFileOnAbort { get; set; }

        public DownloadHandlerFile(string path) { this.path = path; }

        internal override async Task Receive(HttpContent content, CancellationToken cancel)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var file = File.Create(path))
                await content.CopyToAsync(file, cancel);
        }

        internal override void Abort()
        {
            if (removeFileOnAbort && File.Exists(path)) File.Delete(path);
        }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        static readonly ConcurrentQueue<Action> finished = new ConcurrentQueue<Action>();

        readonly HttpMethod method;
        readonly HttpContent body;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        UnityWebRequestAsyncOperation operation;
        long responseCode;

        static UnityWebRequest() => PlayerLoop.Updating += HandOver;

        UnityWebRequest(string url, HttpMethod method, HttpContent body)
        {
            this.url = url;
            this.method = method;
            this.body = body;
            downloadHandler = new DownloadHandlerBuffer();
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, HttpMethod.Get, null);

        public static UnityWebRequest Post(string uri, WWWForm formData) =>
            new UnityWebRequest(uri, HttpMethod.Post, new FormUrlEncodedContent(formData.fields));

        public string url { get; }
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be changed");
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            var handler = downloadHandler;
            Task.Run(async () =>
            {
                Action done;
                try
                {
                    using (var request = new HttpRequestMessage(method, url) { Content = body })
                    using (var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                    {
                        // As in Unity, an HTTP error's body is received like any other.
                        await handler.Receive(response.Content, cancel.Token);
                        var code = (long)response.StatusCode;
                        var reason = response.ReasonPhrase;
                        done = () =>
                        {
                            responseCode = code;
                            if (code >= 400) error = $"HTTP/1.1 {code} {reason}";
                            handler.isDone = true;
                        };
                    }
                }
                catch (Exception e)
                {
                    handler.Abort();
                    var message = Describe(e);
                    done = () =>
                    {
                        isNetworkError = true;
                        error = message;
                    };
                }
                finished.Enqueue(() =>
                {
                    done();
                    operation.isDone = true;
                });
            });
            return operation;
        }

        /// <summary>Unity's wording for the usual failures.</summary>
        static string Describe(Exception e) => e switch
        {
            OperationCanceledException _ => "Request aborted",
            HttpRequestException h when h.HttpRequestError == HttpRequestError.NameResolutionError => "Cannot resolve destination host",
            HttpRequestException _ => "Cannot connect to destination host",
            InvalidOperationException _ or UriFormatException _ or ArgumentException _ => "Malformed URL",
            _ => e.Message
        };

        /// <summary>The results are handed over on the main thread, once a frame.</summary>
        static void HandOver()
        {
            while (finished.TryDequeue(out var action)) action();
        }

        /// <summary>Aborts a request still running, and disposes the download handler, as Unity does.</summary>
        public void Dispose()
        {
            cancel.Cancel();
            downloadHandler?.Dispose();
        }
    }
}
