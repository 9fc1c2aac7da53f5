/*
 * Calls Abilities directly, with no host, to pin the XP, level and talent numbers and what the
 * luck, cooldown and speed skills set. Both tests change shared statics, and the second puts the
 * skills back to 0 at its end.
 */
using Xunit;

/// <summary>The rules the board rests on, through the game's own classes.</summary>
public class BoardRuleTests
{
    [Fact]
    public void KillsGiveTheWavesShareOfXPAndLevelsPayTalentPoints()
    {
        Abilities.setCicadaLevel(0, 0, 0);
        staticStatus.wave = 1;
        Assert.Equal(4, Abilities.getXpPerKill());
        // 27 kills at 4 XP leave 108 and no level. The 28th reaches 112, giving level 1 with XP
        // back at 0, 2 talent points and 140 needed next.
        for (int i = 0; i < 27; i++) Abilities.addExp();
        Assert.Equal((0, 108, 0), (Abilities.getCicadaLevel(), Abilities.getExp(), Abilities.getTalents()));
        Abilities.addExp();
        Assert.Equal((1, 0, 2, 140), (Abilities.getCicadaLevel(), Abilities.getExp(), Abilities.getTalents(), Abilities.getExpReq()));
        staticStatus.wave = 41;
        Assert.Equal(0, Abilities.getXpPerKill());
        Abilities.setCicadaLevel(40, 0, 0);
        staticStatus.wave = 5;
        // From wave 41, and at level 40 even on wave 5, kills give no XP.
        Assert.Equal((0, 0), (Abilities.getXpPerKill(), Abilities.getExpReq()));
    }

    [Fact]
    public void SkillLevelsSetSpeedDropChanceAndCooldowns()
    {
        Abilities.pointsSetLuck(0);
        Assert.Equal(0.01f, Enemy.dropchance);
        Abilities.pointsSetLuck(10);
        Assert.Equal(0.1f, Enemy.dropchance);
        Abilities.pointsSetCoolDown(0);
        Assert.Equal((55, 55, 55), (Abilities.vision_CD, Abilities.ultrasonic_Shot_CD, Abilities.burrow_CD));
        Abilities.pointsSetCoolDown(1);
        Assert.Equal(52, Abilities.vision_CD);
        Abilities.pointsSetCoolDown(10);
        Assert.Equal((14, 14, 14), (Abilities.vision_CD, Abilities.ultrasonic_Shot_CD, Abilities.burrow_CD));
        Abilities.pointsSetMoveSpeed(6);
        Assert.Equal((0.04f, 2), (Abilities.movespeed, Abilities.rotationRate));
        Assert.Equal(160f, Abilities.getCurrentSpeed(), 3);
        Abilities.pointsSetMoveSpeed(0);
        Abilities.pointsSetLuck(0);
        Abilities.pointsSetCoolDown(0);
        Assert.Equal((0.025f, 1), (Abilities.movespeed, Abilities.rotationRate));
    }
}
