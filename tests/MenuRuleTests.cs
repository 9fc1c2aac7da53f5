/*
 * Drives the menu's rule classes directly, without the host: talent costs and refunds in
 * PointsSystem and Abilities, the four-slot score table, save files read back by SaveAndLoad, and
 * option values restored by SavePerfs. This state lives in static fields, so each test first sets
 * the values it relies on. Shared values such as the sound option or the move level are put back
 * at the end, so later tests start from known values.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the main menu rests on, through the game's own classes.</summary>
public class MenuRuleTests
{
    [Fact]
    public void TalentCostsRiseByOneUpToTheCapAndRefundToTheOpeningLevel()
    {
        PointsSystem.setMove(0); PointsSystem.setLuck(0); PointsSystem.setCD(0);
        Abilities.setCicadaLevel(0, 0, 65);
        // Records the current levels as the opening ones; the refund checks below depend on this,
        // since a later refund is refused once setTemps has been called again.
        PointsSystem.setTemps();
        int spent = 0;
        // Buying at level n costs n + 2 points, so ten purchases cost 2 + 3 + ... + 11 = 65,
        // exactly the talents given, and the loop ends at level 10 with 0 left.
        for (int level = 0; level < 10; level++)
        {
            Assert.Equal(level + 2, PointsSystem.getlevelcost(level));
            Assert.True(PointsSystem.setAbility(PointsSystem.getMove(), 0));
            spent += level + 2;
            Assert.Equal(65 - spent, Abilities.getTalents());
        }
        // Level 10 is the cap: its cost reads -1 and buying fails, and the full move level leaves
        // movespeed at 0.1 and rotationRate at 2.
        Assert.Equal(-1, PointsSystem.getlevelcost(10));
        Assert.False(PointsSystem.setAbility(PointsSystem.getMove(), 0));
        Assert.Equal(0.1f, Abilities.movespeed);
        Assert.Equal(2, Abilities.rotationRate);

        Assert.Equal(0, Abilities.getTalents());
        // With no points left, a luck purchase must fail and leave luck at 0.
        Assert.False(PointsSystem.setAbility(PointsSystem.getLuck(), 1));
        Assert.Equal(0, PointsSystem.getLuck());

        // Refunding from level 10 returns the last level's cost, 11, because the opening level
        // recorded earlier was 0.
        Assert.True(PointsSystem.reduceAbility(PointsSystem.getMove(), 0));
        Assert.Equal((9, 11), (PointsSystem.getMove(), Abilities.getTalents()));
        // Now level 9 is the opening one, so a further refund is refused.
        PointsSystem.setTemps();
        Assert.False(PointsSystem.reduceAbility(PointsSystem.getMove(), 0));
        // Spends the 11 again and sets level 10 by hand, so ResetTalents has all ten levels to
        // refund.
        Abilities.deductTalents(11);
        PointsSystem.setMove(10);

        // ResetTalents returns all 65 points and puts movespeed and vision_CD back to their
        // level-0 values.
        PointsSystem.ResetTalents();
        Assert.Equal(65, Abilities.getTalents());
        Assert.Equal(0.025f, Abilities.movespeed);
        Assert.Equal(55, Abilities.vision_CD);
    }

    [Fact]
    public void ATalentButtonWithoutAMinusStillBuys()
    {
        Engine.LoadLevel(0);
        // The click can reach soundFXManager, so one is created; soundfx is set to 0 for the test
        // and put back to 1 at the end.
        new GameObject("sounds").AddComponent<soundFXManager>();
        staticStatus.soundfx = 0;
        PointsSystem.setMove(0);
        Abilities.setCicadaLevel(0, 0, 5);
        PointsSystem.setTemps();
        // A SkillMinus of type 1 acts as a plus button with no minus partner. increase must still
        // buy level 1 for 2 points, leaving 3 of 5, and light the first of its ten segments.
        var plus = new GameObject("plus").AddComponent<SkillMinus>();
        plus.type = 1;
        plus.segs = Enumerable.Range(0, 10).Select(i => new GameObject("seg").AddComponent<Image>()).ToArray();
        foreach (Image seg in plus.segs) seg.enabled = false;
        plus.increase();
        Assert.True(plus.segs[0].enabled);
        Assert.Equal((1, 3), (PointsSystem.getMove(), Abilities.getTalents()));
        staticStatus.soundfx = 1;
        PointsSystem.setMove(0);
    }

    [Fact]
    public void HighScoresKeepTheBestFourInOrder()
    {
        var scores = new checkScore();
        // Six scores go in. Only the best four stay, high to low; both tied 300s are kept, and 50
        // and 10 drop out.
        foreach (int s in new[] { 50, 900, 300, 300, 10, 1000 }) scores.addScore(s);
        Assert.Equal(new[] { 1000, 900, 300, 300 }, scores.getScoreArray());
    }

    [Fact]
    public void SavesRoundTripThroughTheSaveFolder()
    {
        // Writes unlock, talent and game saves, zeroes the in-memory values, then checks that
        // loading brings them back.
        string data = Host.NewDataFolder();
        Saves.Unlocks(data, true, true, false, false);
        Saves.Talents(data, 7, move: 2, luck: 1, cd: 3, scores: new[] { 40, 80 });
        Saves.Game(data, 14, lives: 3, score: 250);

        PointsSystem.setMove(0); PointsSystem.setLuck(0); PointsSystem.setCD(0);
        Abilities.setCicadaLevel(0, 0, 0);
        SaveAndLoad.LoadMyTalents();
        Assert.Equal((2, 1, 3, 7), (PointsSystem.getMove(), PointsSystem.getLuck(), PointsSystem.getCD(), Abilities.getTalents()));
        // The two saved scores come back best first, and the two empty slots read 0.
        Assert.Equal(new[] { 80, 40, 0, 0 }, checkScore._cs.getScoreArray());
        Assert.Equal(Abilities.getArrCooldown(2), Abilities.vision_CD);

        staticStatus.wave = 1; staticStatus.lives = 0;
        SaveAndLoad.LoadGameState();
        Assert.Equal((14, 3, 250), (staticStatus.wave, staticStatus.lives, staticStatus.score));
        // Loading the game state deletes SaveGame.dat, so a save can be continued only once.
        Assert.False(File.Exists(Path.Combine(data, "cache", "SaveGame.dat")));

        // A save with -1 lives is not restored: the wave becomes 1, not the saved 9 or the 5 set
        // here.
        Saves.Game(data, 9, lives: -1);
        staticStatus.wave = 5;
        SaveAndLoad.LoadGameState();
        Assert.Equal(1, staticStatus.wave);
    }

    [Fact]
    public void OptionsLoadOnlyValidValuesAndTheTutorialOfferOnce()
    {
        // Points the save location at a fresh folder through BIOLITH_DATA; finally clears it even
        // when an assertion fails.
        System.Environment.SetEnvironmentVariable("BIOLITH_DATA", Host.NewDataFolder());
        try
        {
            (staticStatus.music, staticStatus.soundfx, staticStatus.vibrate) = (0, 0, 1);
            SavePerfs.SP.OptionsSave();
            // 7 is not a valid music setting, so Load keeps the current music value 1 and still
            // restores the saved soundfx 0 and vibrate 1.
            PlayerPrefs.SetInt("Music", 7);
            (staticStatus.music, staticStatus.soundfx, staticStatus.vibrate) = (1, 1, 0);
            SavePerfs.offerTutorial = true;
            SavePerfs.SP.Load();
            Assert.Equal((1, 0, 1), (staticStatus.music, staticStatus.soundfx, staticStatus.vibrate));
            Assert.True(SavePerfs.offerTutorial);
            // Marking the tutorial done makes the next Load stop offering it.
            SavePerfs.SP.tutorialCompleted();
            SavePerfs.SP.Load();
            Assert.False(SavePerfs.offerTutorial);
        }
        finally { System.Environment.SetEnvironmentVariable("BIOLITH_DATA", null); }
    }
}
