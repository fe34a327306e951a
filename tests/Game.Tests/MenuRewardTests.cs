using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Main menu rewards: car unlocks, daily sign-in, prize wheel and free coins. Day changes are made by
// moving the saved days back, since the game reads the wall clock.
public class MenuRewardTests
{
    const string Menu = "UI Root/Camera/UIMainMenu/Anchor/";
    const string Cars = Menu + "items/items/ScrollView/Grid/";
    const string NoHave = Menu + "items/items/gamestart/nohave/";
    const string QianDao = "UI Root/Camera/UIQianDao/Anchor/";
    const string ZhuanPan = "UI Root/Camera/UIZhuanPan/Anchor/";
    const string Reward = "UI Root/Camera/UIReward/Anchor/";
    const string Started = "wait 3; click " + QianDao + "bg/btn_closed; ";
    const string Spin = Started + "click " + Menu + "top_left/topbtns/btn_zhuanpan; ";
    const int Day = 86400;

    static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    static string Save(HostRun host) => host.Pref(host.PlayerId);

    // Sets a number field of the saved player record, as the next start reads it.
    static void Set(HostRun host, string field, long value)
    {
        string text = File.ReadAllText(host.PrefsFile);
        File.WriteAllText(host.PrefsFile, Regex.Replace(text, $"\"{field}\":(-?\\d+|null)", $"\"{field}\":{value}"));
    }

    [Fact]
    public void AnUnownedCarIsBoughtWithGoldOnlyWhenThereIsEnough()
    {
        using var host = new HostRun();
        string buy = Started + $"click {Cars}item(Clone)#2/box; click {NoHave}no1_jinbi; wait 0.2; show";
        string output = host.Run(buy);
        Assert.Contains($"{NoHave}no1_jinbi/lab  label \"2000\"", output);
        Assert.Contains("label \"Not enough gold\"", output);
        Assert.Contains("\"id\":102,\"time\":0,\"_have\":false", Save(host));

        Set(host, "gold", 5000);
        output = host.Run(buy);
        Assert.Contains($"{Menu}top_right/num  label \"3000\"", output);
        Assert.Contains("UI Root/Camera/UIShowGetCar/Anchor/name  label \"Hornet\"", output);
        Assert.NotNull(HostRun.Line(output, Menu + "items/items/gamestart/have/btn_start"));
        Assert.Contains("\"id\":102,\"time\":0,\"_have\":true", Save(host));
    }

    [Fact]
    public void TodaysSignInIsClaimedOnceAndMarked()
    {
        using var host = new HostRun();
        string output = host.Run($"wait 3; click {QianDao}btn_reward; wait 0.2; show");
        Assert.Contains($"{Menu}top_right/num  label \"1100\"", output);
        Assert.NotNull(HostRun.Line(output, QianDao + "Grid/item(Clone)/yesget"));
        Assert.Contains("\"curSigninDay\":1", Save(host));

        output = host.Run($"wait 3; click {Menu}top_left/topbtns/btn_qiandao; click {QianDao}btn_reward; wait 0.2; show");
        Assert.Contains("label \"Already claimed.\"", output);
        Assert.Contains($"{Menu}top_right/num  label \"1100\"", output);
        Assert.Contains("\"gold\":1100", Save(host));
    }

    [Fact]
    public void TheNextDaySignsInTheNextDayAndAfterDaySevenANewWeek()
    {
        using var host = new HostRun();
        host.Run("wait 3");
        string claim = $"wait 3; click {QianDao}btn_reward; wait 0.2; show";
        Set(host, "curSigninDay", 1);
        Set(host, "lastSigninTime", Now - Day);
        string output = host.Run(claim);
        Assert.Contains("UI Root/Camera/UIShowGetCar/Anchor/name  label \"Aurora\"", output);
        Assert.Contains("\"curSigninDay\":2", Save(host));
        Assert.Contains("\"id\":260,\"time\":0,\"_have\":true", Save(host));

        Set(host, "curSigninDay", 7);
        Set(host, "lastSigninTime", Now - Day);
        output = host.Run(claim.Replace("btn_reward", "btn_reward2"));
        Assert.Contains($"{Menu}top_right/num  label \"1200\"", output);
        Assert.Contains("\"curSigninDay\":1", Save(host));
        Assert.Null(HostRun.Line(output, QianDao + "Grid/item(Clone)#2/yesget"));
    }

    [Fact]
    public void TheFreeSpinPaysThePrizeTheResultShowsAndIsCounted()
    {
        using var host = new HostRun();
        string output = host.Run(Spin + $"click {ZhuanPan}btn_GO; wait 6; show; click {ZhuanPan}btn_GO; wait 0.2; show");
        string money = HostRun.Line(output, "UI Root/Camera/UIZhuanPanResult/Anchor/reward/money/num");
        int gold = int.Parse(Regex.Match(Save(host), "\"gold\":(\\d+)").Groups[1].Value);
        if (money != null) Assert.EndsWith($"label \"{ClientTools.GetCountStrByK(gold - 1000)}\"", money);
        else Assert.Contains("\"id\":230,\"time\":0,\"_have\":true", Save(host));
        Assert.Contains($"{ZhuanPan}btns/desc  label \"1/5\"", output);
        Assert.Contains("label \"Watch an ad to get a spin\"", output);
        Assert.Contains("\"playZhuanpPanTime\":1}", Save(host));
    }

    [Fact]
    public void AdSpinsStopAtTheDailyLimitAndTheNextDayIsFreeAgain()
    {
        using var host = new HostRun();
        host.Run("wait 3");
        File.WriteAllText(host.PrefsFile, File.ReadAllText(host.PrefsFile).Replace("\"zhuanpanData\":null", $"\"zhuanpanData\":{{\"date\":{Now},\"playZhuanpPanTime\":4}}"));
        string output = host.Run(Spin + $"show; click {ZhuanPan}btns/btn_shipin; wait 6; click {ZhuanPan}btn_GO; wait 0.2; show");
        Assert.Contains($"{ZhuanPan}btns/desc  label \"4/5\"", output);
        Assert.Contains($"{ZhuanPan}desc  label \"All spins used today\"", output);
        Assert.Contains("label \"No spins left today. Come back tomorrow!\"", output);
        Assert.Contains("\"playZhuanpPanTime\":5}", Save(host));
        Assert.Contains("\"watchVideosTime\":1", Save(host));

        Set(host, "date", Now - Day);
        output = host.Run(Spin + $"show; click {ZhuanPan}btn_GO; wait 6");
        Assert.Contains($"{ZhuanPan}desc  label \"This spin is free\\nLog in daily for 1 free spin\"", output);
        Assert.Contains("\"playZhuanpPanTime\":1}", Save(host));
        Assert.Contains("\"watchVideosTime\":1", Save(host));
    }

    [Fact]
    public void AdsShortenTheCountdownAndTheCoinsAreCollectedAtZero()
    {
        using var host = new HostRun();
        string output = host.Run(Started + $"wait 1; click {Menu}top_left/btn_reward; wait 1.1; show; click {Reward}btn; click {Reward}btn; wait 1.5; show; " +
            "click UI Root/Camera/UIRewardShow/Anchor/btn_time; wait 0.2; show");
        Assert.Matches($"{Menu}top_left/btn_reward/closed/lab  label \"0[12]:[0-9][0-9]\"", output);
        Assert.Matches($"{Reward}time  label \"Time left 0[12]:[0-9][0-9]\"", output);
        Assert.Contains("UI Root/Camera/UIRewardShow/Anchor/moneynum  label \"+100\"", output);
        Assert.Contains($"{Menu}top_right/num  label \"1100\"", output);
        Assert.Contains("\"playChouJiangTimeByMeiDay\":1", Save(host));
    }

    [Fact]
    public void FreeCoinsStopAtTheDailyLimitAndComeBackTheNextDay()
    {
        using var host = new HostRun();
        host.Run("wait 3");
        Set(host, "playChouJiangTimeByMeiDay", 2);
        Set(host, "playChouJiangDay", Now);
        string output = host.Run(Started + $"wait 1; click {Menu}top_left/btn_reward; wait 1.1; click {Reward}btn; click {Reward}btn; wait 1.5; " +
            "click UI Root/Camera/UIRewardShow/Anchor/btn_double; wait 0.2; show");
        Assert.Contains($"{Menu}top_right/num  label \"1200\"", output);
        Assert.Null(HostRun.Line(output, Menu + "top_left/btn_reward"));
        Assert.Contains("\"playChouJiangTimeByMeiDay\":3", Save(host));

        output = host.Run(Started + "show");
        Assert.Null(HostRun.Line(output, Menu + "top_left/btn_reward"));

        Set(host, "playChouJiangDay", Now - Day);
        output = host.Run(Started + "show");
        Assert.NotNull(HostRun.Line(output, Menu + "top_left/btn_reward/closed"));
    }

    // In-process: the wheel's turn is read from its transform. Earlier tests in this process may have
    // left their player in memory, so the spins of the day are cleared first.
    [Fact]
    public void TheWheelStopsOnTheSlotItPays()
    {
        StringWriter w = InProcess.AtMenu();
        PlayerManager.GetInstance().GetPlayerData().zhuanpanData = null;
        string[] slots = ConstValueDataManager.GetInstance().GetStringValueEx("turntable_reward", "").Split(';');
        Commands.Run("click " + Menu + "top_left/topbtns/btn_zhuanpan", w);
        for (int i = 0; i < 5; i++)
        {
            Commands.Run(i == 0 ? "click " + ZhuanPan + "btn_GO" : "click " + ZhuanPan + "btns/btn_shipin", w);
            Commands.Run("wait 6", w);
            float z = GameObject.Find("UI Root/Camera/UIZhuanPan/Anchor/items").transform.localEulerAngles.z;
            string[] slot = slots[Mathf.RoundToInt(z / 45f) % 8].Split(',');
            w.GetStringBuilder().Clear();
            Commands.Run("show", w);
            string output = w.ToString();
            if (slot[0] == "1") Assert.Contains($"/reward/money/num  label \"{ClientTools.GetCountStrByK(int.Parse(slot[1]))}\"", output);
            else Assert.NotNull(HostRun.Line(output, "UI Root/Camera/UIZhuanPanResult/Anchor/reward/car"));
        }
    }

    // In-process: a race's revive ad (UIGameLose) counts with isbattle; the car it wins is announced
    // back in the menu, not during the race. Cars that earlier tests here won are put aside first.
    [Fact]
    public void ACarWonByAdsInARaceIsAnnouncedOnceBackInTheMenu()
    {
        StringWriter w = InProcess.AtMenu();
        GameUIManager.GetInstance().ClosePanel("UIShowGetCar");
        CarManager.GetInstance().GetCarIds.Clear();
        CarManager.GetInstance().UpdataCarsByInfo(230, false);
        PlayerManager.GetInstance().SetWatchVideosTime(true, 3);
        Commands.Run("wait 0.1", w);
        Commands.Run("show", w);
        Assert.DoesNotContain("UIShowGetCar/Anchor/name", w.ToString());
        Assert.True(CarManager.GetInstance().GetCardInfoByID(230).IsHave());

        Player.Start("01_GameMenu");
        Commands.Run("wait 1", w);
        Commands.Run("show", w);
        Assert.Contains("UI Root/Camera/UIShowGetCar/Anchor/name  label \"Comet\"", w.ToString());
    }
}
