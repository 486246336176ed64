// Starts the example host: dotnet run --project example -- [LEVEL], then commands on standard input until quit.
using System;
using UnityEngine;

Scenes.Register();
Engine.Boot(args.Length > 0 ? int.Parse(args[0]) : 0, "prefs.txt", Environment.TickCount);
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    try
    {
        Host.Do(line);
    }
    catch (ArgumentException e)
    {
        Console.WriteLine(e.Message);
    }
    catch (Exception e) when (e is FormatException or IndexOutOfRangeException)
    {
        Console.WriteLine(line.Trim() + ": " + (e is FormatException ? "a number was expected" : "a word is missing"));
    }
}
