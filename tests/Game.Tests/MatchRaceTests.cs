using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static InProcess;

// Match races: tiers, matchmaking on the server stand-in, the race against other players' recorded runs and the
// result. Races run in-process, in a fresh load of the game each; the opponents' runs are recorded by a level race first and then uploaded for other players as the game uploads.
public class MatchRaceTests
{
    const string Ui = "UI Root/Camera/";
    const string Menu = Ui + "UIMainMenu/Anchor/";
    const string Tiers = Ui + "UIMatching/Anchor/ScrollView/Grid/";
    const string Room = Ui + "UIMatchingPlayer/Anchor/";
    const string Rows = Ui + "UIGameMatchResult/Anchor/Grid/item(Clone)";
    const string Tip = Ui + "UITips/Anchor/item(Clone)/lab";
    const string OpenTiers = "wait 3; click " + Menu + "items/btns/btn_pipei; click " + Menu + "items/items/gamestart/have/btn_start; wait 1";
    const string EnterRookie = "click " + Menu + "items/btns/btn_pipei; click " + Menu + "items/items/gamestart/have/btn_start; click " + Tiers + "item(Clone)";

    [Fact]
    public void TheTiersAreListedAndOnlyAnOpenTierEntersMatchmaking()
    {
        using var server = new StandInServer();
        using var host = new HostRun { ServerUrl = server.Url };
        string[] shows = host.Run(OpenTiers + "; show; click " + Tiers + "item(Clone)#2; wait 0.2; show; click " + Tiers + "item(Clone); wait 1; show").Split(Ui + "UIMainMenu\n");
        Assert.Contains(Tiers + "item(Clone)/name  label \"Rookie\"", shows[1]);
        Assert.Contains(Tiers + "item(Clone)/menpiao  label \"Ticket：100\"", shows[1]);
        Assert.Contains(Tiers + "item(Clone)/desc  label \"Open to all ranks\"", shows[1]);
        Assert.Contains(Tiers + "item(Clone)#2/name  label \"Advanced\"", shows[1]);
        Assert.Contains(Tiers + "item(Clone)#2/desc  label \"Unlocks when level 3 is open\"", shows[1]);
        Assert.Equal(2, shows[1].Split('\n').Count(l => l.Contains("/item(Clone)#2/Grid/starItem")));
        Assert.Contains(Tiers + "item(Clone)#2/mask", shows[1]);
        Assert.Contains(Tip + "  label \"Unlocks when level 3 is open\"", shows[2]);
        Assert.DoesNotContain("UIMatchingPlayer", shows[2]);
        Assert.Contains(Room + "my/have/name  label \"Player1\"", shows[3]);
        Assert.Contains(Room + "Grid/item(Clone)#4/nohave", shows[3]);
    }

    [Fact]
    public void WithNobodyToMeetMatchmakingTimesOutAfterTheConfiguredMilliseconds()
    {
        using var server = new StandInServer();
        using var host = new HostRun { ServerUrl = server.Url };
        string[] shows = host.Run(OpenTiers + "; click " + Tiers + "item(Clone); wait 19; show; wait 1.5; show").Split(Ui + "UIMainMenu\n");
        Assert.Contains(Room + "title  label \"Matching... 19s\"", shows[1]);
        Assert.DoesNotContain("Matching failed", shows[1]);
        Assert.Contains(Tip + "  label \"Matching failed\"", shows[2]);
        Assert.DoesNotContain("UIBattle", shows[2]);
    }

    // A player's tier follows the exp (set here in the cheat panel) to the server, and the room shows it by the
    // player's run.
    [Fact]
    public void AnOpponentsTierIconShowsInTheRoom()
    {
        using var server = new StandInServer();
        using var rival = new HostRun { ServerUrl = server.Url, Development = true };
        const string NamePanel = Ui + "UIPlayerName/Anchor/", Exp = Ui + "UIGM/Anchor/duanweijifen/duanweijifen_";
        rival.Run($"wait 3; click {Menu}top_left/bg_level/btn_gaiming; type {NamePanel}Input ma66qa; click {NamePanel}btn; type {Exp}input 150; click {Exp}btn; wait 1");
        server.Ask("{\"action\":\"FlyCar:UpdateOperateRecord\",\"token\":\"" + rival.PlayerId + "\",\"mapId\":1,\"operate\":\"x\"}");
        using var host = new HostRun { ServerUrl = server.Url };
        Assert.Contains("/have/duanwei  sprite \"duanwei_2\"", host.Run(OpenTiers + "; click " + Tiers + "item(Clone); wait 1; show"));
    }

    // The room fills from the runs on the tier's maps (moving off a map with nobody, when it picked one) and asks
    // again for the empty slot, leaving out the names it has.
    [Fact]
    public void MatchmakingFillsTheSlotsAsRunsArriveAndAsksAgainForTheEmptyOnes()
    {
        if (Again(typeof(MatchRaceTests))) return;
        using var server = new StandInServer();
        using HostRun save = Saved(server, "{\"id\":2,\"io\":false,\"s\":0", "{\"id\":2,\"io\":true,\"s\":1");
        string run = EnterRookieWithThreeRuns(server, save);
        Drive(60);
        string shown = Show();
        foreach (string name in new[] { "Ann", "Bob", "Cid" }) Assert.Contains("/have/name  label \"" + name + "\"", shown);
        Assert.Single(Regex.Matches(shown, Room + @"Grid/item\(Clone\)(#\d)?/nohave"));
        Upload(server, "Dan", run);
        Drive(105);
        shown = Show();
        Assert.Contains("/have/name  label \"Dan\"", shown);
        Assert.Equal(Regex.Matches(shown, "/have/name  label \"(\\w+)\"").Select(m => m.Groups[1].Value).Distinct().Count(), Regex.Matches(shown, "/have/name  label").Count);
    }

    // When the room's map (map 1, entered again until the room picks it) has nobody more, its players leave the room
    // one by one before map 2's are asked for; the race takes the four shown, each once.
    [Fact]
    public void MovingToAnotherMapEmptiesTheRoomBeforeItsPlayersComeAndTheRaceTakesThoseShown()
    {
        if (Again(typeof(MatchRaceTests))) return;
        using var server = new StandInServer();
        using HostRun save = Saved(server, "{\"id\":2,\"io\":false,\"s\":0", "{\"id\":2,\"io\":true,\"s\":1");
        string run = EnterRookieWithThreeRuns(server, save);
        while (MapManager.GetInstance()._TempRandomMapIds[0] != 1) Do("click " + Room + "btn_closed; click " + Tiers + "item(Clone)");
        Drive(60);
        Assert.Equal(3, Regex.Matches(Show(), "/have/name  label \"(Ann|Bob|Cid)\"").Count);
        string[] next = { "Dan", "Eve", "Fay", "Gus" };
        foreach (string name in next) Upload(server, name, run, 2);
        Drive(900, () => Show().Contains(Ui + "UIBattle/Anchor/pipei/rank/Grid"), true);
        string[] racers = Regex.Matches(Show(), @"/rank/Grid/[^/\n]+/name  label ""\[\w+\](\w+)\[-\]""").Select(m => m.Groups[1].Value).Order().ToArray();
        Assert.Equal(next.Append("Player1").Order(), racers);
    }

    // Recorded under a comma-decimal culture, the runs replay anywhere: the opponents drive them to the finish, the
    // faster run first (the slower one was driven by the clock, holding the drift button wherever it was then), while
    // the player, who does not steer, crashes and comes back at once. The first finish starts the end countdown; the
    // finishers rank first in their order, then the distance decides.
    [Fact]
    public void TheOpponentsReplayTheirRunsAndTheFinishersRankFirstInOrderWithTheLosersPenaltyWaivable()
    {
        if (Again(typeof(MatchRaceTests))) return;
        using var server = new StandInServer();
        using HostRun save = Saved(server);
        Boot(save, server);
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        string fast = LevelRace(server, () => WinLevel1(Perfect));
        string slow = LevelRace(server, WinLevel1ByTheClock);
        CultureInfo.CurrentCulture = culture;
        Assert.Matches("\"x\":\"-?\\d+\\.\\d\\d\"", fast);
        Upload(server, "Ann", fast);
        Upload(server, "Bob", fast);
        Upload(server, "Cid", slow);
        Upload(server, "Dan", slow);
        int gold = Gold(save);
        Do(EnterRookie);
        Drive(900, () => GameObject.Find("Car5") != null, true);

        var ranks = new List<string>();
        var finished = new List<string>();
        string endCountdown = null, battle = null;
        GameObject first = Car(1).gameObject;
        bool revived = false;
        for (string shown = ""; !shown.Contains("UIGameMatchResult"); shown = Show())
        {
            Drive(1);
            ranks.Add(Regex.Match(shown, @"rank_num_(\d)_me").Groups[1].Value);
            if (battle == null && shown.Contains("UIBattle/Anchor/pipei/rank/Grid")) battle = shown;
            revived |= Car(1) != null && Car(1).gameObject != first;
            for (int k = 2; k <= 5; k++)
                if (Car(k)?.curCarState == CarState.Fnish && !finished.Contains(Name(k))) finished.Add(Name(k));
            if (finished.Count > 0 && endCountdown == null) endCountdown = Show();
            Assert.True(ranks.Count < 3000);
        }
        Assert.Contains(Ui + "UIBattle/Anchor/pipei/pipeiTop/level  label \"1\"", battle);
        foreach (string name in new[] { "Player1", "Ann", "Bob", "Cid", "Dan" })
            Assert.Matches("/name  label \"\\[[0-9A-F]{6}\\]" + name + "\\[-\\]\"", battle);
        ranks.RemoveAll(r => r == "");
        Assert.Equal("1", ranks[0]);
        Assert.Equal("5", ranks[^1]);
        Assert.True(revived);
        Assert.Equal(new[] { "Ann", "Bob" }, finished.Take(2).OrderBy(n => n));
        Assert.Equal(new[] { "Cid", "Dan" }, finished.Skip(2).OrderBy(n => n));
        Assert.Contains(Ui + "UIWaitTime/Anchor/time  texture \"num_3\"", endCountdown);

        string result = Show();
        string[] names = Regex.Matches(result, Regex.Escape(Rows) + @"(#\d)?/name  label ""(\w+)""").Select(m => m.Groups[2].Value).ToArray();
        Assert.Equal(finished.Append("Player1"), names);
        Assert.Contains(Rows + "/jinbi/num  label \"+300\"", result);
        Assert.Contains(Rows + "#3/star/num  label \"+10\"", result);
        Assert.Contains(Rows + "#5/jinbi/num  label \"-100\"", result);
        Assert.Contains(Rows + "#5/star/num  label \"-20\"", result);
        Assert.Contains(Ui + "UIGameMatchResult/Anchor/tex  texture \"tex_pipei_lose\"", result);
        Assert.DoesNotContain(Rows + "#5/btn_money", result);

        Do("click " + Rows + "#5/btn_chufa; wait 0.2");
        Assert.Contains(Tip + "  label \"Penalty removed!\"", Show());
        Assert.DoesNotContain(Rows + "#5/btn_chufa", Show());
        Do("click " + Ui + "UIGameMatchResult/Anchor/btns/btn_main; wait 3");
        Assert.Contains(Menu + "top_right/num  label \"" + gold + "\"", Show());
        Assert.Equal(gold, Gold(save));
        Assert.Contains("\"exp\":20,", save.Save);
        Assert.Contains("\"pipeiPlayTime\":1,", save.Save);
    }

    // The player, who drives the drifts, beats opponents whose run crashed once (they crash there too and come back
    // after their countdown): the player's finish alone starts the end countdown and wins the first prize, and the
    // player's rank icon is looked up by its id.
    [Fact]
    public void TheFirstFinishEndsTheMatchAndTheWinnersPrizeIsCreditedAndDoubledByAd()
    {
        if (Again(typeof(MatchRaceTests))) return;
        using var server = new StandInServer();
        using HostRun save = Saved(server, "\"exp\":0,", "\"exp\":150,");
        Boot(save, server);
        string run = LevelRace(server, () => WinLevel1(Perfect, true));
        foreach (string name in new[] { "Ann", "Bob", "Cid", "Dan" }) Upload(server, name, run);
        int gold = Gold(save);
        Do(EnterRookie);
        Drive(900, () => GameObject.Find("Car5") != null, true);
        GameObject car2 = Car(2).gameObject;
        DriveToFinish(Perfect);
        Assert.True(car2 == null && Car(2) != null);
        Drive(4);
        Assert.Contains(Ui + "UIWaitTime/Anchor/time", Show());
        Assert.True(Enumerable.Range(2, 4).All(k => Car(k).curCarState != CarState.Fnish));
        Drive(150, () => Show().Contains("UIGameMatchResult"), true);

        string result = Show();
        Assert.Contains(Rows + "/name  label \"Player1\"", result);
        Assert.Contains(Rows + "/rank  sprite \"\"  label \"[0D0A1A]1[-]\"", result);
        Assert.Contains(Rows + "/duanwei/icon  sprite \"duanwei_2\"", result);
        Assert.Contains(Rows + "/star/num  label \"+30\"", result);
        Assert.Contains(Rows + "#2/jinbi/num  label \"+200\"", result);
        Assert.Contains(Ui + "UIGameMatchResult/Anchor/tex  texture \"tex_pipei_win\"", result);
        Do("click " + Rows + "/btn_money; wait 0.2");
        Assert.Contains(Tip + "  label \"Double reward claimed!\"", Show());
        Assert.Equal(gold + 600, Gold(save));
        Assert.Contains("\"exp\":210,", save.Save);

        Do("click " + Ui + "UIGameMatchResult/Anchor/btns/btn_playagain; wait 1");
        Assert.Contains(Room + "my/have/name  label \"Player1\"", Show());
    }

    static string Name(int orderId) => RobotTraceSaveManager.getInstance().getOtherPlayerOperateDict()[orderId].GetName();

    static int Gold(HostRun save) => int.Parse(Regex.Match(save.Save, "\"gold\":(\\d+)").Groups[1].Value);

    // Wins level 1 as `win` drives it, goes back to the menu and returns the run the game uploaded.
    static string LevelRace(StandInServer server, Action win)
    {
        win();
        Do("click " + Ui + "UIGameWin/Anchor/btns/btn_main");
        Drive(90);
        string reply = server.Ask("{\"action\":\"FlyCar:GetRealPlayerOperateList\",\"token\":\"\",\"mapId\":1,\"minGrading\":0,\"maxGrading\":9,\"needCount\":1,\"exclue\":\"\"}");
        return ZipHelper.GetDatasetByString((string)JsonNode.Parse(reply)["data"]["otherOperateArr"][0]["operate"]);
    }

    // Wins level 1 by the clock from the start tap: the drift button held 0.5 s after 26.2 s and again 6 s later.
    static void WinLevel1ByTheClock()
    {
        Do(StartLevel1);
        foreach (int frames in new[] { 786, 180 })
        {
            Drive(frames);
            Do("press " + DriftButton);
            Drive(15);
            Do("release " + DriftButton);
        }
        Drive(3000, () => Car(1).curCarState == CarState.Fnish, true);
        Drive(60);
        Do("click " + Ui + "UIGameWinMoney/Anchor/btn_no");
    }

    // Starts on the save, wins level 1, uploads that run as Ann's, Bob's and Cid's and enters the Rookie room; the run.
    static string EnterRookieWithThreeRuns(StandInServer server, HostRun save)
    {
        Boot(save, server);
        string run = LevelRace(server, () => WinLevel1(Perfect));
        foreach (string name in new[] { "Ann", "Bob", "Cid" }) Upload(server, name, run);
        Do(EnterRookie);
        return run;
    }

    // Another player's archive and newest run on a level (1 unless given), sent as the game sends its own.
    static void Upload(StandInServer server, string name, string run, int mapId = 1)
    {
        server.Ask("{\"action\":\"Flycar:WriteArchive\",\"token\":\"" + name + "\",\"data\":{\"name\":\"" + name + "\",\"country\":2,\"version\":1}}");
        RobotTraceData record = LitJson.JsonMapper.ToObject<RobotTraceData>(run);
        var data = new BaseSendServerData("FlyCar:UpdateOperateRecord", name, mapId) { operate = ZipHelper.GetStringByDataset(run), costTime = record.costTime, useCarId = record.carId };
        server.Ask(LitJson.JsonMapper.ToJson(data));
    }
}
