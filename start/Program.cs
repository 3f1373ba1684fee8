// The start: plays Unity's part for the game's scripts. It builds the first scene from the game's
// classes, runs the player loop and reads the player's typed commands from standard input.
using System;

static class Program
{
    /// <summary>With the argument "translation" it opens the translation tool's scene instead of the game.</summary>
    static void Main(string[] args)
    {
        var host = new Host();
        host.Boot(args.Length > 0 && args[0] == "translation" ? 1 : 0);
        Console.WriteLine("Commands: click NAME, type NAME TEXT, key KEY, hold KEY SECONDS, hover NAME, drag NAME TARGET, wait SECONDS, show, quit");
        string line;
        while (!host.QuitRequested && (line = Console.ReadLine()) != null)
            host.Execute(line);
    }
}
