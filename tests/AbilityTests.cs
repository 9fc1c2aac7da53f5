/*
 * Plays the abilities through a host Session and reads the text reports it returns. Vision, Quake
 * and Teleport each get a test, one test tracks cooldowns counted down by kills, and the last
 * calls Abilities.fillShockArray by reflection from every kind of board position. Unlocked is the
 * shared start for the played tests.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Vision, Quake, Teleport and their cooldowns, played through the host, and the quake's reach.</summary>
public class AbilityTests
{
    /// <summary>
    /// A positive cooldown writes a wave-1 save holding it and resumes that save with Continue.
    /// Zero starts a new game and declines the tutorial. Either way, five seconds pass before play.
    /// </summary>
    static Session Unlocked(int cooldown = 0)
    {
        string data = Host.NewDataFolder();
        Saves.Unlocks(data, true, true, true, false);
        if (cooldown > 0) Saves.Game(data, 1, cooldown: cooldown);
        var game = new Session(data);
        game.Send(cooldown > 0 ? "click Continue\nwait 5" : "click NewGame\nclick TutorialNo\nwait 5");
        return game;
    }

    [Fact]
    public void VisionShootsThreeOfAnyColourThenCoolsDown()
    {
        using var game = Unlocked();
        string shown = game.Send("tap Vision");
        Assert.Contains("weapon black (vision: any colour, 3 shots)", shown);
        Assert.Contains("enemies halted", shown);
        Assert.Contains("the screen is grey", shown);
        Assert.Contains("vision particles fly", shown);
        // Each pass shoots the first standing enemy whatever its colour, and 0.9 s lets the shot
        // land.
        for (int i = 0; i < 3; i++)
        {
            var standing = Session.Standing(shown).First();
            shown = game.Send("tap Tile" + standing.tile + "\nwait 0.9");
        }
        Assert.StartsWith("wave 1  lives 0  score 6  remaining 25  missed 0", Host.Line(shown, "wave"));
        Assert.DoesNotContain("the screen is grey", shown);
        Assert.DoesNotContain("halted", shown);
        Assert.Contains("Vision cooling down 55 (button down)", shown);
        Assert.DoesNotContain("ability used", game.Send("tap Vision"));
    }

    [Fact]
    public void QuakeDestroysTheCicadasRowAndColumn()
    {
        using var game = Unlocked();
        string before = game.Send("wait 11");
        string shown = game.Send("tap Quake");
        // The cicada starts on 29, in row 25..32 and column 5, 13, ..., 61. The reach is that row
        // and column without 29 itself, 14 tiles.
        int[] reach = { 25, 26, 27, 28, 30, 31, 32, 5, 13, 21, 37, 45, 53, 61 };
        int hit = Session.Standing(before).Count(e => reach.Contains(e.tile));
        Assert.True(hit > 0);
        Assert.DoesNotContain(Session.Standing(shown), e => reach.Contains(e.tile));
        Assert.Equal(Session.Standing(before).Count() - hit, Session.Standing(shown).Count());
        Assert.Contains("sound FX18 quake", shown);
        Assert.Contains("enemies halted", shown);
        // The comparison keeps order, so the report must list the black tiles in ascending tile
        // order.
        Assert.Equal(reach.OrderBy(t => t).Select(t => t + " black"), Host.Line(shown, "tiles lit").Split(": ")[1].Split(", ").Where(t => t.EndsWith("black")));
        // 0.1 s in, the camera has left the origin. Three seconds later it is back, and the black
        // tiles are gone.
        Assert.DoesNotContain("at 0.0,0.0", game.Send("wait 0.1"));
        string after = game.Send("wait 3");
        Assert.DoesNotContain("black", Host.Line(after, "tiles lit"));
        Assert.Contains("at 0.0,0.0", after);
        Assert.DoesNotContain("halted", after);
    }

    [Fact]
    public void TeleportLandsTheCicadaOnAFreeTile()
    {
        using var game = Unlocked();
        string shown = game.Send("wait 11\ntap Teleport");
        Assert.Contains("enemies halted", shown);
        int taken = Session.Standing(shown).First().tile;
        string[] lit = Host.Line(shown, "tiles lit").Split(": ")[1].Split(", ");
        Assert.DoesNotContain(taken + " blue", lit);
        // Blue tiles are the teleport targets: an enemy's tile is not one of them, and 27 is.
        Assert.Contains("27 blue", lit);
        Assert.DoesNotContain("teleport", game.Send("tap Tile" + taken));
        Assert.Contains("sound FX23 teleport", game.Send("tap Tile27"));
        shown = game.Send("wait 3");
        Assert.Equal("cicada tile 27 facing 0", Host.Line(shown, "cicada"));
        Assert.Equal("tiles lit: 27 green", Host.Line(shown, "tiles lit"));
        Assert.DoesNotContain("halted", shown);
        Assert.Contains("cicada tile 19 facing 90", game.Send("tap Tile19\nwait 4"));
    }

    [Fact]
    public void KillsCountCooldownsDownAndReadyButtonsFloatUp()
    {
        // A saved cooldown of 2 on all three. Each kill counts every ability down by one, so two
        // kills make them ready, and one more second lets the buttons float up.
        using var game = Unlocked(cooldown: 2);
        string shown = game.Send("wait 0.5");
        Assert.Contains("Vision cooling down 2 (button down); Quake cooling down 2 (button down); Teleport cooling down 2 (button down)", shown);
        shown = game.Send("tap Tile" + Session.Target(shown) + "\nwait 0.9");
        Assert.Contains("Vision cooling down 1 (button down); Quake cooling down 1 (button down); Teleport cooling down 1 (button down)", shown);
        shown = game.Send("tap Tile" + Session.Target(shown) + "\nwait 0.9");
        Assert.Contains("sound FX0 ability ready", shown);
        Assert.Contains("abilities: Vision ready; Quake ready; Teleport ready", game.Send("wait 1"));
        Assert.Contains("Quake cooling down 55 (button down)", game.Send("tap Quake\nwait 2"));
    }

    [Fact]
    public void QuakeReachesEveryTileInTheRowAndColumnFromCornersAndEdges()
    {
        var enemy = new GameObject("enemy") { tag = "enemy" };
        enemy.AddComponent<Enemy>();
        staticStatus.intialize();
        var cicadaObject = new GameObject("cicada");
        cicadaObject.AddComponent<cicada>();
        mainCamLaser.sCic = cicadaObject;
        MethodInfo fill = typeof(Abilities).GetMethod("fillShockArray", BindingFlags.NonPublic | BindingFlags.Static);
        // Corners 1, 8, 57 and 64, edge tiles 4, 25, 32 and 61, and the middle 29. For example, 8
        // lies in row (8-1)/8 = 0 and column (8-1)%8 = 7, so it reaches 1..7 and 16, 24, ..., 64.
        foreach (int pos in new[] { 1, 8, 57, 64, 4, 25, 32, 61, 29 })
        {
            cicada.setXY(pos);
            // Non-positive slots are dropped and the rest sorted, since only the set of tiles is
            // compared.
            var reached = ((int[])fill.Invoke(null, new object[] { pos })).Where(t => t > 0).OrderBy(t => t);
            var expected = Enumerable.Range(1, 64).Where(t => t != pos && ((t - 1) / 8 == (pos - 1) / 8 || (t - 1) % 8 == (pos - 1) % 8));
            Assert.Equal(expected, reached);
        }
        Object.Destroy(enemy);
        Object.Destroy(cicadaObject);
    }
}
