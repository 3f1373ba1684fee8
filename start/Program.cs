// The start: plays Unity's part for the game's scripts. It builds the first scene from the game's
// classes, runs the player loop and reads the player's typed commands from standard input.
using System;

static class Program
{
    static void Main()
    {
        var host = new Host();
        host.Boot();
        Console.WriteLine("Commands: click NAME, type NAME TEXT, key KEY, wait SECONDS, show, quit");
        string line;
        while (!host.QuitRequested && (line = Console.ReadLine()) != null)
            host.Execute(line);
    }
}
