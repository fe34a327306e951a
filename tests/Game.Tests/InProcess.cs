using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The game run in the test process: started at the menu, driven by host commands and by frames of play, and a test
// run again in a fresh load of the game.
static class InProcess
{
    public const string DriftButton = "UI Root/Camera/UIBattle/Anchor/piaoyi/piaoyi";
    public const int Perfect = 17, Wide = 15;

    static bool s_Fresh = false;

    // Starts the menu scene on the given data folder.
    public static void Boot(string dataDir)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Scenes.Register();
        Player.Start("01_GameMenu");
    }

    // The menu after 3 s on the fresh data folder of the HostRun returned (game statics persist between such tests
    // unless run Again).
    public static HostRun AtMenu()
    {
        var save = new HostRun();
        Boot(save.DataDir);
        Do("wait 3");
        return save;
    }

    // A first start's save (on the server, if one is given), with level 1 played (no guide) and the given "from", "to"
    // edits.
    public static HostRun Saved(StandInServer server, params string[] edits)
    {
        var host = new HostRun { ServerUrl = server?.Url };
        host.Run("wait 3");
        host.Edit("{\"id\":1,\"io\":true,\"s\":0", "{\"id\":1,\"io\":true,\"s\":1");
        for (int i = 0; i < edits.Length; i += 2) host.Edit(edits[i], edits[i + 1]);
        return host;
    }

    // Starts the menu scene on that save (with the server, if one is given), and gives it 3 s.
    public static void Boot(HostRun save, StandInServer server)
    {
        PlayerManager.SERVER_URL = server?.Url ?? Program.NoServerUrl;
        Boot(save.DataDir);
        Drive(90);
    }

    // From the menu, level 1's card and its start button.
    public const string StartLevel1 = "click UI Root/Camera/UIMainMenu/Anchor/items/items/gamestart/have/btn_start; " +
        "click UI Root/Camera/UIMap/Anchor/ScrollView/Grid/item(Clone); click UI Root/Camera/UIMapInfo/Anchor/parent/top_center/map_open/btn_start";

    // Races level 1 from the menu to the win screen, as DriveToFinish drives.
    public static void WinLevel1(int drift, bool crashFirst = false)
    {
        Do(StartLevel1);
        DriveToFinish(drift, crashFirst);
        Drive(60);
        Do("click UI Root/Camera/UIGameWinMoney/Anchor/btn_no");
    }

    // Host commands, "; " between them; none may fail.
    public static void Do(string commands)
    {
        var output = new StringWriter();
        foreach (string line in commands.Split("; ")) Commands.Run(line, output);
        Assert.Equal("", output.ToString());
    }

    public static string Show()
    {
        var output = new StringWriter();
        Commands.Run("show", output);
        return output.ToString();
    }

    // Frames of play, until `until` holds (which it must, if `must`).
    public static void Drive(int frames, Func<bool> until = null, bool must = false)
    {
        for (int i = 0; i < frames && (until == null || !until()); i++) Player.RunFrames(1);
        Assert.True(!must || until(), Show());
    }

    public static CarController Car(int orderId) => GameObject.Find("Car" + orderId)?.GetComponent<CarController>();

    public static bool InZone() => Car(1) != null && (Car(1).curCarState == CarState.LeftShiting || Car(1).curCarState == CarState.RightShiting);

    // Drives into the next drift zone and holds the drift button there for `frames` frames (17 make a perfect drift).
    public static void DriftThrough(int frames)
    {
        Drive(3000, InZone, true);
        Do("press " + DriftButton);
        Drive(frames);
        Do("release " + DriftButton);
        Drive(3000, () => !InZone(), true);
    }

    // Drives the player's car to the finish, drifting through each zone for `drift` frames (after missing the first
    // one and reviving by ad, if asked).
    public static void DriveToFinish(int drift, bool crashFirst = false)
    {
        Drive(3000, () => Car(1) != null, true);
        while (true)
        {
            Drive(3000, () => Car(1)?.curCarState == CarState.Fnish || InZone(), true);
            if (!InZone()) return;
            if (crashFirst)
            {
                Drive(3000, () => Show().Contains("btn_fuhuo_shipin"), true);
                Do("click UI Root/Camera/UIGameLose/Anchor/center/Grid/btn_fuhuo_shipin");
                Drive(150);
                crashFirst = false;
                continue;
            }
            DriftThrough(drift);
        }
    }

    // Runs the calling test of `tests` again in a fresh load of the game, whose statics start blank as at a new start
    // of the program; true in the caller, false in the fresh run.
    public static bool Again(Type tests, [CallerMemberName] string test = null)
    {
        if (s_Fresh) return false;
        Assembly fresh = new FreshLoad().LoadFromAssemblyPath(tests.Assembly.Location);
        fresh.GetType(nameof(InProcess)).GetField(nameof(s_Fresh), BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        Type type = fresh.GetType(tests.FullName);
        try { type.GetMethod(test).Invoke(Activator.CreateInstance(type), null); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        finally { Environment.SetEnvironmentVariable("GAME_DATA_DIR", null); }
        return true;
    }

    class FreshLoad : AssemblyLoadContext
    {
        static readonly string[] Own = { "Game", "Stubs", "Host", "Game.Tests" };

        protected override Assembly Load(AssemblyName name) =>
            Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }
}
