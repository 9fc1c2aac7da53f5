/*
 * Plays a new game through the host and checks the opening board: wave 1 with 28 listed enemies, a
 * weapon in one of six colours, and the cicada at tile 29.
 */
using System.Linq;
using Xunit;

public class HostTests
{
    [Fact]
    public void NewGameOpensTheBoardWithItsEnemies()
    {
        string output = Host.Play(Host.NewGame + "show");
        Assert.Contains("level 1 loaded", output);
        Assert.StartsWith("wave 1  lives 0  score 0  remaining 28", Host.Line(output, "wave "));
        Assert.Equal(28, Host.Line(output, "enemies").Split(':')[1].Split(',').Length);
        Assert.Matches("^weapon (blue|black|green|grey|red|yellow)$", Host.Line(output, "weapon"));
        Assert.Equal("cicada tile 29 facing 0", Host.Line(output, "cicada"));
    }
}
