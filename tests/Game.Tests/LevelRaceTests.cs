/*
 * Level races are tested two ways. Host-run tests start the host as its own process on a fresh
 * HostRun save, type commands and read each `show` listing. In-process tests first call Again, so
 * that their body runs only in a fresh load of the game. There, Race boots the menu on the save's
 * data folder and starts a level, and Drive, Do and Show step frames, send commands and read the
 * screen. The private Saved builds each save from a host first start whose level records are
 * rewritten to the stars given.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static InProcess;

// Level races from the level list to the win and lose screens. Races that drive run in-process, in a fresh load
// of the game each.
public class LevelRaceTests
{
    const string Ui = "UI Root/Camera/";
    const string Card = Ui + "UIMapInfo/Anchor/parent/top_center/";
    const string Battle = Ui + "UIBattle/Anchor/chuangguan/";
    /// <summary>
    /// The menu needs its 3 s before its start button opens the level list.
    /// </summary>
    const string ToLevels = "wait 3; click " + Ui + "UIMainMenu/Anchor/items/items/gamestart/have/btn_start";
    const string Tile = Ui + "UIMap/Anchor/ScrollView/Grid/item(Clone)";
    /// <summary>
    /// The start button sits in the card's map_open group, which shows only for an open level.
    /// </summary>
    const string Start = "click " + Card + "map_open/btn_start";

    [Fact]
    public void TheLevelListShowsTheStarsAndLocksAndATileOpensItsCard()
    {
        using var host = new HostRun();
        // Splitting at the main menu's line leaves the text before the first listing in shows[0],
        // so shows[1] to shows[4] hold the four `show` listings in order.
        string[] shows = host.Run(ToLevels + "; show; click " + Tile + "#3; show; click " + Tile + "; show; click " + Ui +
            "UIMapInfo/Anchor/btn_closed; click " + Ui + "UIMap/Anchor/top_left/btn_closed; show").Split(Ui + "UIMainMenu\n");
        // On a fresh save no stars are earned, tile #2 is locked and the first tile has no lock.
        Assert.Contains(Ui + "UIMap/Anchor/top_center/star/num  label \"0\"", shows[1]);
        Assert.Contains(Tile + "#3/Label  label \"3\"", shows[1]);
        Assert.Contains(Tile + "#2/lock  sprite", shows[1]);
        Assert.DoesNotContain(Tile + "/lock", shows[1]);
        // Clicking the locked tile #3 only raises a tip and opens no card.
        Assert.Contains(Ui + "UITips/Anchor/item(Clone)/lab  label \"Not open yet\"", shows[2]);
        Assert.DoesNotContain("UIMapInfo", shows[2]);
        Assert.Contains(Card + "UITask/Grid/taskItem(Clone)#2/lab  label \"Collect 5 gold\"", shows[3]);
        Assert.Contains(Card + "UITask/Grid/taskItem(Clone)#3/lab  label \"Make 1 perfect drifts\"", shows[3]);
        Assert.Contains(Card + "map_open/lab_title  label \"Rookie track: learn to steer and drift.\"", shows[3]);
        Assert.Contains(Ui + "UIMapInfo/Anchor/parent/UIRank/nohave/null/Label  label \"No data yet\"", shows[3]);
        // Line returns null once the card and the list are both closed.
        Assert.Null(HostRun.Line(shows[4], Ui + "UIMap"));
    }

    // The watched ads count up to the configured number; once the stars earned reach a level's own, one ad opens it.
    [Fact]
    public void ALockedLevelOpensAtTheConfiguredNumberOfWatchedAdsOrByTheStarsEarned()
    {
        using HostRun host = Saved(1, -1, -1);
        // The ad button lives in the card's map_closed group, shown while the level is locked.
        string ad = "click " + Card + "map_closed/btn_tv";
        string[] shows = host.Run(ToLevels + "; click " + Tile + "#2; " + ad + "; " + ad + "; show; " + ad + "; wait 0.1; show").Split(Ui + "UIMainMenu\n");
        // After two ads the label asks for one more, so the configured count here is 3, and the
        // third ad opens the level with wt 3 saved.
        Assert.Contains(Card + "map_closed/btn_tv/Label  label \"Watch 1 videos to unlock\"", shows[1]);
        Assert.DoesNotContain(Card + "map_open", shows[1]);
        Assert.Contains(Card + "map_open/btn_start", shows[2]);
        Assert.Contains("{\"id\":2,\"io\":true,\"s\":0,\"wt\":3}", host.Save);

        // With level 2 already opened by the ads, the stars become 2 + 3 = 5, and a single ad (wt
        // 1) is enough to open level 3.
        host.Edit("{\"id\":1,\"io\":true,\"s\":1", "{\"id\":1,\"io\":true,\"s\":2");
        host.Edit("{\"id\":2,\"io\":true,\"s\":0", "{\"id\":2,\"io\":true,\"s\":3");
        string output = host.Run(ToLevels + "; click " + Tile + "#3; " + ad + "; wait 0.1; show");
        Assert.Contains(Card + "map_open/btn_start", output);
        Assert.Contains("{\"id\":3,\"io\":true,\"s\":0,\"wt\":1}", host.Save);
    }

    [Fact]
    public void StartingALevelCountsDownThenShowsTheBattleScreenWithTheGoalsAndTheBestTime()
    {
        using HostRun host = Saved(1, -1, -1);
        // The prefs file holds one key per line as type, key and value separated by tabs, which is
        // what Pref splits. The value 41250 is shown as 41.25 s.
        File.AppendAllText(host.PrefsFile, "i\tbestCostTime1\t41250\n");
        string output = host.Run(ToLevels + "; click " + Tile + "; " + Start + "; wait 0.5; show; wait 2.5; show");
        int countdown = output.IndexOf(Ui + "UIGameCDTime/Anchor/time  texture \"num_3\"");
        int battle = output.IndexOf(Battle + "top/level  label \"1\"");
        // The countdown's listing must come before the battle screen's, which is half a second and
        // three seconds after the start.
        Assert.True(countdown >= 0 && battle > countdown, output);
        Assert.Contains(Battle + "jinbi/num  label \"[FFFFFF]0[-][FFFFFF]/5\"", output);
        Assert.Contains(Battle + "Grid/piaoyi/num  label \"[FFFFFF]0[-][FFFFFF]/1\"", output);
        Assert.Contains(Battle + "lab_zuijia  label \"(41.25s)\"", output);
        // Level 1 already has a star in this save, so the guide does not run.
        Assert.DoesNotContain("UIGuide", output);
    }

    // From the host's typed commands only: a first play of level 1, through the tutorial's drift, then the second drift.
    [Fact]
    public void LevelOneIsWonWithTheDriftButtonHeldAtBothTurns()
    {
        using var host = new HostRun();
        string guide = "click " + Ui + "UIGuide/Anchor/item_IKnowBtn/btn";
        // The run relies on fixed waits. It takes 27 s to the first turn's hint, holds the drift
        // through it for 3 s, then 6 s to the second turn, held 0.5 s, and 10 s to the win screen.
        string output = host.Run(ToLevels + "; click " + Tile + "; " + Start + $"; wait 27; {guide}; press {DriftButton}; wait 3; " +
            $"release {DriftButton}; {guide}; wait 6; press {DriftButton}; wait 0.5; release {DriftButton}; wait 10; " +
            "click " + Ui + "UIGameWinMoney/Anchor/btn_no; show");
        Assert.Contains(Ui + "UIGameWin/Anchor/title  label \"Level complete\"", output);
    }

    [Fact]
    public void LeavingTheRoadLosesOneAdReviveIsAllowedPlayAgainRestartsAndTheMenuButtonGoesBackToTheMenu()
    {
        using HostRun host = Saved(1, -1, -1);
        string lose = Ui + "UIGameLose/Anchor/center/Grid/";
        // Nothing steers, so the car leaves the road within the 30 s wait.
        string output = host.Run(ToLevels + "; click " + Tile + "; " + Start + "; wait 30; show; click " + lose + "btn_fuhuo_shipin; wait 0.5; show; wait 8; show; click " +
            lose + "btn_playeagain; wait 0.5; show; wait 30; click " + Ui + "UIGameLose/Anchor/btn_mainscene; wait 1; show");
        // Each later search starts after the earlier find, so the indices prove this order: loss,
        // revive countdown, second loss, restart countdown, menu.
        int lost = output.IndexOf(lose + "btn_fuhuo_shipin/desc  label \"Revive?\"");
        int revive = output.IndexOf(Ui + "UIGameCDTimeByFuHuo/Anchor/time  texture");
        int lostAgain = output.IndexOf(lose + "title  label", revive);
        int again = output.IndexOf(Ui + "UIGameCDTime/Anchor/time  texture", lostAgain);
        int menu = output.IndexOf(Ui + "UIMainMenu\n", lostAgain);
        Assert.True(lost >= 0 && revive > lost && lostAgain > revive && again > lostAgain && menu > again, output);
        Assert.DoesNotContain("UIGameLose", output.Substring(again, menu - again));
        // The second loss offers no ad revive, since one is allowed per race.
        Assert.DoesNotContain("btn_fuhuo_shipin", output.Substring(lostAgain));
        Assert.DoesNotContain("UILoading", output.Substring(menu));
        Assert.DoesNotContain("UIGameLose", output.Substring(menu));
        // The one watched ad is counted in the save.
        Assert.Contains("\"watchVideosTime\":1", host.Save);
    }

    [Fact]
    public void DrivingTakesTheCoinsBoostAndDriftZonesPausesAndStreamsTheTrackInAndOut()
    {
        // Again returns true in the outer call after the fresh run has passed, so only the fresh
        // run goes on.
        if (Again(typeof(LevelRaceTests))) return;
        using HostRun save = Saved(1, -1, -1);
        Race(save, Tile);
        Drive(90);
        // Three track parts are active at the start.
        Assert.Equal("Part_0 Part_1 Part_2", Parts());
        // By z 90 all five coins are taken.
        Drive(3000, () => Car.transform.position.z > 90);
        string shown = Show();
        Assert.Contains(Battle + "jinbi/num  label \"[FFFFFF]5/5\"", shown);
        Assert.Contains(Ui + "UIEnergyTip/Anchor/nofull/slider_tex", shown);

        Do("click " + Ui + "UIBattle/Anchor/btn_pause");
        float z = Car.transform.position.z;
        Drive(30);
        // While paused the car does not move at all.
        Assert.Equal(z, Car.transform.position.z);
        // The operation button in the pause panel switches the control mode. The same clicks set
        // tap mode in the tap test, and the save records it as _type 2.
        Do("click " + Ui + "UIGamePause/Anchor/operation/btn_click; click " + Ui + "UIGamePause/Anchor/btn_jixu");
        Assert.Contains("{\"_type\":2,", save.Pref(save.PlayerId + "caozuo_data"));
        Drive(3000, () => Car.transform.position.z > 320);
        Assert.Contains(Battle + "Grid/jiasudai/num  label \"1\"", Show());
        // Past z 320 the first two parts are back in the pool.
        Assert.Equal("Part_2 Part_3", Parts());

        Drive(3000, InZone);
        Do("press " + DriftButton);
        // 17 frames split as 8 then 9, with the drift tip checked in between.
        Drive(Perfect / 2);
        Assert.Contains(Ui + "UICarDriftTip/Anchor/bg", Show());
        Drive(Perfect - Perfect / 2);
        Do("release " + DriftButton);
        Drive(10);
        shown = Show();
        Assert.Contains(Battle + "Grid/piaoyi/num  label \"[FFFFFF]1/1\"", shown);
        Assert.Contains(Ui + "UIBattle/Anchor/effect_perfect(Clone)/num1", shown);
        // The first drift turns the car to 270°, and the second brings it back to 0°.
        Assert.Equal(270f, Car.transform.eulerAngles.y, 0.01f);
        DriftThrough(Perfect);
        Assert.Equal(0f, Car.transform.eulerAngles.y, 0.01f);
        Assert.Equal("Part_2 Part_3 Part_4 Part_5", Parts());
    }

    // In tap mode a tap on the right half of the screen (720 wide) moves the car 4 units to its right, on the left half
    // back.
    [Fact]
    public void InTapModeATapOnEitherHalfOfTheScreenMovesTheCarToThatSide()
    {
        if (Again(typeof(LevelRaceTests))) return;
        using HostRun save = Saved(1, -1, -1);
        Race(save, Tile);
        Drive(120);
        Do("click " + Ui + "UIBattle/Anchor/btn_pause; click " + Ui + "UIGamePause/Anchor/operation/btn_click; click " + Ui + "UIGamePause/Anchor/btn_jixu");
        Drive(120);
        float x = Car.transform.position.x;
        // On the 720-wide screen x 600 is on the right half and x 100 on the left.
        Do("point 600 640; press; release");
        Drive(10);
        Assert.Equal(x + 4f, Car.transform.position.x, 0.01f);
        Do("point 100 640; press; release");
        Drive(10);
        Assert.Equal(x, Car.transform.position.x, 0.01f);
    }

    [Fact]
    public void CrossingTheFinishWinsStarsCoinsAndTheNextLevelAndTheMenuButtonGoesBack()
    {
        if (Again(typeof(LevelRaceTests))) return;
        using HostRun save = Saved(1, -1, -1);
        Race(save, Tile);
        DriveToFinish(Perfect);
        Drive(5);
        // Five frames after the finish the success effect is active.
        Assert.True(Player.FindPath(Ui + "UIGameWinEffect/Anchor/effect_chuangguanchengong").activeInHierarchy);
        Drive(50);
        Assert.Contains(Ui + "UIGameWinMoney/Anchor/money  label \"100\"", Show());
        Do("click " + Ui + "UIGameWinMoney/Anchor/btn_no");
        string shown = Show();
        Assert.Contains(Ui + "UIGameWin/Anchor/money  label \"100\"", shown);
        Assert.Contains(Ui + "UIGameWin/Anchor/btns/btn_nextlevel", shown);
        Assert.DoesNotContain("btn_nextlevel_gray", shown);
        string archive = save.Save;
        // A perfect drift gives 3 stars. The gold goes from 1000 to 1100, and level 2 opens.
        Assert.Contains("\"gold\":1100,\"maxChuangGuanMapid\":2,", archive);
        Assert.Contains("{\"id\":1,\"io\":true,\"s\":3,\"wt\":0},{\"id\":2,\"io\":true,\"s\":0,\"wt\":0}", archive);
        // On a first win the race time becomes the best time.
        Assert.Equal(BattleManager.GetInstance().BattleData._time.ToString(), save.Pref("bestCostTime1"));

        Do("click " + Ui + "UIGameWin/Anchor/btns/btn_main; wait 1");
        shown = Show();
        Assert.StartsWith(Ui + "UIMainMenu\n", shown);
        // The menu comes back without a loading screen.
        Assert.DoesNotContain("UILoading", shown);
    }

    // The bought Gold Rush buff (+10%) adds to the pay.
    [Fact]
    public void AWinThatLeavesTheNextLevelLockedPaysWithTheGoldBuffSavesAndKeepsTheBestTime()
    {
        if (Again(typeof(LevelRaceTests))) return;
        using HostRun save = Saved(1, -1, -1);
        // Sets the type 11 item to id 1020, which is the bought gold buff.
        save.Edit("{\"type\":11,\"id\":0}", "{\"type\":11,\"id\":1020}");
        // A stored best of 1000 ms beats any real race, so it must stay.
        File.AppendAllText(save.PrefsFile, "i\tbestCostTime1\t1000\n");
        Race(save, Tile);
        DriveToFinish(Wide);
        Drive(55);
        // 55 is 50 plus the buff's 10%.
        Assert.Contains(Ui + "UIGameWinMoney/Anchor/money  label \"55\"", Show());
        string archive = save.Save;
        Assert.Contains("\"gold\":1055,", archive);
        // A 15-frame drift earns 2 stars, which leaves level 2 locked.
        Assert.Contains("{\"id\":1,\"io\":true,\"s\":2,\"wt\":0},{\"id\":2,\"io\":false,\"s\":0,\"wt\":0}", archive);
        Assert.Equal("1000", save.Pref("bestCostTime1"));
    }

    [Fact]
    public void ThreeStarsOnTheLevelThatHoldsACarGiveThatCar()
    {
        if (Again(typeof(LevelRaceTests))) return;
        using HostRun save = Saved(3, 3, 0);
        Race(save, Tile + "#3");
        DriveToFinish(Perfect);
        Drive(5);
        Assert.Contains(Ui + "UIShowGetCar/Anchor/name  label \"Viper\"", Show());
        // Car 104 joins the save as owned.
        Assert.Contains("{\"id\":104,\"time\":0,\"_have\":true}", save.Save);
    }

    [Fact]
    public void AnItemReviveAfterACrashGoesOnFromTheRevivePoint()
    {
        if (Again(typeof(LevelRaceTests))) return;
        using HostRun save = Saved(1, -1, -1);
        // Gives the save one revive item.
        save.Set("_fuhuoItemCount", 1);
        Race(save, Tile);
        Drive(3000, () => Car.curCarState == CarState.Over);
        float crashedAt = Car.transform.position.z;
        // The revive point is read at the crash, before the revive moves the car.
        RevivePoint point = Car.getRevivePoint();
        Drive(10);
        string lose = Ui + "UIGameLose/Anchor/center/Grid/";
        Assert.Contains(lose + "btn_fuhuo_item/num  label \"1/1\"", Show());
        Do("click " + lose + "btn_fuhuo_item");
        Assert.Contains(Ui + "UIGameCDTimeByFuHuo/Anchor/time  texture", Show());
        Vector3 at = Car.transform.position;
        Assert.Equal(point.p, at);
        Assert.Equal(0f, at.x);
        // The car comes back on the centre line, at least 10 units short of the crash and past z
        // 300.
        Assert.InRange(at.z, 300f, crashedAt - 10f);
        Assert.Equal(point.distance, Car.getPassDistance());
        Assert.Contains("\"_fuhuoItemCount\":0,", save.Save);
        Drive(90);
        // Ninety frames later the car is moving again, out of any zone.
        Assert.True(Car.transform.position.z > at.z + 5f);
        Assert.Equal(CarState.NotInArea, Car.curCarState);
    }

    [Fact]
    public void TheTutorialHoldsTheRaceForItsHintsAndGoesOnAfterTheTapAndTheLongPress()
    {
        if (Again(typeof(LevelRaceTests))) return;
        // A save untouched by Saved has level 1 unplayed, so the tutorial runs.
        using var save = new HostRun();
        string guide = Ui + "UIGuide/Anchor/";
        Race(save, Tile);
        Drive(15);
        Assert.Contains(guide + "item_move/Label  label \"Swipe left or right to steer\"", Show());
        Drive(3000, InZone);
        Drive(5);
        Assert.Contains(guide + "item_IKnowBtn/desc  label \"[0D0A1A]A turn! Hold the screen to drift![-]\"", Show());
        Vector3 held = Car.transform.position;
        Drive(30);
        // While the hint is up the race is held and the car does not move.
        Assert.Equal(held, Car.transform.position);

        Do("click " + guide + "item_IKnowBtn/btn; press " + DriftButton);
        Assert.Contains(guide + "item_Finger/desc  label \"Now press and hold to drift.\"", Show());
        Drive(30);
        Assert.Equal(held, Car.transform.position);
        Drive(3000, () => Show().Contains(guide + "item_IKnowBtn/desc"));
        Assert.Contains("[0D0A1A]Perfect drift! Let go at a wide angle for a boost.[-]", Show());
        // Held at the perfect-drift hint, the car stands at 273° in mid-drift, and after the
        // release it settles at 270°.
        Assert.Equal(273f, Car.transform.eulerAngles.y, 0.01f);
        Do("release " + DriftButton + "; click " + guide + "item_IKnowBtn/btn");
        Drive(30);
        Assert.DoesNotContain("UIGuide", Show());
        Assert.Contains(Battle + "Grid/piaoyi/num  label \"[FFFFFF]1/1\"", Show());
        Assert.Equal(270f, Car.transform.eulerAngles.y, 0.01f);
    }

    /// <summary>
    /// Order id 1 is the player's own car.
    /// </summary>
    static CarController Car => InProcess.Car(1);

    static void Race(HostRun save, string tile)
    {
        // This uses Boot on the folder only, so the server address is left as it was.
        Boot(save.DataDir);
        Do(ToLevels + "; click " + tile + "; " + Start);
    }

    // The track's parts that are in use (freed parts go back to the pool, inactive).
    static string Parts() =>
        string.Join(" ", Player.FindPath("map_1").transform.Cast<Transform>().Where(p => p.gameObject.activeSelf).Select(p => p.name).Order());

    // The save of a first start with the stars of each level in turn, -1 for a locked one.
    static HostRun Saved(params int[] stars) => InProcess.Saved(null,
        "{\"id\":1,\"io\":true,\"s\":1,\"wt\":0},{\"id\":2,\"io\":false,\"s\":0,\"wt\":0},{\"id\":3,\"io\":false,\"s\":0,\"wt\":0}",
        string.Join(",", stars.Select((s, i) => $"{{\"id\":{i + 1},\"io\":{(s >= 0 ? "true" : "false")},\"s\":{Math.Max(s, 0)},\"wt\":0}}")),
        "\"maxChuangGuanMapid\":0", "\"maxChuangGuanMapid\":" + stars.Count(s => s >= 0));
}
