// The start: loads scene 0, then reads one command a line until `quit` or the game's own Quit.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        var host = new Host(Console.Out);
        string line;
        while (!host.Ended && (line = Console.ReadLine()) != null)
            host.Run(line);
        return 0;
    }
}
