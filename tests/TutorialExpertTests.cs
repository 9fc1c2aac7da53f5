/*
 * Plays the tutorials and Expert mode through Host and Session, and checks some of their rules on
 * game components built in an empty level. The play tests follow the popups step by step, tapping
 * the tiles the scripted tutorial uses and finishing waves with Play.ClearWave. The Expert tests
 * give Session a seed that leads to a known corrupted ability. The component tests reach private
 * fields by reflection and reload level 0 at the end, so later tests start from an empty level.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tutorial and Expert mode, played through the host, and the rules they rest on.</summary>
public class TutorialExpertTests
{
    /// <summary>
    /// Picks the tutorial from a new game and waits for it to load.
    /// </summary>
    const string Begin = "click NewGame\nclick TutorialYes\nwait 5";

    /// <summary>
    /// Returns the text after the last "PopupText: " in the texts line, which is the popup on
    /// screen.
    /// </summary>
    static string Popup(string shown) => Host.Line(shown, "texts").Split("PopupText: ").Last();

    [Fact]
    public void FirstTutorialLeadsStepByStepIntoTheGame()
    {
        // The tutorial is wave 0 with 9 enemies and a blue weapon, and a tap before the first
        // popup is dismissed fires nothing.
        using var game = new Session();
        string shown = game.Send(Begin);
        Assert.StartsWith("This is you. A lonely cicada.", Popup(shown));
        Assert.StartsWith("wave 0  lives 0  score 0  remaining 9  missed 0  tutorial 0", Host.Line(shown, "wave"));
        Assert.Contains("blue", Host.Line(shown, "weapon"));
        Assert.DoesNotContain("laser", game.Send("tap Tile21"));
        shown = game.Send("click PopupContinue\nwait 2");
        Assert.StartsWith("The colour of the orbs represent", Popup(shown));
        // After the popup is dismissed, a tap on tile 8 leaves one X mark on the board.
        Assert.Contains("X marks on the board: 1", game.Send("tap Tile8\nwait 0.5"));
        // Shooting tile 21 turns the weapon yellow and leaves a yellow enemy on tile 37; a tap on
        // tile 30 still leaves the cicada on tile 29.
        shown = game.Send("wait 1\ntap Tile21\nwait 2");
        Assert.Equal("weapon yellow", Host.Line(shown, "weapon"));
        Assert.Contains(Session.Standing(shown), e => e.tile == 37 && e.colour == "yellow");
        Assert.Equal("cicada tile 29 facing 0", Host.Line(game.Send("tap Tile30\nwait 2"), "cicada"));
        // Killing the enemy on tile 37 drops a life there, and tapping the tile again collects it,
        // raising lives to 1.
        shown = game.Send("tap Tile37\nwait 2");
        Assert.Equal("life drops on tiles: 37", Host.Line(shown, "life drops"));
        Assert.StartsWith("A Life has dropped!", Popup(shown));
        shown = game.Send("tap Tile37\nwait 4");
        Assert.StartsWith("Your number of Lives", Popup(shown));
        Assert.StartsWith("wave 0  lives 1", Host.Line(shown, "wave"));
        shown = game.Send("click PopupContinue\nwait 3");
        Assert.Contains("sound FX3 hit", shown);
        Assert.StartsWith("The Hour Glass will show", Popup(shown));
        // Clearing the remaining enemies completes the tutorial, and continuing starts the real
        // wave 1 with 28 enemies and no tutorial mark.
        shown = Play.ClearWave(game, game.Send("click PopupContinue\nwait 2"));
        Assert.Contains("TutorialComplete", Host.Line(shown, "panels"));
        shown = game.Send("click TutorialContinue\nwait 2");
        Assert.StartsWith("wave 1  lives 0  score 0  remaining 28", Host.Line(shown, "wave"));
        Assert.DoesNotContain("tutorial", Host.Line(shown, "wave"));
    }

    [Fact]
    public void FailedTutorialRetriesFromItsSavedStart()
    {
        using var game = new Session();
        // Repeats the first tutorial up to its last popup, then waits out the wave so it is lost.
        game.Send(Begin + "\nclick PopupContinue\nwait 2\ntap Tile21\nwait 2\ntap Tile37\nwait 2\ntap Tile37\nwait 4\nclick PopupContinue\nwait 3\nclick PopupContinue\nwait 2");
        string over = game.Send("wait 60");
        Assert.Contains("TutorialGameOver", Host.Line(over, "panels"));
        // Retry restores the tutorial's opening: wave 0, 9 enemies, the first popup and a blue
        // weapon, with time not left stopped.
        string again = game.Send("click Retry\nwait 2");
        Assert.StartsWith("wave 0  lives 0  score 0  remaining 9  missed 0  tutorial 0", Host.Line(again, "wave"));
        Assert.StartsWith("This is you. A lonely cicada.", Popup(again));
        Assert.DoesNotContain("time stopped", again);
        Assert.Contains("blue", Host.Line(again, "weapon"));
    }

    [Fact]
    public void AbilityTutorialsOpenWhenWavesUnlockThem()
    {
        // For waves 9, 19 and 29, only the abilities earned before that wave are unlocked, and the
        // wave is saved with 10 lives. Clearing it and continuing opens the tutorial for the
        // ability the next wave brings.
        foreach (var (wave, ability, text) in new[] { (9, "Vision", "You have unlocked your first ability."), (19, "Quake", "You have unlocked your second ability."), (29, "Teleport", "You have unlocked your final ability.") })
        {
            string data = Host.NewDataFolder();
            Saves.Unlocks(data, wave > 9, wave > 19, false, false);
            Saves.Game(data, wave, lives: 10);
            using var game = new Session(data);
            Play.ClearWave(game, game.Send("click Continue\nwait 10"));
            string shown = game.Send("wait 1\nclick Continue\nwait 2");
            // Popups show line breaks as " / ", which are turned back into newlines before
            // comparing.
            Assert.StartsWith(text, Popup(shown).Replace(" / ", "\n"));
            Assert.Contains("arrow over " + ability, shown);
            shown = game.Send("tap " + ability + "\nwait 2");
            // The Vision tutorial ends once each revealed enemy is shot, the Teleport one after a
            // teleport to tile 27 and a cleared wave, and the Quake one by waiting alone.
            if (ability == "Vision")
                foreach (var e in Session.Standing(shown).ToList()) shown = game.Send("tap Tile" + e.tile + "\nwait 1");
            if (ability == "Teleport")
                shown = Play.ClearWave(game, game.Send("tap Tile27\nwait 4"));
            shown = game.Send("wait 6");
            Assert.Contains("TutorialComplete", Host.Line(shown, "panels"));
            shown = game.Send("click TutorialContinue\nwait 7");
            // Continuing after the tutorial leaves the player on the next wave with the new
            // ability ready.
            Assert.StartsWith($"wave {wave + 1}  lives ", Host.Line(shown, "wave"));
            Assert.Contains(ability + " ready", Host.Line(shown, "abilities"));
        }
    }

    [Fact]
    public void PausingInTheTutorialGivesThePopupBackItsTouches()
    {
        // Builds only what pausing needs: an options object, a music selector with a mixer, and a
        // popup whose UIGrowth holds its raycaster.
        Engine.LoadLevel(0);
        GameTime.soptionsmenu = new GameObject("options");
        var musicObject = new GameObject("music");
        // Unity runs Awake only when an inactive object is activated, so the mixer is assigned
        // before the MusicSelector wakes.
        musicObject.SetActive(false);
        musicObject.AddComponent<MusicSelector>().MasterMusicMixer = new UnityEngine.Audio.AudioMixer();
        musicObject.SetActive(true);
        // pauseGame toggles, so a pause left over from another test is undone first.
        if (staticStatus.ispaused()) staticStatus.pauseGame();
        var popup = new GameObject("popup");
        popup.SetActive(false);
        var touches = popup.AddComponent<GraphicRaycaster>();
        popup.AddComponent<UIGrowth>().gr = touches;
        (TutorialMode.tutorialmode, TutorialMode.tutorialSeq) = (true, 0);
        // Activating the popup in tutorial step 0 turns its touches off; pausing turns them on,
        // and unpausing turns them off again.
        popup.SetActive(true);
        Assert.False(touches.enabled);
        staticStatus.pauseGame();
        Assert.True(touches.enabled);
        staticStatus.pauseGame();
        Assert.False(touches.enabled);
        // If the popup has already enabled its touches, a pause followed by an unpause must leave
        // them on.
        touches.enabled = true; // a popup grows
        staticStatus.pauseGame();
        staticStatus.pauseGame();
        Assert.True(touches.enabled);
        TutorialMode.tutorialmode = false;
        Engine.LoadLevel(0);
    }

    /// <summary>
    /// Seeds an Expert save at wave 1 with 20 lives and every ability unlocked, then continues it
    /// in a Session with the given seed. It checks that the seed corrupted the expected ability and
    /// disc.
    /// </summary>
    static (Session game, string shown) Expert(int seed, string corrupted, string disc)
    {
        string data = Host.NewDataFolder();
        Saves.Unlocks(data, true, true, true, true);
        Saves.Game(data, 1, lives: 20, expert: true);
        var game = new Session(data, seed);
        string shown = game.Send("click ContinueExpert\nwait 5");
        Assert.Contains(corrupted + " corrupted (button down)", Host.Line(shown, "abilities"));
        Assert.Equal("corrupted disc: " + disc, Host.Line(shown, "corrupted disc"));
        return (game, shown);
    }

    /// <summary>Shoots until fewer enemies stand than the lowest secret number (18), then waits for the sign.</summary>
    static string ShootUntil(Session game, string shown, string sign)
    {
        string all = "";
        // Shooting stops at 16 remaining or once the sign appears; then up to 30 one-second waits
        // follow. All output is gathered because the sign can appear in any step.
        while (Host.Number(shown, "wave", "remaining ") > 16 && !all.Contains(sign))
            all += shown = game.Send("tap Tile" + Session.Target(shown) + "\nwait 0.85");
        for (int i = 0; i < 30 && !all.Contains(sign); i++) all += shown = game.Send("wait 1");
        Assert.Contains(sign, all);
        return shown;
    }

    [Fact]
    public void CorruptedQuakeActsByItselfAndItsDeadReturn()
    {
        var (game, shown) = Expert(1, "Quake", "earth");
        using (game)
        {
            Assert.Contains("qCorrupt", Host.Line(shown, "panels"));
            // Teleporting first moves the cicada to tile 36.
            Assert.StartsWith("cicada tile 36 ", Host.Line(game.Send("tap Teleport\ntap Tile36\nwait 4"), "cicada"));
            // The corrupted quake lights black tiles, and within 4 seconds the remaining count
            // rises as killed enemies return.
            shown = ShootUntil(game, shown, "sound FX19 corrupted quake");
            Assert.Contains("black", Host.Line(shown, "tiles lit"));
            int remaining = Host.Number(shown, "wave", "remaining ");
            Assert.True(Host.Number(game.Send("wait 4"), "wave", "remaining ") > remaining);

            // Clearing the wave opens the Expert bonus panel with full accuracy, distance 2 and a
            // time under ten minutes. A no-miss bonus shows 3 seconds later.
            shown = Play.ClearWave(game, game.Send("wait 0.1"));
            shown = game.Send("wait 1");
            Assert.Contains("ExpertWaveComplete", Host.Line(shown, "panels"));
            Assert.Contains("bAccuracy: 100.0%", Host.Line(shown, "texts"));
            Assert.Contains("txtDistance: DISTANCE 2", Host.Line(shown, "texts"));
            Assert.Matches(@"bTime: 00:0\d:\d\d", Host.Line(shown, "texts"));
            string later = game.Send("wait 3");
            Assert.True(later.Contains("bNoMiss: +"), later);
            // The corruption does not carry into wave 2.
            shown = game.Send("click ExpertContinue\nwait 1");
            Assert.StartsWith("wave 2 ", Host.Line(shown, "wave"));
            Assert.DoesNotContain("Quake corrupted", Host.Line(shown, "abilities"));
        }
    }

    [Fact]
    public void CorruptedVisionRaisesShieldsThatTakeThreeHits()
    {
        var (game, shown) = Expert(2, "Vision", "eye");
        using (game)
        {
            // Once the screen greys, enemies carry shields. Three hits on the target each play a
            // shield hit, after which the grey and the shields are gone.
            shown = ShootUntil(game, shown, "the screen is grey");
            Assert.Contains(" shield ", Host.Line(shown, "enemies"));
            string all = "";
            for (int i = 0; i < 3; i++)
                all += shown = game.Send("tap Tile" + Session.Target(shown) + "\nwait 0.85");
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(all, "sound FX22 shield hit").Count);
            Assert.DoesNotContain("the screen is grey", shown);
            Assert.DoesNotContain(" shield ", Host.Line(shown, "enemies"));
        }
    }

    [Fact]
    public void CorruptedTeleportBringsAnEnemyNextToTheCicada()
    {
        var (game, shown) = Expert(3, "Teleport", "teleport");
        using (game)
        {
            // After the corrupted teleport, enemies halt briefly; 3.5 seconds later they move
            // again and one stands at distance 1 from the cicada.
            shown = ShootUntil(game, shown, "sound FX24 corrupted teleport");
            Assert.Contains("enemies halted", game.Send("wait 0.5"));
            shown = game.Send("wait 3");
            Assert.DoesNotContain("halted", shown);
            Assert.Contains(Session.Standing(shown), e => Session.Distance(e.tile, Session.Cicada(shown)) == 1);
        }
    }

    [Fact]
    public void ShieldModeTakesTheWeaponColourOnlyFromShieldsStillUp()
    {
        Engine.LoadLevel(0);
        TutorialMode.tutorialmode = false;
        // Two enemies each get a shield whose renderer, one red and one blue, is written into the
        // private mr field.
        FieldInfo look = typeof(shields).GetField("mr", BindingFlags.Instance | BindingFlags.NonPublic);
        var made = new System.Collections.Generic.List<shields>();
        foreach (Color colour in new[] { Color.red, Color.blue })
        {
            var enemy = new GameObject("enemy") { tag = "enemy" };
            enemy.AddComponent<Enemy>();
            var shield = new GameObject("shield");
            shield.transform.parent = enemy.transform;
            var renderer = shield.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = new Material();
            renderer.material.color = colour;
            made.Add(shield.AddComponent<shields>());
            look.SetValue(made[^1], renderer);
        }
        // With shield mode on and the red shield down, twenty weapon rolls all give blue, the
        // colour of the only shield still up.
        FieldInfo mode = typeof(ExpertControl).GetField("_shieldMode", BindingFlags.Static | BindingFlags.NonPublic);
        mode.SetValue(null, true);
        made[0].deactivateShield();
        Assert.False(made[0].isShieldOn());
        for (int i = 0; i < 20; i++) Assert.Equal(Color.blue, staticStatus.randomizeWeapon());
        // Shield mode is a static field, so it is switched off before the level reloads.
        mode.SetValue(null, false);
        Engine.LoadLevel(0);
    }

    [Fact]
    public void ExpertBonusesAddToTheScore()
    {
        var panel = new GameObject("bonuses");
        var bonus = panel.AddComponent<BonusManager>();
        // Each private Text field on BonusManager gets a Text for the bonus methods to write to,
        // and waveMultiplier is set to 30.
        foreach (FieldInfo f in typeof(BonusManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Text)))
            f.SetValue(bonus, new GameObject(f.Name).AddComponent<Text>());
        typeof(BonusManager).GetField("waveMultiplier", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bonus, 30);
        AccurateTime._AT = new GameObject("time").AddComponent<AccurateTime>();
        // Four clicks, each followed by a hit, leave no misses.
        for (int i = 0; i < 4; i++) { AccurateTime._AT.enemyClicked(); AccurateTime._AT.enemyHit(); }
        (Abilities.visionCorrupted, Abilities.earthCorrupted, Abilities.teleCorrupted) = (false, false, true);
        staticStatus.score = 1000;
        staticStatus.lives = 2;
        bonus.EarthBonus(5);
        bonus.EarthBonus(12);
        bonus.TeleBonus(3, true);
        Abilities.visionshot = 1;
        foreach (int colour in new[] { 0, 4 }) { bonus.setColourMatch(colour); bonus.checkColourMatch(colour); }
        Abilities.visionshot = 0;
        bonus.calculateBonuses();
        // blue and red: 150*30 each; Richter 5: 5*2*30; magnitude 12: 12*20*30 + 200*30; lives: 2*30*10; no miss: 100*30; the teleport is corrupted
        Assert.Equal(1000 + 9000 + 300 + 7200 + 6000 + 600 + 3000, staticStatus.score);
        // FixedUpdate is invoked 2000 times by reflection. After that the sub-score text must read
        // the 26100 gained and the final score text the 27100 total.
        MethodInfo step = typeof(BonusManager).GetMethod("FixedUpdate", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < 2000; i++) step.Invoke(bonus, null);
        Text Shown(string name) => (Text)typeof(BonusManager).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bonus);
        Assert.Equal((staticStatus.score - 1000).ToString(), Shown("bSubScore").text);
        Assert.Equal(staticStatus.score.ToString(), Shown("bFinalScore").text);
        Object.Destroy(panel);
    }
}
