using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a command script through a fresh host process with its own data folder.</summary>
static class Host
{
    /// <summary>
    /// Each call gets a unique folder, so saves from one run never reach another.
    /// </summary>
    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "biolith-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static Process Start(string data, int seed, string args = "")
    {
        // args is appended right after the dll path, so it must begin with a space.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Biolith.dll") + args)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        // Both values are set only in the child's environment.
        start.Environment["BIOLITH_DATA"] = data;
        start.Environment["BIOLITH_SEED"] = seed.ToString();
        return Process.Start(start);
    }

    public static string Play(string script, string data = null, int seed = 1, string args = "")
    {
        using var p = Start(data ?? NewDataFolder(), seed, args);
        // Carriage returns are stripped so commands split on \n. The trailing quit and the closed
        // input let ReadToEnd return.
        p.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        // Any output containing "exception" fails the test.
        Assert.DoesNotContain("exception", output);
        return output;
    }

    /// <summary>The commands that start a new game from a fresh menu, the tutorial declined.</summary>
    public const string NewGame = "click NewGame\nclick TutorialNo\nwait 5\n";

    /// <summary>The last `show` report's line that starts with the given words.</summary>
    public static int Number(string output, string start, string after) =>
        int.Parse(System.Text.RegularExpressions.Regex.Match(Line(output, start), System.Text.RegularExpressions.Regex.Escape(after) + "(-?\\d+)").Groups[1].Value);

    /// <summary>
    /// Returns the last matching line without its trailing \r, or null when no line matches.
    /// </summary>
    public static string Line(string output, string start)
    {
        string found = null;
        foreach (string line in output.Split('\n'))
            if (line.StartsWith(start)) found = line.TrimEnd();
        return found;
    }
}

/// <summary>A host played command by command: each command's output comes back with a `show` after it.</summary>
sealed class Session : IDisposable
{
    readonly Process process;
    public readonly string Data;

    public Session(string data = null, int seed = 1)
    {
        Data = data ?? Host.NewDataFolder();
        process = Host.Start(Data, seed);
        // Reads past the start-up output up to the first show, so each later Send returns only its
        // own commands' output.
        Send("");
    }

    public string Send(string commands)
    {
        // The line starting "texts and pictures:" ends a show report. Reading stops there, or at
        // end of output if the host exits first.
        process.StandardInput.Write(commands + "\nshow\n");
        process.StandardInput.Flush();
        var output = new System.Text.StringBuilder();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null)
        {
            output.AppendLine(line);
            if (line.StartsWith("texts and pictures:")) break;
        }
        Assert.DoesNotContain("exception", output.ToString());
        return output.ToString();
    }

    /// <summary>The nearest tile to the cicada where an enemy of the weapon's colour (or another) stands, from a `show`;
    /// an enemy behind a shield counts with the shield's colour.</summary>
    public static int Target(string shown, bool matching = true)
    {
        string weapon = Host.Line(shown, "weapon").Split(' ')[1];
        int best = -1;
        foreach (var (tile, colour) in Standing(shown))
            if ((colour == weapon) == matching && (best < 0 || Distance(tile, Cicada(shown)) < Distance(best, Cicada(shown)))) best = tile;
        return best;
    }

    public static System.Collections.Generic.IEnumerable<(int tile, string colour)> Standing(string shown)
    {
        // An entry whose third word is "down" is skipped. With four words, the fourth is the
        // colour that counts.
        foreach (string e in Host.Line(shown, "enemies").Split(':')[1].Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = e.Trim().Split(' ');
            if (parts.Length < 3 || parts[2] != "down") yield return (int.Parse(parts[0]), parts.Length == 4 ? parts[3] : parts[1]);
        }
    }

    public static int Cicada(string shown) => int.Parse(Host.Line(shown, "cicada").Split(' ')[2]);
    /// <summary>
    /// Tiles count from 1 in rows of 8, and this is the row gap plus the column gap. Tiles 1 and 10
    /// are 2 apart.
    /// </summary>
    public static int Distance(int a, int b) => Math.Abs((a - 1) / 8 - (b - 1) / 8) + Math.Abs((a - 1) % 8 - (b - 1) % 8);

    public void Dispose()
    {
        // The host may already have closed its input. It gets 10 seconds to exit before it is
        // killed.
        try { process.StandardInput.Write("quit\n"); process.StandardInput.Close(); } catch (IOException) { }
        if (!process.WaitForExit(10000)) process.Kill();
        process.Dispose();
    }
}

static class Play
{
    /// <summary>Shoots matching enemies until the wave's last one falls; returns the last output.</summary>
    public static string ClearWave(Session game, string shown)
    {
        // At most 80 rounds. The loop stops once the wave line lacks "remaining " or shows
        // "remaining 0 ".
        for (int shots = 0; shots < 80 && Host.Line(shown, "wave").Contains("remaining ") && !Host.Line(shown, "wave").Contains("remaining 0 "); shots++)
        {
            int target = Session.Target(shown);
            // With nothing matching in reach, a short wait lets enemies move. After a shot, 0.85 s
            // passes before the next look.
            shown = game.Send(target < 0 ? "wait 0.2" : "tap Tile" + target + "\nwait 0.85");
        }
        return shown;
    }
}
