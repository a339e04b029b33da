// Stand-in for the analytics SDK behind FacebookManager: LogEvent prints the event and records it.
using System;
using System.Collections.Generic;

public static class StandInAnalytics
{
    public static List<(string name, object[] parameters)> Events = new List<(string name, object[] parameters)>();

    public static void LogEvent(string name, params object[] parameters)
    {
        Console.WriteLine("[analytics] " + name + ": " + string.Join(", ", parameters));
        Events.Add((name, parameters));
    }

    internal static void Reset()
    {
        Events.Clear();
    }
}
