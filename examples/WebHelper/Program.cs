// Example: the caller's part for ELVAVAN.WebRequestHelper. It puts the helper on a GameObject,
// downloads a file into the system temp folder, posts a form of key=value pairs, runs the player
// loop until each response is taken and prints the popped reply.
// Usage: dotnet run --project examples/WebHelper -- <file-url> <post-url> key=value [key=value...]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ELVAVAN;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("Usage: <file-url> <post-url> key=value [key=value...]");
            return 2;
        }
        var web = new GameObject("Web").AddComponent<WebRequestHelper>();
        bool posting = false, taken = false;
        string folder = Path.GetTempPath(), file = Path.GetFileName(new Uri(args[0]).LocalPath);
        // One listener for both: a download queues nothing, so only the post's event pops.
        web.OnResponseTaken.AddListener(() =>
        {
            taken = true;
            Console.WriteLine(posting ? "Reply: " + web.PopResponse() : "Saved " + Path.Combine(folder, file));
        });

        web.GetRequestFileShort(args[0], folder, file);
        if (!RunUntil(() => taken)) Console.WriteLine("No download response");

        var fields = new List<string>();
        for (int i = 2; i < args.Length; i++) fields.AddRange(args[i].Split('=', 2));
        posting = true;
        taken = false;
        web.PostRequestSimple(args[1], fields.ToArray());
        if (!RunUntil(() => taken)) Console.WriteLine("No post reply");
        return 0;
    }

    /// <summary>Runs frames, with short real pauses, until done or 10 seconds have passed.</summary>
    static bool RunUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 10)
        {
            PlayerLoop.Frame();
            Thread.Sleep(5);
        }
        return done();
    }
}
