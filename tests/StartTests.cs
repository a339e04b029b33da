// Boot, start screen, sound and screen.
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingBarFillsThenOpensTheStartScreen()
    {
        Play.Fresh();
        Engine.LoadScene(Scenes.Names[0]);
        Commands.Wait(1f);
        Assert.Equal("Loading", Engine.SceneName);
        Assert.Equal("50%", Play.Text("Canvas/Percent"));
        Commands.Wait(1.5f);
        Assert.Equal("GameStartLayer", Engine.SceneName);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The start run on a fresh temporary prefs file and the shipped settings, with that input; its output lines and the saved prefs' lines.</summary>
    static (string[] answers, string[] prefs) Session(string input)
    {
        Play.Fresh();
        // GetTempFileName creates the file empty, so Program.Main starts this session with no
        // saved prefs at all.
        string prefs = Path.GetTempFileName();
        var output = new StringWriter();
        // The real console streams are kept and restored in finally even if Main throws, so later
        // tests do not write into this StringWriter or read from the spent input.
        var (stdin, stdout) = (System.Console.In, System.Console.Out);
        System.Console.SetIn(new StringReader(input));
        System.Console.SetOut(output);
        // The prefs path is Main's only argument; the input string is read from Console.In one
        // command per line.
        try { Program.Main(new[] { prefs }); }
        finally { System.Console.SetIn(stdin); System.Console.SetOut(stdout); }
        // The prefs are read before the temporary file is deleted; each line has the form
        // key=tag:value, as in IsAudioOff=s:true.
        string[] saved = File.ReadAllLines(prefs);
        File.Delete(prefs);
        // Input ending in a newline leaves an empty last element, which the predicate-based
        // assertions ignore.
        return (output.ToString().Split(System.Environment.NewLine), saved);
    }

    [Fact]
    public void AMistypedCommandAnswersOneLineAndTheSessionGoesOnAndSavesItsPrefs()
    {
        // Of the five commands, "wait two" and "wait 1,5" have unreadable numbers and "press X"
        // names no known target, which makes three failures. The 3-second wait covers the loading
        // bar from the first test, so the audio press lands on the start screen.
        var (answers, prefs) = Session("wait two\nwait 1,5\npress X\nwait 3\npress GameStartController.AudioBtnPressed\n");
        Assert.Equal(3, answers.Count(a => a.StartsWith("cannot run")));
        // Pins the exact start and tail of the line reported for the unknown press target.
        Assert.Contains(answers, a => a.StartsWith("cannot run \"press X\"") && a.EndsWith("Actual value was -1."));
        Assert.Equal("GameStartLayer", Engine.SceneName);
        Assert.Contains("IsAudioOff=s:true", prefs);
    }

    [Fact]
    public void TheShippedSessionWinsLevelOneFromAFreshGame()
    {
        // session.txt is copied next to the test binaries, as settings.txt is for
        // Play.StartScreen.
        Session(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "session.txt")));
        Assert.True(Play.Active("Canvas/GameWinPopUp"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FirstLaunchIsRecordedOnceAndPlayOpensTheMap()
    {
        Play.StartScreen();
        // StartScreen has already loaded the start scene once, so this second load checks that the
        // first-launch event is not recorded again.
        Engine.LoadScene("GameStartLayer");
        Engine.Frame();
        Assert.Single(StandInAnalytics.Events, e => e.name == "Game_is_Downloaded");
        Assert.Equal("false", PlayerPrefs.GetString("GameInstalledFirstTime"));
        // The scene change needs a short wait after the press, which the 0.2-second wait provides.
        Commands.Press("GameStartController.PlayGameButton");
        Commands.Wait(0.2f);
        Assert.Equal("RestaurantsLayer", Engine.SceneName);
        Assert.Equal("RestaurantsLayer", PlayerPrefs.GetString(SharedPreferences.SceneToBeLoaded));
    }

    [Fact]
    public void MuteSilencesAllSoundAndHoldsAfterARestart()
    {
        Play.StartScreen();
        Commands.Press("GameStartController.AudioBtnPressed");
        Assert.Equal(0f, AudioListener.volume);
        string prefs = Path.GetTempFileName();
        // The prefs go to a file before Play.Fresh clears them, and are loaded back to stand for a
        // relaunch.
        PlayerPrefs.SaveFile(prefs);

        Play.Fresh();
        PlayerPrefs.LoadFile(prefs);
        Engine.LoadScene("GameStartLayer");
        Engine.Frame();
        Assert.Equal(0f, AudioListener.volume);
        // After the relaunch the saved mute must show on the button sprite as well as on the
        // volume.
        Assert.Equal("audio-off", Commands.Lookup("Canvas/GameStartUI/AudioBtn").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // A second press undoes the mute: volume returns to 1 and the pref reads "false".
        Commands.Press("GameStartController.AudioBtnPressed");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("false", PlayerPrefs.GetString(SharedPreferences.IsAudioOff));
    }

    [Fact]
    public void ResetWipesSavedProgress()
    {
        Play.StartScreen();
        // The coins are written straight into prefs, so the reset must remove a value that no game
        // action produced.
        PlayerPrefs.SetInt(SharedPreferences.coinsCount, 500);
        Commands.Press("GameStartController.ResetButtonClicked");
        Assert.Equal(0, PlayerPrefs.GetInt(SharedPreferences.coinsCount));
        // No pref lines are left at all, so the 0 above is GetInt's default for a missing key.
        Assert.Empty(PlayerPrefs.Lines());
    }

    [Fact]
    public void TheRatePopupOnEverySecondStartAndMoreGamesReachTheStoreAndTheAdNetwork()
    {
        // The override replaces the packageURL line of the shipped settings file.
        Play.StartScreen("packageURL=https://apps.example/app/cooking-game");
        // On the first visit the rate button is absent; Press reports this as a string instead of
        // failing.
        Assert.Equal("the button for GameStartController.RateBtn is not on screen", Commands.Press("GameStartController.RateBtn"));
        // StartScreen was visit 1, and the loop makes visits 2 and 3. The popup must be hidden on
        // visit 2 and shown on visit 3.
        for (int visit = 2; visit <= 3; visit++)
        {
            Engine.LoadScene("GameStartLayer");
            Engine.Frame();
            Assert.Equal(visit == 3, Play.Active("Canvas/RatePopup"));
        }
        Commands.Press("GameStartController.RateBtn");
        // The opened address is exactly the packageURL given to StartScreen.
        Assert.Equal(new[] { "https://apps.example/app/cooking-game" }, Engine.OpenedUrls);
        Assert.Equal("true", PlayerPrefs.GetString(SharedPreferences.rateUs));
        Assert.Contains(StandInAnalytics.Events, e => e.name == "Rate Us");
        Commands.Press("GameStartController.MoreGamesButton");
        Assert.Single(Chartboost.standInRequests);
    }

    [Fact]
    public void TheCrossPromotionPopupShowsOnEachVisitUntilItsYesOpensItsAddressOnce()
    {
        Play.StartScreen("canShowCustomPopup=YES");
        Assert.Equal("Another game", Play.Text("Canvas/CustomPopup/Title"));
        // Answering NO hides the popup, yet it comes back on the next visit. YES hides it for
        // good.
        foreach (var answer in new[] { "NO", "YES" })
        {
            Assert.True(Play.Active("Canvas/CustomPopup"));
            Commands.Press("GameStartController.OnCustomPopupButtons", answer);
            Assert.False(Play.Active("Canvas/CustomPopup"));
            Engine.LoadScene("GameStartLayer");
            Engine.Frame();
        }
        Assert.False(Play.Active("Canvas/CustomPopup"));
        // Exactly one address was opened across both answers, so NO opened nothing.
        Assert.Equal(new[] { "https://apps.example/app/another-game" }, Engine.OpenedUrls);
    }

    [Fact]
    public void TheStoreOpensAndClosesFromTheStartScreen()
    {
        Play.StartScreen();
        Commands.Press("GameStartController.StoreButton");
        // Instantiated prefabs carry the "(Clone)" suffix; with the false argument, Lookup yields
        // null for a missing object, as at 202.
        Assert.NotNull(Commands.Lookup("Canvas/StorePopUpNew(Clone)"));
        Commands.Press("CoinsStore.HideStore");
        Assert.Null(Commands.Lookup("Canvas/StorePopUpNew(Clone)", false));
    }

    [Fact]
    public void MusicPlaysAtTheSavedVolumeAndEffectsAtTheEffectsVolume()
    {
        // Fresh instead of StartScreen, so the volume prefs are in place before the start scene
        // reads them.
        Play.Fresh();
        PlayerPrefs.SetFloat(SharedPreferences.musicVolumn, 0.5f);
        PlayerPrefs.SetFloat(SharedPreferences.effectsVolumn, 0.25f);
        Engine.LoadScene("GameStartLayer");
        Engine.Frame();
        var tracks = AudioController.Instance.sceneBackgroundSounds;
        Assert.True(tracks[0].isPlaying);
        Assert.Equal(0.5f, tracks[0].volume);
        // Only the start screen's track, index 0, plays, at the music volume of 0.5.
        Assert.DoesNotContain(tracks.Skip(1), t => t.isPlaying);
        Commands.Press("GameStartController.PlayGameButton");
        // The button sound is a one-shot on the controller's own AudioSource, played at the
        // effects volume of 0.25.
        Assert.Equal(0.25f, Commands.Lookup("GameStartController").GetComponent<AudioSource>().lastOneShotVolume);
    }

    [Fact]
    public void ARestaurantPlaysItsOwnTrackOnceTheLevelStarts()
    {
        LevelPlay.Start(2, 1);
        // Five seconds lets the level start, at which point track 5 takes over and the start
        // screen's track stops.
        Commands.Wait(5f);
        var tracks = AudioController.Instance.sceneBackgroundSounds;
        Assert.True(tracks[5].isPlaying);
        Assert.False(tracks[0].isPlaying);
    }

    [Theory]
    [InlineData(1334, 750, 1f)]
    [InlineData(1024, 768, 0.9f)]
    public void TheCameraKeepsItsAspectAndAFourByThreeScreenSqueezesTheLayout(int width, int height, float scaleY)
    {
        Play.Fresh();
        // 1334x750 has aspect 1.779 and keeps a Y scale of 1. 1024x768 is 4:3 (1.333), and the
        // background's Y scale drops to 0.9. In both cases the camera keeps 1334/750.
        Screen.SetResolution(width, height, true);
        Engine.LoadScene("GameStartLayer");
        Engine.Frame();
        Assert.Equal(scaleY, Commands.Lookup("Canvas/Background").transform.localScale.y);
        Assert.Equal(1334f / 750f, Camera.main.aspect);
    }
}
