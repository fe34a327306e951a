using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;
using static InProcess;

// The game server stand-in, started in-process on a free loopback port.
sealed class StandInServer : IDisposable
{
    public readonly string Url;
    readonly GameServerStandIn.Server m_Server;

    public StandInServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        m_Server = new GameServerStandIn.Server(Url);
        m_Server.Start();
    }

    // What the stand-in answers to a request, as the game would send it.
    public string Ask(string json)
    {
        using var client = new HttpClient();
        return client.PostAsync(Url, new StringContent(json)).Result.Content.ReadAsStringAsync().Result;
    }

    public string Archive(string token) => Ask("{\"action\":\"Flycar:ReadArchive\",\"token\":\"" + token + "\",\"data\":{\"version\":-1}}");

    public void Dispose() => m_Server.Stop();

    // In-process tests run the game without the host's Main: there too, no server rather than the address in the code.
    [ModuleInitializer]
    internal static void NoServer() => PlayerManager.SERVER_URL = Program.NoServerUrl;
}

public class ServerTests
{
    const string Menu = "UI Root/Camera/UIMainMenu/Anchor/";
    const string OpenLevelCard = "click " + Menu + "items/items/gamestart/have/btn_start; click UI Root/Camera/UIMap/Anchor/ScrollView/Grid/item(Clone); wait 1";
    const string Rank = "UI Root/Camera/UIMapInfo/Anchor/parent/UIRank/";

    static int Version(string save) => int.Parse(Regex.Match(save, "\"version\":(\\d+)").Groups[1].Value);

    [Fact]
    public void ANewPlayerIsNamedByTheServer()
    {
        using var server = new StandInServer();
        using var host = new HostRun { ServerUrl = server.Url };
        string output = host.Run("wait 3; show");
        Assert.Equal(Menu + "top_left/bg_level/name  label \"Player1\"", HostRun.Line(output, Menu + "top_left/bg_level/name"));
        Assert.Contains("\"name\":\"Player1\"", host.Save);
    }

    [Fact]
    public void TheNewerOfTheLocalAndTheServerCopyWinsAndTheVersionFollowsIt()
    {
        using var server = new StandInServer();
        using var host = new HostRun { ServerUrl = server.Url };
        host.Run("wait 3");
        int version = Version(server.Archive(host.PlayerId));

        // An older local copy is replaced by the server's, and takes its version.
        host.Set("gold", 4321);
        host.Set("version", 0);
        host.Run("wait 3");
        Assert.Contains("\"gold\":1000", host.Save);
        Assert.Equal(version, Version(host.Save));

        // A newer local copy is written to the server, which hands it back to a later older copy.
        host.Set("gold", 4321);
        host.Set("version", 50);
        host.Run("wait 3");
        host.Set("gold", 1);
        host.Set("version", 0);
        host.Run("wait 3");
        Assert.Contains("\"gold\":4321", host.Save);
        Assert.Equal(50, Version(host.Save));
    }

    // The day-1 sign-in claimed with the server down is saved a version ahead, so the next start online keeps it.
    [Fact]
    public void ProgressMadeOfflineReachesTheServerOnTheNextStartOnline()
    {
        using var server = new StandInServer();
        using var host = new HostRun { ServerUrl = server.Url };
        host.Run("wait 3");
        host.ServerUrl = null;
        host.Run("wait 3; click UI Root/Camera/UIQianDao/Anchor/btn_reward; wait 0.2");
        host.ServerUrl = server.Url;
        Assert.Contains(Menu + "top_right/num  label \"1100\"", host.Run("wait 3; show"));
    }

    [Fact]
    public void ARunRecordIsRankedOnTheLevelCardOnTheCountryAndTheWorldBoard()
    {
        using var server = new StandInServer();
        using var host = new HostRun { ServerUrl = server.Url };
        // A first start puts the player on the server; then the player's run and a rival's from another country are kept.
        host.Run("wait 3");
        server.Ask("{\"action\":\"Flycar:WriteArchive\",\"token\":\"rival\",\"data\":{\"version\":1,\"name\":\"Rival\",\"country\":2}}");
        foreach ((string token, int time) in new[] { ("rival", 39000), (host.PlayerId, 41257) })
            server.Ask($"{{\"action\":\"FlyCar:UpdateOperateRecord\",\"token\":\"{token}\",\"mapId\":1,\"isBest\":true,\"costTime\":{time}}}");
        string[] shows = host.Run("wait 3; " + OpenLevelCard + "; show; click " + Rank + "btns/btn_quanqiu; wait 1; show").Split("UI Root/Camera/UIMainMenu\n");
        Assert.Contains(Rank + "myRank/lab_rank  label \"My rank:1\"", shows[1]);
        Assert.Contains(Rank + "myRank/lab_time  label \"Finish time:41.26s\"", shows[1]);
        Assert.Contains(Rank + "have/ScrollView/Grid/rankItem(Clone)/time  label \"[FFF04E]41.26s[-]\"", shows[1]);
        Assert.Contains(Rank + "myRank/lab_rank  label \"My rank:2\"", shows[2]);
        Assert.Contains(Rank + "have/ScrollView/Grid/rankItem(Clone)/name  label \"[FFFFFF]Rival[-]\"", shows[2]);
        Assert.Contains(Rank + "have/ScrollView/Grid/rankItem(Clone)#2/time  label \"[FFF04E]41.26s[-]\"", shows[2]);
    }

    // A finished level race uploads its run: the win screen's board shows the player's place, and the server ranks
    // the player on that map with the race's time.
    [Fact]
    public void AFinishedLevelRaceIsRankedOnTheWinScreenAndByTheServer()
    {
        if (Again(typeof(ServerTests))) return;
        using var server = new StandInServer();
        using HostRun save = Saved(server);
        Boot(save, server);
        WinLevel1(Perfect);
        Do("wait 1");
        string shown = Show();
        Assert.Contains("UI Root/Camera/UIGameWin/Anchor/UIRank/myRank/lab_rank  label \"My rank:1\"", shown);
        Assert.Contains("UI Root/Camera/UIGameWin/Anchor/UIRank/have/ScrollView/Grid/rankItem(Clone)/name  label \"[FFF04E]Player1[-]\"", shown);
        Assert.Contains("/UIRank/myRank/lab_time  label \"Finish time:" + ClientTools.GetCostTimeStr(BattleManager.GetInstance().BattleData._time) + "\"", shown);
    }

    // A level won with the server out of reach is ranked on boards the game builds; once the server is back and has
    // answered for another map, the next race on that level still fetches its world board for the win screen.
    [Fact]
    public void BoardsBuiltWhileTheServerWasOutOfReachAreFetchedOnceItIsBack()
    {
        if (Again(typeof(ServerTests))) return;
        using var server = new StandInServer();
        server.Ask("{\"action\":\"Flycar:WriteArchive\",\"token\":\"rival\",\"data\":{\"version\":1,\"name\":\"Rival\",\"country\":2}}");
        server.Ask("{\"action\":\"FlyCar:UpdateOperateRecord\",\"token\":\"rival\",\"mapId\":1,\"isBest\":true,\"costTime\":39000}");
        using HostRun save = Saved(null);
        Boot(save, null);
        WinLevel1(Perfect);
        PlayerManager.SERVER_URL = server.Url;
        Do("click UI Root/Camera/UIGameWin/Anchor/btns/btn_main; wait 1; " + OpenLevelCard.Replace("item(Clone)", "item(Clone)#2"));
        WinLevel1(Perfect);
        Do("click UI Root/Camera/UIGameWin/Anchor/UIRank/btns/btn_quanqiu; wait 1");
        Assert.Contains("UI Root/Camera/UIGameWin/Anchor/UIRank/have/ScrollView/Grid/rankItem(Clone)#2/name  label \"[FFFFFF]Rival[-]\"", Show());
    }

    [Fact]
    public void ARenameIgnoresAnEmptyOrTheSameNameAndShowsAndKeepsANewOne()
    {
        using var server = new StandInServer();
        using var host = new HostRun { ServerUrl = server.Url };
        const string Panel = "UI Root/Camera/UIPlayerName/Anchor/";
        string[] shows = host.Run("wait 3; click " + Menu + "top_left/bg_level/btn_gaiming; click " + Panel + "btn; show; type " + Panel
            + "Input Player1; click " + Panel + "btn; show; type " + Panel + "Input New Racer; click " + Panel + "btn; show").Split("UI Root/Camera/UIMainMenu\n");
        Assert.Contains(Panel + "Input", shows[1]);
        Assert.Contains(Panel + "Input  sprite \"\"  input \"Player1\"", shows[2]);
        Assert.DoesNotContain(Panel, shows[3]);
        Assert.Contains(Menu + "top_left/bg_level/name  label \"NewRacer\"", shows[3]);
        Assert.Contains("\"name\":\"NewRacer\"", host.Save);
        Assert.Contains("\"name\":\"NewRacer\"", server.Archive(host.PlayerId));
    }

    [Fact]
    public void WithoutAServerTheGameRunsOnItsLocalSaveAndTheBoardIsEmpty()
    {
        using var host = new HostRun();
        string output = host.Run("wait 3; " + OpenLevelCard + "; show");
        Assert.Contains(Menu + "top_left/bg_level/name  label \"\"", output);
        Assert.Contains(Rank + "nohave/null/Label  label \"No data yet\"", output);
        Assert.DoesNotContain(Rank + "myRank", output);
        Assert.Contains("\"gold\":1000", host.Save);
    }
}
