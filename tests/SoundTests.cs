/*
 * Plays games through a Session and checks the sound, mixer and vibration lines in its output.
 * Each test then changes an option in a data folder with Host.Play and plays again, checking that
 * the matching output is gone.
 */
using Xunit;

/// <summary>Sound, music and vibration, played through the host.</summary>
public class SoundTests
{
    [Fact]
    public void EffectsFollowTheFXOptionAndMusicFollowsThePlay()
    {
        using (var game = new Session())
        {
            string shown = game.Send(Host.NewGame);
            Assert.Contains("sound Music (music 1)", shown);
            // A hit on the target plays laser and impact; a tap on a tile with a non-matching
            // enemy plays a dud.
            shown = game.Send("tap Tile" + Session.Target(shown) + "\nwait 1");
            Assert.Contains("sound FX9 laser", shown);
            Assert.Contains("sound FX5 impact", shown);
            Assert.Contains("sound FX10 dud", game.Send("tap Tile" + Session.Target(shown, matching: false) + "\nwait 1"));
            // Pausing drops the music low-pass to 271, and resuming sets it back to 5000.
            Assert.Contains("mixer music lowpassFX = 271", game.Send("tap Cog"));
            Assert.Contains("mixer music lowpassFX = 5000", game.Send("click Resume"));
            // Sixty seconds without shooting end the game with death music, and the Music track
            // stops.
            shown = game.Send("wait 60");
            Assert.Contains("sound FX8 death music", shown);
            Assert.Contains("stopped Music", shown);
        }
        string data = Host.NewDataFolder();
        // With FX off, music still starts, but neither NormalModeSound nor any FX plays, even
        // through a game over.
        Host.Play("set SoundFXToggleOn false\nclick OptionsBack", data);
        using (var quiet = new Session(data))
        {
            string start = quiet.Send(Host.NewGame);
            Assert.Contains("sound Music (music 1)", start);
            Assert.DoesNotContain("sound NormalModeSound", start);
            string shown = quiet.Send("tap Tile" + Session.Target(start) + "\nwait 1\ntap Tile30\nwait 60");
            Assert.DoesNotContain("sound FX", shown);
            Assert.Contains("GameOver", Host.Line(shown, "panels"));
        }
    }

    [Fact]
    public void VibrationsFollowTheVibrateOption()
    {
        string data = Host.NewDataFolder();
        Saves.Unlocks(data, true, true, true, false);
        using (var game = new Session(data))
        {
            string shown = game.Send(Host.NewGame);
            // A hit buzzes for 100 ms; Quake plays two patterns, and exiting through the cog menu
            // plays a third.
            Assert.Contains("vibrate 100 ms", game.Send("tap Tile" + Session.Target(shown) + "\nwait 1"));
            shown = game.Send("tap Quake\nwait 4");
            Assert.Contains("vibrate pattern 0,50,25,50,25,50 repeat -1", shown);
            Assert.Contains("vibrate pattern 0,150,25,200,25,250,10,350,10,500,5,600,5,950 repeat -1", shown);
            Assert.Contains("vibrate pattern 0,100,50,100 repeat -1", game.Send("tap Cog\nclick ExitMenu"));
        }
        // Clicking the vibrate toggle turns it off, so hits, Vision and Quake then buzz nothing.
        Host.Play("click VibrateToggleOn\nclick OptionsBack", data);
        using (var still = new Session(data))
        {
            string shown = still.Send(Host.NewGame);
            Assert.DoesNotContain("vibrate", still.Send("tap Tile" + Session.Target(shown) + "\nwait 1\ntap Vision\nwait 1\ntap Quake\nwait 1"));
        }
    }
}
