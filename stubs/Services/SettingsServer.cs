// Stand-in for the game's remote settings server (the settings the game fetches when it starts): serves the
// key=value lines of the settings file the start names, and holds no values of its own.
using System.Collections.Generic;
using System.IO;

public static class StandInSettingsServer
{
    /// <summary>The settings file served; null serves nothing.</summary>
    public static string SettingsFile;

    /// <summary>Each key=value line of the file (a missing file: nothing).</summary>
    public static Dictionary<string, string> Fetch()
    {
        var settings = new Dictionary<string, string>();
        if (SettingsFile == null || !File.Exists(SettingsFile)) return settings;
        foreach (var line in File.ReadAllLines(SettingsFile))
        {
            int eq = line.IndexOf('=');
            if (eq > 0) settings[line.Substring(0, eq)] = line.Substring(eq + 1);
        }
        return settings;
    }
}
