// The start: loads the prefs file, boots build index 0 and runs frames, reading one command a line
// from standard input until "quit" or the end of input, then saves the prefs.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = args.Length > 0 ? args[0] : "prefs.txt";
        if (!File.Exists(prefs)) File.WriteAllText(prefs, "");
        StandInSettingsServer.SettingsFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "settings.txt");
        Commands.Boot(prefs);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit") break;
            if (line.Length > 0) Console.WriteLine(Commands.Run(line));
        }
        PlayerPrefs.SaveFile(prefs);
    }
}
