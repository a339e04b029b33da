// Test helper: a fresh engine and game state before each test, and the start's own commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Engine, prefs and the game's cross-scene statics cleared; scenes and prefabs registered.</summary>
    public static void Fresh()
    {
        Debug.quiet = true;
        Engine.Reset();
        foreach (var t in typeof(GameData).Assembly.GetTypes())
        {
            var p = t.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public);
            p?.GetSetMethod(true)?.Invoke(null, new object[] { null });
            t.GetField("Instance", BindingFlags.Static | BindingFlags.Public)?.SetValue(null, null);
        }
        Purchaser.insatnce = null;
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(Purchaser).GetField("m_StoreExtensionProvider", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        MapController.selectedRestaurant = 0;
        LevelsController.selectedLevel = 0;
        MainGameController.gameTimer = 90f;
        MainGameController.mission = 75;
        AudioController.currentSoundScene = AudioController.CurrentSoundScene.GameStart;
        IngredientsController.itemIsInHand = false;
        StandInSettingsServer.SettingsFile = null;
        Scenes.Register();
    }

    /// <summary>A fresh game on the start screen, as a player gets there (singletons alive). The settings server
    /// serves nothing, or, given settings, the shipped settings file with those key=value lines in place.</summary>
    public static void StartScreen(params string[] settings)
    {
        Fresh();
        if (settings.Length > 0)
        {
            StandInSettingsServer.SettingsFile = Path.Combine(Path.GetTempPath(), "game-tests-settings.txt");
            File.WriteAllLines(StandInSettingsServer.SettingsFile, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "settings.txt"))
                .Select(line => settings.LastOrDefault(s => s.Split('=')[0] == line.Split('=')[0]) ?? line));
        }
        Engine.LoadScene("GameStartLayer");
        Engine.Frame();
    }

    public static string Text(string path) => Commands.Lookup(path, false).GetComponent<UnityEngine.UI.Text>().text;
    public static bool Active(string path) => Commands.Lookup(path, false).activeInHierarchy;
}
