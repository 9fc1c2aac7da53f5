/*
 * Plays whole games through the host, either as one script run by Host.Play or as a Session fed
 * commands by Send, and checks the report lines and the sound and event lines that come back.
 * Saves prepares data folders so a game can start mid-run on a chosen wave with chosen lives,
 * score, cooldown, luck or talent points. Walk steers the cicada around standing enemies.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The board, played through the host.</summary>
public class BoardTests
{
    static string Continue(Session game) => game.Send("click Continue\nwait 5");

    [Fact]
    public void BoardStartsWithTheHudAndEachBandsPicture()
    {
        string start = Host.Play(Host.NewGame + "show\nwait 1\nshow");
        // Splitting on the echoed command gives the text before the first show, then one piece per
        // show.
        string[] shows = start.Split("> show");
        Assert.Contains("Lives: 00 | Wave: 01/50 | Score: 0", shows[1]);
        Assert.Contains("camera size 5 at 0.0,0.0  board board 1  music music 1", shows[1]);
        Assert.True(Host.Number(shows[2], "hourglass", "hourglass 0.") < Host.Number(shows[1], "hourglass", "hourglass 0."));
        // The screen size changes the orthographic size: 5 by default, 6.43 at 1024x768 and 5.8 at
        // 1280x800.
        Assert.Contains("camera size 6.43", Host.Play(Host.NewGame + "show", args: " --screen 1024x768"));
        Assert.Contains("camera size 5.8", Host.Play(Host.NewGame + "show", args: " --screen 1280x800"));

        // Jumping to wave 20 first holds the band picture with time stopped. Five seconds later,
        // play runs on that band's board and music.
        string band = Host.Play("set WaveField 20\nclick GoToWave\nwait 5\nshow\nwait 5\nshow");
        shows = band.Split("> show");
        Assert.Contains("level 1 (time stopped)", shows[1]);
        Assert.Contains("FadeImage: [wave picture 2]", shows[1]);
        Assert.DoesNotContain("time stopped", shows[2]);
        Assert.Contains("board board 3  music music 3", shows[2]);
    }

    [Fact]
    public void CicadaWalksToNeighboursOnly()
    {
        using var game = new Session();
        game.Send(Host.NewGame);
        // Tile 31 is two tiles away, so the cicada stays on 29. Then each tap moves one tile: +1
        // faces 0, +8 faces 270, -1 faces 180 and -8 faces 90.
        Assert.Contains("cicada tile 29 facing 0", game.Send("tap Tile31\nwait 2"));
        Assert.Contains("cicada tile 30 facing 0", game.Send("tap Tile30\nwait 1.5"));
        Assert.Contains("cicada tile 38 facing 270", game.Send("tap Tile38\nwait 4"));
        Assert.Contains("cicada tile 37 facing 180", game.Send("tap Tile37\nwait 4"));
        Assert.Contains("cicada tile 29 facing 90", game.Send("tap Tile29\nwait 4"));
    }

    [Fact]
    public void MatchingShotKillsAndDudMisses()
    {
        string data = Host.NewDataFolder();
        Saves.Game(data, 3, cooldown: 5);
        using var game = new Session(data);
        string before = Continue(game);
        string shot = game.Send("tap Tile" + Session.Target(before) + "\nwait 1");
        Assert.Contains("sound FX9 laser", shot);
        Assert.StartsWith("wave 3  lives 0  score 6  remaining 27  missed 0", Host.Line(shot, "wave"));
        Assert.Contains("XP 6/112", shot);
        Assert.Contains("Vision locked; Quake locked; Teleport locked", shot.Replace(" (button down)", ""));
        // The kill leaves one corpse, which is gone five seconds later.
        Assert.Contains("corpses on the board 1", shot);

        string dud = game.Send("tap Tile" + Session.Target(shot, matching: false) + "\nwait 1");
        Assert.Contains("sound FX10 dud", dud);
        Assert.StartsWith("wave 3  lives 0  score 6  remaining 27  missed 1", Host.Line(dud, "wave"));
        Assert.Contains("corpses on the board 0", game.Send("wait 5"));
    }

    [Fact]
    public void EnemiesStepTowardsTheCicadaOnTime()
    {
        using var game = new Session();
        // The first step comes between 8.7 and 9.1 s, and the next between 18.6 and 19.2 s.
        string before = game.Send(Host.NewGame + "wait 8.7");
        Assert.DoesNotContain("enemies step", before);
        Assert.Contains("sound FX6 enemies step", game.Send("wait 0.4"));
        string after = game.Send("wait 9.5");
        Assert.DoesNotContain("enemies step", after);
        var was = Session.Standing(before).Select(e => e.tile).ToList();
        var now = Session.Standing(after).Select(e => e.tile).ToList();
        // After a step, no two enemies share a tile, their summed distance to the cicada on 29
        // shrinks, and each new tile lies within one of some old tile.
        Assert.Equal(now.Count, now.Distinct().Count());
        Assert.True(now.Sum(t => Session.Distance(t, 29)) < was.Sum(t => Session.Distance(t, 29)));
        Assert.All(now, t => Assert.Contains(was, w => Session.Distance(w, t) <= 1));
        Assert.Contains("enemies step", game.Send("wait 0.6"));
    }

    [Fact]
    public void HitsCostALifeOrEndTheGame()
    {
        string data = Host.NewDataFolder();
        Saves.Game(data, 1, lives: 2);
        using var game = new Session(data);
        string shown = Continue(game);
        // Waits up to 60 one-second turns for the first hit. The hit costs one of two lives and
        // leaves no enemy beside the cicada.
        for (int i = 0; i < 60 && !shown.Contains("sound FX3 hit"); i++) shown = game.Send("wait 1");
        Assert.Contains("the hit flash shows", shown);
        Assert.StartsWith("wave 1  lives 1", Host.Line(shown, "wave"));
        Assert.DoesNotContain(Session.Standing(shown), e => Session.Distance(e.tile, 29) == 1);

        // A new game with 3 saved talent points ends within 50 s, and the game-over panel shows
        // the 3 points.
        string points = Host.NewDataFolder();
        Saves.Talents(points, 3);
        string over = Host.Play(Host.NewGame + "wait 50\nshow", points);
        Assert.Contains("sound FX8 death music", over);
        Assert.Contains("level 1 (time stopped)", over);
        Assert.Contains("GameOver", Host.Line(over, "panels"));
        Assert.Contains("GameOverPoints: 3 | GameOverXPCircle", over);
        Assert.Contains("GameOverTalentPoints: 3", over);
    }

    [Fact]
    public void LifeDropsFlashVanishOrAreCollected()
    {
        string data = Host.NewDataFolder();
        // Luck 10 sets the drop chance to 0.1, and the loop shoots up to 40 times until two drops
        // have come.
        Saves.Talents(data, 0, luck: 10);
        using var game = new Session(data);
        string shown = game.Send(Host.NewGame + "wait 10");
        int dropped = 0;
        for (int i = 0; i < 40 && dropped < 2; i++)
        {
            shown = game.Send("tap Tile" + Session.Target(shown) + "\nwait 0.85");
            if (!shown.Contains("sound FX11 life dropped")) continue;
            int tile = Host.Number(shown, "life drops", "tiles: ");
            // The first drop is left alone: it flashes after 10.5 s and is gone 5 s later. The
            // second is walked to and collected, which shields the cicada and adds a life.
            if (++dropped == 1)
            {
                Assert.Contains("(flashing)", game.Send("wait 10.5"));
                Assert.Null(Host.Line(shown = game.Send("wait 5"), "life drops"));
            }
            else
            {
                shown = Walk(game, shown, tile);
                Assert.Contains("sound FX12 life collected", shown);
                Assert.Contains("shielded", Host.Line(shown, "cicada"));
                Assert.StartsWith("wave 1  lives 1", Host.Line(shown, "wave"));
            }
        }
        Assert.Equal(2, dropped);
    }

    /// <summary>Walks the cicada tile by tile to a tile, around standing enemies.</summary>
    static string Walk(Session game, string shown, int tile)
    {
        // Keeps every report on the way, so sounds from any step, such as the collection sound,
        // reach the caller.
        string all = "";
        for (int steps = 0; steps < 12 && Session.Cicada(shown) != tile; steps++)
        {
            int from = Session.Cicada(shown);
            var blocked = Session.Standing(shown).Select(e => e.tile).ToHashSet();
            // Greedy choice: of the four neighbours that are on the board, at Distance 1 and free
            // of enemies, it takes the one nearest the target. First throws when all are blocked.
            int next = new[] { from + 8, from - 8, from + 1, from - 1 }
                .Where(n => n >= 1 && n <= 64 && Session.Distance(n, from) == 1 && !blocked.Contains(n))
                .OrderBy(n => Session.Distance(n, tile)).First();
            shown = game.Send("tap Tile" + next);
            // Waits in half-second steps, at most 12, until the cicada stands on that tile and is
            // no longer walking.
            for (int i = 0; i < 12 && (Session.Cicada(shown) != next || shown.Contains(" walking")); i++) all += shown = game.Send("wait 0.5");
        }
        return all + shown;
    }

    [Fact]
    public void ClearingAWaveCompletesItAndUnlocksAbilities()
    {
        // Three separate games: wave 1 cleared and continued into wave 2, wave 9 cleared into the
        // tutorial after which Vision is ready, and wave 50 cleared into level 2's
        // congratulations.
        using (var game = new Session())
        {
            string done = Play.ClearWave(game, game.Send(Host.NewGame));
            Assert.Contains("WaveComplete", Host.Line(done, "panels"));
            Assert.Contains("VisionWave: WAVE / 10", done);
            string filled = done + game.Send("wait 2");
            Assert.Contains("sound FX7 level up", filled);
            Assert.Contains("WaveCompleteXPGreenCircle: fill 0.15", filled);
            Assert.StartsWith("wave 2  lives 0  score 56  remaining 28", Host.Line(game.Send("click Continue\nwait 1"), "wave"));
        }
        {
            string data = Host.NewDataFolder();
            Saves.Game(data, 9, lives: 10);
            using var game = new Session(data);
            string done = Play.ClearWave(game, Continue(game));
            Assert.Contains("tutorial 1", Host.Line(done, "wave"));
            Assert.Contains("VisionSpin1", string.Join(",", Host.Line(done, "texts")));
            Assert.Contains("Vision ready", Host.Line(game.Send("click Continue\nwait 1"), "abilities"));
        }
        {
            string data = Host.NewDataFolder();
            Saves.Game(data, 50, lives: 30, score: 1000);
            using var game = new Session(data);
            string done = Play.ClearWave(game, Continue(game));
            Assert.Contains("level 2 loaded", done + game.Send("wait 1"));
            Assert.Contains("CompleteText: Congratulations!", game.Send(""));
        }
    }

    [Fact]
    public void EnoughXPRaisesTheCicadaLevel()
    {
        using var game = new Session();
        // At wave 40 one kill overshoots the 140 XP needed by far, yet each kill raises the level
        // by only one, and the surplus stays shown.
        string shown = game.Send("set WaveField 40\nclick GoToWave\nwait 11");
        shown = game.Send("tap Tile" + Session.Target(shown) + "\nwait 1");
        Assert.Contains("talent points 2  cicada level 1  XP 10534/140", shown);
        shown = game.Send("tap Tile" + Session.Target(shown) + "\nwait 1");
        Assert.Contains("talent points 4  cicada level 2  XP 21040/168", shown);
        Assert.Contains("level bar 1.00", shown);
    }

    [Fact]
    public void CogPausesAndFocusPausesMidWave()
    {
        using var game = new Session();
        game.Send(Host.NewGame);
        // The cog stops time and sets the music mixer's lowpassFX. Losing focus mid-wave opens the
        // pause menu.
        string paused = game.Send("tap Cog");
        Assert.Contains("level 1 (time stopped)", paused);
        Assert.Contains("mixer music lowpassFX = 271", paused);
        string resumed = game.Send("click Resume");
        Assert.DoesNotContain("time stopped", resumed);
        Assert.DoesNotContain("PauseMenu", Host.Line(resumed, "panels"));
        Assert.Contains("PauseMenu", Host.Line(game.Send("focus off\nfocus on"), "panels"));
    }

    [Fact]
    public void LeavingSavesRestartingReplays()
    {
        {
            string data = Host.NewDataFolder();
            Saves.Game(data, 4, lives: 1, score: 20, cooldown: 3);
            using var game = new Session(data);
            Continue(game);
            // Save and quit returns to a menu offering wave 4, and Continue restores lives, score
            // and the full 28 remaining.
            string menu = game.Send("tap Cog\nclick SaveQuit\nwait 1");
            Assert.Contains("ContinueWave: WAVE 4", menu);
            Assert.StartsWith("wave 4  lives 1  score 20  remaining 28  missed 0", Host.Line(Continue(game), "wave"));
            // Leaving through ExitMenu removes the Continue button, while the talents file is
            // still written under the data folder's cache folder.
            string exit = game.Send("tap Cog\nclick ExitMenu\nwait 1");
            Assert.DoesNotContain("Continue", Host.Line(exit, "buttons"));
            Assert.True(File.Exists(Path.Combine(game.Data, "cache", "Talents.dat")));
        }
        string restart = Host.Play(Host.NewGame + "tap Tile30\nwait 5\ntap Cog\nclick Restart\nwait 1\nshow");
        Assert.Equal("cicada tile 29 facing 0", Host.Line(restart, "cicada"));
        Assert.StartsWith("wave 1  lives 0  score 0  remaining 28", Host.Line(restart, "wave"));

        {
            string data = Host.NewDataFolder();
            Saves.Game(data, 50, lives: 30);
            using var game = new Session(data);
            Play.ClearWave(game, Continue(game));
            // Finishing wave 50 and taking FinishedNormal returns to level 0 with the Expert
            // button offered.
            string menu = game.Send("wait 1\nclick FinishedNormal\nwait 2");
            Assert.Contains("level 0 loaded", menu);
            Assert.Contains("Expert,", Host.Line(menu, "buttons"));
        }
    }
}
