using System;
using System.IO;

/// <summary>
/// Runs the game from its first scene and reads one command a line from standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Host.boot();
        Console.Write(Host.show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Host.command(line);
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        return 0;
    }
}
