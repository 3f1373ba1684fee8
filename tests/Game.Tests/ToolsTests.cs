/*
 * Tests the translation tool's scene and the web request helper. The tool tests boot scene 1
 * through Host, drive it with the same click and type commands a player would use, and read back
 * the files it writes under the export path, comparing them with the shipped English case0. The
 * web tests run a WebRequestHelper against an HttpListener on the loopback address and pump frames
 * until its responses arrive. Every log message is collected so that a test can wait for one
 * particular line or check that no exception was logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    /// <summary>
    /// Each entry is the log type, a colon and the message. For example, a plain log reads "Log:
    /// File:missing.txt deleted successfully." Entries are matched exactly, or by their "Exception"
    /// prefix.
    /// </summary>
    readonly List<string> logs = new List<string>();
    /// <summary>
    /// The delegate is kept in a field because Dispose must remove this same instance from the
    /// static event; a new lambda there would not match it.
    /// </summary>
    readonly Application.LogCallback log;

    public ToolsTests()
    {
        log = (message, _, type) => logs.Add(type + ": " + message);
        Application.logMessageReceived += log;
    }

    /// <summary>
    /// Unsubscribing comes first, so an earlier test's handler is not left on the static event,
    /// still adding messages from later tests to its list.
    /// </summary>
    public override void Dispose()
    {
        Application.logMessageReceived -= log;
        base.Dispose();
    }

    // ---- Translation tool (scene 1) on the shipped case0 ----

    static readonly string ExportPath = Globals.appExportPath;

    /// <summary>
    /// Boot runs one frame after loading, so the tool's scene is built before the first command
    /// arrives.
    /// </summary>
    static Host OpenTool()
    {
        var host = new Host();
        host.Boot(1);
        return host;
    }

    /// <summary>
    /// The file is read again on each call, which gives every test its own copy of the English
    /// case0 to compare against.
    /// </summary>
    static CaseEntity ShippedCase0() =>
        JsonUtility.FromJson<CaseEntity>(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "cases", "en", "case0.txt")));

    /// <summary>A translated web sheet (type, key, note, updated, English, Chinese, Japanese, proofread), ending in a line break as text files do.</summary>
    static void WebSheet(params string[] rows) =>
        File.WriteAllText(Path.Combine(ExportPath, "web.txt"), string.Join("\n", new[] { "Type$Key$Note$Updated$English$Chinese$Japanese$Proof" }.Concat(rows)) + "\n");

    [Fact]
    public void TheToolExportsCombinesAndImportsATranslatedSheet()
    {
        var shipped = ShippedCase0();
        // The first character's name is checked after import both on the character and on every
        // dialogue spoken under it.
        string krut = shipped.Characters[0].characterName;
        var variations = JsonUtility.FromJson<ArgumentVariationsEntity>(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "cases", "en", "case0-argument-variations.txt")));
        string argument = variations.variations[0].uniqueName;
        var keyDialogue = shipped.KeyDialogues[0];
        var host = OpenTool();

        // In the exported file an extra "_" field stands before the English text, so English sits
        // one column further right than in the web sheet's layout.
        host.Execute("click Export");
        var exported = File.ReadAllLines(Path.Combine(ExportPath, "translationExport.txt"));
        Assert.Contains($"CASE_INFO$CaseName$_$FALSE$_${shipped.CaseName}$_$_", exported);

        // Each row fills only some languages. The focus-variation row has no English but has
        // Chinese. The title row's key starts with an apostrophe and has only Japanese.
        WebSheet($"CASE_INFO$CaseName$_$FALSE${shipped.CaseName}$夜市案$夜市$_",
                 $"CHARACTER_NAME$_$_$FALSE${krut}$克鲁特$_$_",
                 $"DIALOGUE_FOCUS_VARIATION${argument}$_$FALSE$_$焦点$_$_",
                 $"DIALOGUE_TITLE$'{keyDialogue.uniqueName}$_$FALSE${keyDialogue.dialogueTitle}$_$事件の日$_");
        host.Execute("type WebFile web.txt");
        host.Execute("click Combine");
        // Ten seconds of frames pass before the combined file is read.
        host.Execute("wait 10");
        var combined = File.ReadAllLines(Path.Combine(ExportPath, "Kombine.txt"));
        // The combined file keeps one row for each exported row. The web sheet's Chinese and
        // Japanese fill the last two fields, and its trailing proofread column is dropped.
        Assert.Equal(exported.Length, combined.Length);
        Assert.Contains($"CASE_INFO$CaseName$_$FALSE$_${shipped.CaseName}$夜市案$夜市", combined);
        Assert.Contains($"CHARACTER_NAME$_$_$FALSE$_${krut}$克鲁特$_", combined);
        // ClientName has no row in the web sheet, and it comes out with TRUE in the fourth field.
        Assert.Contains($"CASE_INFO$ClientName$_$TRUE$_${shipped.ClientName}$_$_", combined);

        host.Execute("type SheetFile web.txt");
        // Import writes two files: the case JSON and, separately, the argument variations. By
        // default it takes the Chinese column.
        host.Execute("click Import");
        var imported = JsonUtility.FromJson<CaseEntity>(File.ReadAllText(Path.Combine(ExportPath, "TranslationJsonExport.txt")));
        Assert.Equal("夜市案", imported.CaseName);
        Assert.Equal(shipped.ClientName, imported.ClientName);
        Assert.Equal("克鲁特", imported.Characters[0].characterName);
        Assert.DoesNotContain(imported.Dialogues, d => d.characterName == krut);
        Assert.Contains(imported.Dialogues, d => d.characterName == "克鲁特");
        var importedVariations = JsonUtility.FromJson<ArgumentVariationsEntity>(File.ReadAllText(Path.Combine(ExportPath, "TranslationJsonExport-argumentVariations.txt")));
        Assert.Equal("焦点", importedVariations.variations[0].textVariations[0]);
        // Only the first text variation had a row, so the second keeps its English text.
        Assert.Equal(variations.variations[0].textVariations[1], importedVariations.variations[0].textVariations[1]);
        // Import also rewrites the export file, with the imported name now standing where the
        // English one was.
        Assert.Contains("CASE_INFO$CaseName$_$FALSE$_$夜市案$_$_", File.ReadAllLines(Path.Combine(ExportPath, "translationExport.txt")));
        // The title row has "_" in Chinese, so the English title is kept.
        Assert.Equal(keyDialogue.dialogueTitle, imported.Dialogues.Find(d => d.uniqueName == keyDialogue.uniqueName).dialogueTitle);

        // The Japanese column instead, for a key found without the sheet's leading apostrophe.
        host.Execute("click Chinese");
        host.Execute("click Japanese");
        host.Execute("click Import");
        imported = JsonUtility.FromJson<CaseEntity>(File.ReadAllText(Path.Combine(ExportPath, "TranslationJsonExport.txt")));
        Assert.Equal("夜市", imported.CaseName);
        // The sheet's key carries a leading apostrophe, yet the dialogue is still found by its
        // plain uniqueName.
        Assert.Equal("事件の日", imported.Dialogues.Find(d => d.uniqueName == keyDialogue.uniqueName).dialogueTitle);
        // The key dialogue's own copy of the title is updated as well as the dialogue's.
        Assert.Equal("事件の日", imported.KeyDialogues[0].dialogueTitle);
    }

    [Fact]
    public void ASheetRowForACharacterTheCaseLacksIsSkippedAndTheRestIsImported()
    {
        var host = OpenTool();
        Directory.CreateDirectory(ExportPath);
        WebSheet("CASE_INFO$CaseName$_$FALSE$The Night Market Crash$夜市案$_$_",
                 "CHARACTER_NAME$_$_$FALSE$Nobody Here$无人$_$_");
        host.Execute("type SheetFile web.txt");

        host.Execute("click Import");

        // A character name that no character of the case has must not end the import with a logged
        // exception.
        Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
        var imported = JsonUtility.FromJson<CaseEntity>(File.ReadAllText(Path.Combine(ExportPath, "TranslationJsonExport.txt")));
        Assert.Equal("夜市案", imported.CaseName);
        // The unmatched row changes no character name.
        Assert.Equal(ShippedCase0().Characters.Select(c => c.characterName), imported.Characters.Select(c => c.characterName));
    }

    // ---- Web helper, against a server on this machine ----

    [Fact]
    public void WebHelperDownloadsAFileAndQueuesThePostRepliesInOrder()
    {
        // Disposing closes the listener, which ends the server's thread.
        using var server = new LocalServer();
        var web = new GameObject("Web").AddComponent<WebRequestHelper>();
        int taken = 0;
        web.OnResponseTaken.AddListener(() => taken++);

        web.GetRequestFileShort(server.Url + "sheet.txt", Application.persistentDataPath, "sheet.txt");
        // Each request is awaited before the next is sent, so the queued replies are known to be
        // in sending order.
        RunUntil(() => taken == 1);
        // The trailing strings are taken as alternating names and values, which the echo returns
        // as "case=case0&lang=ch".
        web.PostRequestSimple(server.Url + "echo", "case", "case0", "lang", "ch");
        RunUntil(() => taken == 2);
        web.PostRequestSimple(server.Url + "echo", "user", "Ada");
        RunUntil(() => taken == 3);

        Assert.Equal("sheet\ncontent", File.ReadAllText(Path.Combine(Application.persistentDataPath, "sheet.txt")));
        // Replies pop oldest first and still carry the server's trailing "\r\n".
        Assert.Equal("case=case0&lang=ch\r\n", web.PopResponse());
        // With deleteNewLines the same kind of reply comes back without its line break.
        Assert.Equal("user=Ada", web.PopResponse(deleteNewLines: true));
    }

    [Fact]
    public void AFailedDownloadDeletesThePartFileAndRaisesNothing()
    {
        using var server = new LocalServer();
        var web = new GameObject("Web").AddComponent<WebRequestHelper>();
        int taken = 0;
        web.OnResponseTaken.AddListener(() => taken++);

        web.GetRequestFileShort(server.Url + "missing.txt", Application.persistentDataPath, "missing.txt");
        // A 404 response gives no taken response. The test waits instead for the helper's log line
        // saying the partly written file was deleted.
        RunUntil(() => logs.Contains("Log: File:missing.txt deleted successfully."));

        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "missing.txt")));
        Assert.Equal(0, taken);
    }

    /// <summary>Runs frames, with short real pauses, while the request is under way.</summary>
    static void RunUntil(Func<bool> done)
    {
        // The timeout is ten seconds of wall-clock time, not game time, because the request
        // completes on real sockets.
        var timeout = DateTime.UtcNow.AddSeconds(10);
        while (!done() && DateTime.UtcNow < timeout)
        {
            PlayerLoop.Frame();
            // The short sleep gives the request's network I/O time to progress between frames.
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
            // Binding port 0 lets the operating system pick a free port. The probe is stopped
            // before HttpListener takes that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // The thread is a background thread, so it cannot keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            try
            {
                // GetContext blocks until a request arrives. When Dispose closes the listener it
                // throws, and the catch below ends the loop.
                while (true)
                {
                    var context = listener.GetContext();
                    string reply;
                    switch (context.Request.Url.AbsolutePath)
                    {
                        case "/sheet.txt": reply = "sheet\ncontent"; break;
                        // The posted form body is sent back with "\r\n" appended; that is the line
                        // break the tests expect on replies.
                        case "/echo": reply = new StreamReader(context.Request.InputStream).ReadToEnd() + "\r\n"; break;
                        default: context.Response.StatusCode = 404; reply = "not found"; break;
                    }
                    var body = Encoding.UTF8.GetBytes(reply);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    // Closing the response sends it and frees the connection for the next request.
                    context.Response.Close();
                }
            }
            catch (Exception) { } // closed
        }

        /// <summary>
        /// Closing the listener unblocks GetContext on the serving thread.
        /// </summary>
        public void Dispose() => listener.Close();
    }
}
