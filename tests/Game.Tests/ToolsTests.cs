using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ELVAVAN;
using UnityEngine;
using Xunit;

/// <summary>The tools: the translation tool's scene and the web request helper.</summary>
public class ToolsTests : GameTest
{
    // ---- Web helper, against a server on this machine ----

    [Fact]
    public void WebHelperDownloadsAFileAndQueuesThePostRepliesInOrder()
    {
        using var server = new LocalServer();
        var web = new GameObject("Web").AddComponent<WebRequestHelper>();
        int taken = 0;
        web.OnResponseTaken.AddListener(() => taken++);

        web.GetRequestFileShort(server.Url + "sheet.txt", Application.persistentDataPath, "sheet.txt");
        RunUntil(() => taken == 1);
        web.PostRequestSimple(server.Url + "echo", "case", "case0", "lang", "ch");
        RunUntil(() => taken == 2);
        web.PostRequestSimple(server.Url + "echo", "user", "Ada");
        RunUntil(() => taken == 3);

        Assert.Equal("sheet\ncontent", File.ReadAllText(Path.Combine(Application.persistentDataPath, "sheet.txt")));
        Assert.Equal("case=case0&lang=ch\r\n", web.PopResponse());
        Assert.Equal("user=Ada", web.PopResponse(deleteNewLines: true));
    }

    [Fact]
    public void AFailedDownloadDeletesThePartFileAndRaisesNothing()
    {
        using var server = new LocalServer();
        var web = new GameObject("Web").AddComponent<WebRequestHelper>();
        int taken = 0;
        web.OnResponseTaken.AddListener(() => taken++);
        bool deleted = false;
        Application.LogCallback log = (message, _, _) => deleted |= message == "File:missing.txt deleted successfully.";
        Application.logMessageReceived += log;
        try
        {
            web.GetRequestFileShort(server.Url + "missing.txt", Application.persistentDataPath, "missing.txt");
            RunUntil(() => deleted);
        }
        finally { Application.logMessageReceived -= log; }

        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "missing.txt")));
        Assert.Equal(0, taken);
    }

    /// <summary>Runs frames, with short real pauses, while the request is under way.</summary>
    static void RunUntil(Func<bool> done)
    {
        var timeout = DateTime.UtcNow.AddSeconds(10);
        while (!done() && DateTime.UtcNow < timeout)
        {
            PlayerLoop.Frame();
            Thread.Sleep(5);
        }
        Assert.True(done(), "timed out");
    }

    /// <summary>
    /// An HTTP server on 127.0.0.1 at a free port: /sheet.txt is a file, /echo answers a post with
    /// its form body and a line break, anything else is 404 with a body.
    /// </summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        public LocalServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    var context = listener.GetContext();
                    string reply;
                    switch (context.Request.Url.AbsolutePath)
                    {
                        case "/sheet.txt": reply = "sheet\ncontent"; break;
                        case "/echo": reply = new StreamReader(context.Request.InputStream).ReadToEnd() + "\r\n"; break;
                        default: context.Response.StatusCode = 404; reply = "not found"; break;
                    }
                    var body = Encoding.UTF8.GetBytes(reply);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { } // closed
        }

        public void Dispose() => listener.Close();
    }
}
