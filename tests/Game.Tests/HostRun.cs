using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Runs the host program as a player would: a fresh process, its own data folder, commands on standard input.
public sealed class HostRun : IDisposable
{
    public readonly string DataDir = Directory.CreateTempSubdirectory("game-test-").FullName;
    public string ServerUrl;
    // Starts the host as a development build (GAME_DEVELOPMENT_BUILD=1), where the rename field opens the cheat panel.
    public bool Development;

    public string Run(string commands, string scene = "01_GameMenu")
    {
        var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Host.dll")}\" --scene {scene}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.Environment["GAME_DATA_DIR"] = DataDir;
        info.Environment.Remove("GAME_SERVER_URL");
        if (ServerUrl != null) info.Environment["GAME_SERVER_URL"] = ServerUrl;
        info.Environment.Remove("GAME_DEVELOPMENT_BUILD");
        if (Development) info.Environment["GAME_DEVELOPMENT_BUILD"] = "1";
        using Process p = Process.Start(info);
        var err = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Error = err.Result;
        return output;
    }

    public string Error { get; private set; }

    public string PlayerId => File.ReadAllText(Path.Combine(DataDir, "device_id.txt")).Trim();

    public string PrefsFile => Path.Combine(DataDir, "playerprefs.txt");

    // The player's saved record.
    public string Save => Pref(PlayerId);

    // Replaces text of the save, as the next start reads it.
    public void Edit(string from, string to)
    {
        string text = File.ReadAllText(PrefsFile);
        Assert.Contains(from, text);
        File.WriteAllText(PrefsFile, text.Replace(from, to));
    }

    // Sets a number field of the save.
    public void Set(string field, long value)
    {
        string text = File.ReadAllText(PrefsFile), number = $"\"{field}\":(-?\\d+|null)";
        Assert.Matches(number, text);
        File.WriteAllText(PrefsFile, Regex.Replace(text, number, $"\"{field}\":{value}"));
    }

    // The saved value of a PlayerPrefs key, as the Unity stand-in keeps it in the data folder.
    public string Pref(string key)
    {
        if (!File.Exists(PrefsFile)) return null;
        return File.ReadAllLines(PrefsFile).Select(l => l.Split('\t')).Where(p => p.Length == 3 && p[1] == key).Select(p => p[2]).FirstOrDefault();
    }

    // The line that `show` printed for the object at PATH, or null.
    public static string Line(string output, string path)
    {
        return output.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == path || l.StartsWith(path + "  "));
    }

    public void Dispose()
    {
        Directory.Delete(DataDir, true);
    }
}
