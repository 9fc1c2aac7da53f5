/*
 * Plays the main menu through Host.Play, which runs a newline-separated script of show, click,
 * set, tap and wait commands and returns the text output. Host.Line picks out single lines of that
 * output. Most tests make a fresh data folder, seed it with Saves, and call Play more than once on
 * it to check that choices carry over between launches. Assertions read the buttons, controls,
 * texts and panels lines and status lines such as wave and talent.
 */
using System.IO;
using Xunit;

/// <summary>The main menu, played through the host.</summary>
public class MenuTests
{
    [Fact]
    public void LaunchShowsContinueOnlyForSaves()
    {
        // With no data folder there is nothing to continue, Expert is locked and the high-score
        // button is absent.
        string empty = Host.Play("show");
        Assert.DoesNotContain("Continue", Host.Line(empty, "buttons"));
        Assert.Contains("Expert (locked)", Host.Line(empty, "buttons"));
        Assert.DoesNotContain("HighScoreButton", Host.Line(empty, "buttons"));

        string data = Host.NewDataFolder();
        Saves.Game(data, 7);
        // A saved wave 7 labels the continue button with its wave, and the Upgrades screen shows
        // ResetTalents locked.
        string saved = Host.Play("click Upgrades\nshow", data);
        Assert.Contains("ContinueWave: WAVE 7", saved);
        Assert.Contains("ResetTalents (locked)", Host.Line(saved, "buttons"));

        // A save made in tutorial step 1 continues as the Vision tutorial instead of a wave
        // number.
        Saves.Game(data, 10, tutorial: 1);
        Assert.Contains("ContinueWave: Vision Tutorial", Host.Play("show", data));
    }

    [Fact]
    public void OptionsAreKeptAndTakeEffect()
    {
        string data = Host.NewDataFolder();
        // Every click here comes after FX is switched off or is the FX toggle itself, so each one
        // plays muted. Turning vibrate back on buzzes for 50 ms, and the music slider reads 0 once
        // music is off.
        string output = Host.Play("set MusicToggleOn false\nclick SoundFXToggleOn\nset VibrateToggleOn false\nset VibrateToggleOn true\n"
            + "set sldMusic 0.3\nclick OptionsBack\nshow", data);
        Assert.Contains("stopped Music", output);
        Assert.Contains("muted ClickSound", output);
        Assert.DoesNotContain("sound ClickSound", output);
        Assert.Contains("vibrate 50 ms", output);
        Assert.Contains("sldMusic 0", Host.Line(output, "controls"));

        // A second launch on the same folder keeps music off: it never starts, and the off toggle
        // shows as on.
        string again = Host.Play("show", data);
        Assert.DoesNotContain("sound Music", again);
        Assert.Contains("MusicToggleOff on", Host.Line(again, "controls"));
    }

    [Fact]
    public void NewGameOffersTheTutorialOnceThenLoads()
    {
        string data = Host.NewDataFolder();
        // The first NewGame asks about the tutorial. The second launch goes straight to loading
        // with a tip and wave 1 with 28 enemies, so the offer is made once per data folder.
        Assert.Contains("shown TutorialQuestion", Host.Play("click NewGame", data));
        string output = Host.Play("click NewGame\nshow\nwait 5\nshow", data);
        Assert.DoesNotContain("TutorialQuestion", output);
        Assert.Contains("Tip: ", output);
        Assert.StartsWith("wave 1  lives 0  score 0  remaining 28", Host.Line(output, "wave"));
    }

    [Fact]
    public void ContinueResumesTheSaveAndRemovesIt()
    {
        string data = Host.NewDataFolder();
        Saves.Game(data, 23, lives: 2, score: 300);
        // Continue resumes wave 23 with its lives and score, shows loading picture 2 and deletes
        // SaveGame.dat.
        string output = Host.Play("click Continue\nshow\nwait 5\nshow", data);
        Assert.Contains("LoadingScreen: [loading picture 2]", output);
        Assert.StartsWith("wave 23  lives 2  score 300", Host.Line(output, "wave"));
        Assert.False(File.Exists(Path.Combine(data, "cache", "SaveGame.dat")));

        // A save at wave 60 is not resumed; Continue starts wave 1 instead.
        Saves.Game(data, 60, lives: 2, score: 300);
        Assert.StartsWith("wave 1 ", Host.Line(Host.Play("click Continue\nwait 5\nshow", data), "wave"));
    }

    [Fact]
    public void UpgradesCostPointsAndAreSaved()
    {
        string data = Host.NewDataFolder();
        Saves.Talents(data, 5);
        const string open = "click Upgrades\n";
        // With 5 points, SpeedPlus costs 2 (3 left) and moves the preview from 110% to 120%.
        // SpeedMinus refunds to 5 and then locks at speed 0. LuckPlus costs 2 and then 3, leaving
        // 0, so the third click buys nothing and luck ends at 2.
        string output = Host.Play(open + "click SpeedPlus\nshow\n"
            + "click SpeedMinus\nshow\nclick SpeedMinus\nclick LuckPlus\nclick LuckPlus\nclick LuckPlus\nshow\n"
            + "click UpgradesBack", data);
        // Splitting on the echoed "> show" puts each show's output at index 1, 2 and 3.
        string[] shows = output.Split("> show");
        Assert.Contains("talent points 3", shows[1]);
        Assert.Contains("Speed 1 (1 new)", shows[1]);
        Assert.Contains("SpeedNow: Now 110% | SpeedNext: Next 120%", shows[1]);
        Assert.Contains("talent points 5", shows[2]);
        Assert.Contains("SpeedMinus (locked)", shows[2]);
        Assert.Contains("talent points 0  cicada level 0  XP 0/112  speed 0  luck 2", shows[3]);

        // The next launch reads the saved luck 2 as 0 new levels, and ResetTalents gives back all
        // 5 points.
        string again = Host.Play(open + "show\nclick ResetTalents\nshow", data);
        Assert.Contains("talent points 0  cicada level 0  XP 0/112  speed 0  luck 2", again);
        Assert.Contains("Luck 2 (0 new)", again);
        Assert.Contains("talent points 5  cicada level 0  XP 0/112  speed 0  luck 0", Host.Line(again, "talent"));
    }

    [Fact]
    public void CooldownTalentOpensOnceAnAbilityIsUnlocked()
    {
        string data = Host.NewDataFolder();
        Saves.Talents(data, 5);
        // With no ability unlocked CooldownPlus is locked. Once Vision is unlocked it buys for 2
        // points and lowers the cooldown preview from 52 to 49.
        Assert.Contains("CooldownPlus (locked)", Host.Line(Host.Play("click Upgrades\nshow", data), "buttons"));
        Saves.Unlocks(data, true, false, false, false);
        string output = Host.Play("click Upgrades\nclick CooldownPlus\nshow", data);
        Assert.Contains("talent points 3", output);
        Assert.Contains("CooldownNow: Now 52 | CooldownNext: Next 49", output);
    }

    [Fact]
    public void HighScoresShowInOrderWithTheBestInBold()
    {
        string data = Host.NewDataFolder();
        Saves.Talents(data, 0, scores: new[] { 50, 900, 300 });
        // High scores stay hidden until Expert is unlocked; after that they list best first, with
        // the top one in bold.
        string output = Host.Play("click HighScoreButton\nshow", data);
        Assert.Contains("HighScoreButton is not shown", output);
        Saves.Unlocks(data, false, false, false, true);
        Assert.EndsWith("Scoreone: <b>900</b> | Scoretwo: 300 | Scorethree: 50", Host.Line(Host.Play("click HighScoreButton\nshow", data), "texts"));

        // Session keeps one game running across Send calls. One hit and an exit through the cog
        // menu score 2, which joins the table as the fourth entry.
        using var game = new Session(data);
        string board = game.Send(Host.NewGame);
        game.Send("tap Tile" + Session.Target(board) + "\nwait 1\ntap Cog\nclick ExitMenu\nwait 1");
        Assert.EndsWith("Scoreone: <b>900</b> | Scoretwo: 300 | Scorethree: 50 | Scorefour: 2", Host.Line(game.Send("click HighScoreButton"), "texts"));
    }

    [Fact]
    public void ExpertGameHasFortyEightEnemiesAndOneCorruption()
    {
        string data = Host.NewDataFolder();
        Saves.Unlocks(data, false, false, false, true);
        // An unlocked Expert game starts wave 1 with 48 enemies, exactly one corrupted ability,
        // and the listed move speed, drop chance and cooldown.
        string output = Host.Play("click Expert\nwait 5\nshow", data);
        Assert.StartsWith("wave 1  lives 0  score 0  remaining 48  missed 0  EXPERT", Host.Line(output, "wave"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Host.Line(output, "abilities"), "corrupted"));
        Assert.Contains("move speed 0.0475  drop chance 5.5%  cooldown 28", output);
    }

    [Fact]
    public void DebugPanelGoesToWavesUnlocksAndDeletes()
    {
        string data = Host.NewDataFolder();
        // GoToWave jumps to the typed wave; text that is not a number starts wave 1.
        Assert.StartsWith("wave 25 ", Host.Line(Host.Play("set WaveField 25\nclick GoToWave\nwait 5\nshow", data), "wave"));
        Assert.StartsWith("wave 1 ", Host.Line(Host.Play("set WaveField abc\nclick GoToWave\nwait 5\nshow", data), "wave"));
        // UnlockAll ends the program; the next launch shows all four unlocks.
        Assert.EndsWith("quit", Host.Play("click UnlockAll\nshow", data).TrimEnd());
        Assert.Contains("unlocked: vision True, quake True, teleport True, expert True", Host.Play("click OptionsBack\nshow", data));
        // DeleteAll removes Info.dat, leaves PlayerPrefs.txt absent or blank, and locks Expert
        // again.
        Host.Play("click DeleteAll", data);
        string fresh = Host.Play("show", data);
        Assert.Contains("Expert (locked)", fresh);
        Assert.False(File.Exists(Path.Combine(data, "cache", "Info.dat")));
        Assert.False(File.Exists(Path.Combine(data, "PlayerPrefs.txt")) && File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")).Trim() != "");
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        string output = Host.Play("click Quit\nshow");
        // Quit plays the click sound and stops the music, and nothing is output after that.
        Assert.EndsWith("> click Quit\nsound ClickSound\nstopped Music", output.TrimEnd().Replace("\r", ""));
    }
}
