using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a command script through a fresh host process with its own data folder.</summary>
static class Host
{
    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "biolith-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Play(string script, string data = null, int seed = 1)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Biolith.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["BIOLITH_DATA"] = data ?? NewDataFolder();
        start.Environment["BIOLITH_SEED"] = seed.ToString();
        using var p = Process.Start(start);
        p.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.DoesNotContain("exception", output);
        return output;
    }

    /// <summary>The commands that start a new game from a fresh menu, the tutorial declined.</summary>
    public const string NewGame = "click NewGame loadingScreenNewGame\nclick TutorialNo loadingScreenNewGame\nwait 5\n";

    /// <summary>The last `show` report's line that starts with the given words.</summary>
    public static string Line(string output, string start)
    {
        string found = null;
        foreach (string line in output.Split('\n'))
            if (line.StartsWith(start)) found = line.TrimEnd();
        return found;
    }
}
