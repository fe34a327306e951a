/*
 * Drives the main menu with scripted commands and checks both the printed UI dump and the saved
 * player JSON. The HostRun tests hand every Run its whole script, starting wait included, and a
 * later Run sees what an earlier one saved. Set and Edit seed or age saved values between runs,
 * and moving times back by Day stands in for a new day. The last three tests work in-process
 * through AtMenu or Boot, Do and Show, reading live managers, the wheel's transform and a timer's
 * delegate list. Those guarded by Again return early when it reports true.
 */
using System;
using UnityEngine;
using Xunit;
using static InProcess;

// Main menu rewards: car unlocks, daily sign-in, prize wheel and free coins. Day changes are made by
// moving the saved days back, rather than waiting a day.
public class MenuRewardTests
{
    const string Menu = "UI Root/Camera/UIMainMenu/Anchor/";
    const string Cars = Menu + "items/items/ScrollView/Grid/";
    const string NoHave = Menu + "items/items/gamestart/nohave/";
    const string QianDao = "UI Root/Camera/UIQianDao/Anchor/";
    const string ZhuanPan = "UI Root/Camera/UIZhuanPan/Anchor/";
    const string Reward = "UI Root/Camera/UIReward/Anchor/";
    /// <summary>
    /// The QianDao panel opens by itself after the start wait, so Started closes it before anything
    /// else in the menu is clicked.
    /// </summary>
    const string Started = "wait 3; click " + QianDao + "bg/btn_closed; ";
    const string Spin = Started + "click " + Menu + "top_left/topbtns/btn_zhuanpan; ";
    /// <summary>
    /// Seconds in a day: Now - Day puts a saved time on the previous day, because the saved times
    /// are Unix seconds like Now.
    /// </summary>
    const int Day = 86400;

    static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    [Fact]
    public void AnUnownedCarIsBoughtWithGoldOnlyWhenThereIsEnough()
    {
        using var host = new HostRun();
        // #2 picks the second of the same-named grid items; the price shows on the nohave button.
        string buy = Started + $"click {Cars}item(Clone)#2/box; click {NoHave}no1_jinbi; wait 0.2; show";
        string output = host.Run(buy);
        // The starting gold of 1000 is below the price of 2000, so the buy is refused and car 102
        // stays unowned in the save.
        Assert.Contains($"{NoHave}no1_jinbi/lab  label \"2000\"", output);
        Assert.Contains("label \"Not enough gold\"", output);
        Assert.Contains("\"id\":102,\"time\":0,\"_have\":false", host.Save);

        // With 5000 gold the same script pays 5000 - 2000 = 3000 and swaps the nohave buttons for
        // the have ones.
        host.Set("gold", 5000);
        output = host.Run(buy);
        Assert.Contains($"{Menu}top_right/num  label \"3000\"", output);
        Assert.Contains("UI Root/Camera/UIShowGetCar/Anchor/name  label \"Hornet\"", output);
        Assert.NotNull(HostRun.Line(output, Menu + "items/items/gamestart/have/btn_start"));
        Assert.Contains("\"id\":102,\"time\":0,\"_have\":true", host.Save);
    }

    [Fact]
    public void TodaysSignInIsClaimedOnceAndMarked()
    {
        using var host = new HostRun();
        // Claiming day 1 adds 100 to the starting 1000.
        string output = host.Run($"wait 3; click {QianDao}btn_reward; wait 0.2; show");
        Assert.Contains($"{Menu}top_right/num  label \"1100\"", output);
        Assert.NotNull(HostRun.Line(output, QianDao + "Grid/item(Clone)/yesget"));
        Assert.Contains("\"curSigninDay\":1", host.Save);

        // The panel is reopened from its menu button here; the second claim on the same day is
        // refused, and the gold stays 1100 on screen and in the save.
        output = host.Run($"wait 3; click {Menu}top_left/topbtns/btn_qiandao; click {QianDao}btn_reward; wait 0.2; show");
        Assert.Contains("label \"Already claimed.\"", output);
        Assert.Contains($"{Menu}top_right/num  label \"1100\"", output);
        Assert.Contains("\"gold\":1100", host.Save);
    }

    [Fact]
    public void TheNextDaySignsInTheNextDayAndAfterDaySevenANewWeek()
    {
        using var host = new HostRun();
        host.Run("wait 3");
        string claim = $"wait 3; click {QianDao}btn_reward; wait 0.2; show";
        // Marking day 1 as claimed yesterday makes the next claim day 2, which pays car 260
        // instead of gold.
        host.Set("curSigninDay", 1);
        host.Set("lastSigninTime", Now - Day);
        string output = host.Run(claim);
        Assert.Contains("UI Root/Camera/UIShowGetCar/Anchor/name  label \"Aurora\"", output);
        Assert.Contains("\"curSigninDay\":2", host.Save);
        Assert.Contains("\"id\":260,\"time\":0,\"_have\":true", host.Save);

        // After day 7 the claim goes through btn_reward2 and pays 200 (1000 to 1200). The counter
        // wraps to 1, and only the first grid item carries a yesget mark.
        host.Set("curSigninDay", 7);
        host.Set("lastSigninTime", Now - Day);
        output = host.Run(claim.Replace("btn_reward", "btn_reward2"));
        Assert.Contains($"{Menu}top_right/num  label \"1200\"", output);
        Assert.Contains("\"curSigninDay\":1", host.Save);
        Assert.Null(HostRun.Line(output, QianDao + "Grid/item(Clone)#2/yesget"));
    }

    [Fact]
    public void TheNextDayTheWheelIsFreeAgain()
    {
        using var host = new HostRun();
        host.Run("wait 3");
        // A fresh save holds null here. Yesterday's date with 5 spins used must reset the count,
        // so GO spins for free and the count restarts at 1.
        host.Edit("\"zhuanpanData\":null", $"\"zhuanpanData\":{{\"date\":{Now - Day},\"playZhuanpPanTime\":5}}");
        string output = host.Run(Spin + $"show; click {ZhuanPan}btn_GO; wait 6");
        Assert.Contains($"{ZhuanPan}desc  label \"This spin is free\\nLog in daily for 1 free spin\"", output);
        Assert.Contains("\"playZhuanpPanTime\":1}", host.Save);
    }

    [Fact]
    public void TheFreeCoinsOpenWhenTheCountdownHasRunWithTheGame()
    {
        using var host = new HostRun();
        // The countdown only advances while the game runs, so 120 seconds of waiting are needed
        // before the open state appears.
        string output = host.Run(Started + "wait 120; show");
        Assert.NotNull(HostRun.Line(output, Menu + "top_left/btn_reward/open"));
    }

    [Fact]
    public void FreeCoinsStopAtTheDailyLimitAndComeBackTheNextDay()
    {
        using var host = new HostRun();
        host.Run("wait 3");
        // Two draws are already used today, so this one is the third. It pays 200 doubled into
        // 1200, and the menu button disappears.
        host.Set("playChouJiangTimeByMeiDay", 2);
        host.Set("playChouJiangDay", Now);
        string output = host.Run(Started + $"wait 1; click {Menu}top_left/btn_reward; wait 1.1; click {Reward}btn; click {Reward}btn; wait 1.5; " +
            "click UI Root/Camera/UIRewardShow/Anchor/btn_double; wait 0.2; show");
        Assert.Contains($"{Menu}top_right/num  label \"1200\"", output);
        Assert.Null(HostRun.Line(output, Menu + "top_left/btn_reward"));
        Assert.Contains("\"playChouJiangTimeByMeiDay\":3", host.Save);

        // A restart on the same day keeps the button hidden. Ageing the day by one brings it back,
        // counting down in its closed state.
        output = host.Run(Started + "show");
        Assert.Null(HostRun.Line(output, Menu + "top_left/btn_reward"));

        host.Set("playChouJiangDay", Now - Day);
        output = host.Run(Started + "show");
        Assert.NotNull(HostRun.Line(output, Menu + "top_left/btn_reward/closed"));
    }

    // In-process, in a fresh load, as the countdown's handlers are read from its timer: the free-coins panel closed and
    // opened again while the countdown runs is hooked to it once.
    [Fact]
    public void TheFreeCoinsPanelOpenedAgainFollowsTheCountdownOnce()
    {
        if (Again(typeof(MenuRewardTests))) return;
        using HostRun game = AtMenu();
        Do($"click {Menu}top_left/btn_reward; click {Reward}bg/btn_closed; click {Menu}top_left/btn_reward");
        TimerCounter counter = TimerManager.GetInstance().GetTimerCounter(GameManager.GetInstance().GetRewardTimerName());
        // Only delegates whose Target is a UIReward are counted, so other subscribers to the timer
        // don't change the result.
        Assert.Single(counter._Del.GetInvocationList(), d => d.Target is UIReward);
    }

    // In-process, as the wheel's turn is read from its transform: the free spin (tapped again while it turns), then the
    // ad spins up to the day's limit, each stops on the slot it pays and is counted. Earlier tests in this process may
    // have left their player in memory, so the spins of the day are cleared first.
    [Fact]
    public void EachSpinStopsOnTheSlotItPaysUpToTheDailyLimit()
    {
        using HostRun game = AtMenu();
        PlayerData data = PlayerManager.GetInstance().GetPlayerData();
        data.zhuanpanData = null;
        // The ad count carries over from earlier in-process tests, so only the increase is checked
        // at the end.
        int ads = data.watchVideosTime;
        // Slots are separated by semicolons, each "type,value": type "1" pays that much gold, and
        // any other type pays the car with that id.
        string[] slots = ConstValueDataManager.GetInstance().GetStringValueEx("turntable_reward", "").Split(';');
        Do($"click {Menu}top_left/topbtns/btn_zhuanpan");
        for (int spin = 1; spin <= 5; spin++)
        {
            int gold = PlayerManager.GetInstance().GetGoldCoinCount();
            // Spin 1 is the free GO; spins 2 to 5 use the ad button. Waiting 6 seconds lets the
            // wheel stop before its angle is read.
            Do($"click {ZhuanPan}{(spin == 1 ? $"btn_GO; wait 1; click {ZhuanPan}btn_GO" : "btns/btn_shipin")}; wait 6");
            // A second tap while turning must not add another tween.
            Assert.Single(GameObject.Find(ZhuanPan + "items").GetComponents<TweenRotation>());
            float z = GameObject.Find(ZhuanPan + "items").transform.localEulerAngles.z;
            // Eight slots of 45 degrees each. For example, z = 134.9 gives 2.998, which rounds to
            // slot 3, while z = 359 rounds to 8 and % 8 wraps it to slot 0.
            string[] slot = slots[Mathf.RoundToInt(z / 45f) % 8].Split(',');
            int prize = int.Parse(slot[1]);
            string shown = Show();
            if (slot[0] == "1")
            {
                Assert.Contains($"UI Root/Camera/UIZhuanPanResult/Anchor/reward/money/num  label \"{ClientTools.GetCountStrByK(prize)}\"", shown);
                Assert.Equal(gold + prize, PlayerManager.GetInstance().GetGoldCoinCount());
            }
            else
            {
                Assert.NotNull(HostRun.Line(shown, "UI Root/Camera/UIZhuanPanResult/Anchor/reward/car"));
                Assert.True(CarManager.GetInstance().GetCardInfoByID(prize).IsHave());
            }
            // The saved count equals the spin number, 1 through 5.
            Assert.Contains($"\"playZhuanpPanTime\":{spin}}}", game.Save);
            if (spin == 1)
            {
                // After the free spin GO no longer spins; it reports 1 of 5 used and points to the
                // ad.
                Do($"click {ZhuanPan}btn_GO; wait 0.2");
                shown = Show();
                Assert.Contains($"{ZhuanPan}btns/desc  label \"1/5\"", shown);
                Assert.Contains("label \"Watch an ad to get a spin\"", shown);
            }
        }
        // After five spins GO refuses, and only the four ad spins were added to watchVideosTime.
        Do($"click {ZhuanPan}btn_GO; wait 0.2");
        string used = Show();
        Assert.Contains($"{ZhuanPan}desc  label \"All spins used today\"", used);
        Assert.Contains("label \"No spins left today. Come back tomorrow!\"", used);
        Assert.Equal(ads + 4, data.watchVideosTime);
    }

    // In-process: a race's revive ad (UIGameLose) that wins a car; it is announced back in the menu, not during the
    // race, and not again after the next race.
    [Fact]
    public void ACarWonByAdsInARaceIsAnnouncedOnceBackInTheMenu()
    {
        if (Again(typeof(MenuRewardTests))) return;
        const string Announced = "UI Root/Camera/UIShowGetCar/Anchor/name";
        using HostRun save = Saved(null, "\"watchVideosTime\":0", "\"watchVideosTime\":2");
        Boot(save, null);
        WinLevel1(Perfect, true);
        Assert.DoesNotContain(Announced, Show());
        Do("click UI Root/Camera/UIGameWin/Anchor/btns/btn_main");
        Drive(90);
        Assert.Contains(Announced + "  label \"Comet\"", Show());
        // Dismissing the announcement and racing again, then leaving through pause, must not show
        // it a second time.
        Do("click UI Root/Camera/UIShowGetCar/Anchor/btn; " + StartLevel1);
        Drive(90);
        Do("click UI Root/Camera/UIBattle/Anchor/btn_pause; click UI Root/Camera/UIGamePause/Anchor/btn_mainscene");
        Drive(90);
        Assert.DoesNotContain(Announced, Show());
    }
}
