using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

// Main menu purchases: buffs for gold, the gold shop, the VIP subscription with its daily reward and the
// remove-ads offer. Paid purchases set GooglePay.NextResult, so those tests run in-process.
public class MenuShopTests
{
    const string Menu = "UI Root/Camera/UIMainMenu/Anchor/";
    const string GoldRush = "UI Root/Camera/UIBuff/Anchor/ScrollView/Grid/item(Clone)#9/";
    const string Shop = "UI Root/Camera/UIShop/Anchor/ScrollView/Grid/";
    const string HuiYuan = "UI Root/Camera/UIHuiYuan/Anchor/";
    const string Detail = "UI Root/Camera/UIHuiYuanDetail/Anchor/";

    [Fact]
    public void ABuffIsBoughtWithGoldAndSavedAndTooLittleGoldOpensTheShop()
    {
        using var host = new HostRun();
        string output = host.Run($"wait 3; click {Menu}top_left/topbtns/btn_buff; click {GoldRush}btn; click {GoldRush}btn; wait 1; click {GoldRush}btn; show");
        Assert.Contains($"{GoldRush}lab1  label \"Gold Rush Lv3\"", output);
        Assert.Contains($"{GoldRush}btn/Label  label \"1K\"", output);
        Assert.Contains($"{Menu}top_right/num  label \"300\"", output);
        Assert.Contains("label \"Not enough gold\"", output);
        Assert.NotNull(HostRun.Line(output, "UI Root/Camera/UIShop/Anchor/bg/title"));
        Assert.Contains("{\"type\":11,\"id\":1020}", host.Pref(host.PlayerId));

        output = host.Run($"wait 3; click {Menu}top_left/topbtns/btn_buff; show");
        Assert.Contains($"{GoldRush}lab1  label \"Gold Rush Lv3\"", output);
        Assert.Contains($"{Menu}top_right/num  label \"300\"", output);
    }

    [Fact]
    public void TheShopSellsGoldThroughBillingAndGivesTheFreeItemForAnAd()
    {
        using var game = new MenuGame();
        game.Run($"click {Menu}top_right/btn_addmoney");
        int gold = PlayerManager.GetInstance().GetGoldCoinCount();
        int bought = ShopManager.GetInstance().GetBuyTime(2);

        string output = game.Run($"click {Shop}item(Clone)#2; show");
        Assert.Contains($"{Shop}item(Clone)#2/btn/lab  label \"$0.99\"", output);
        Assert.Contains("label \"Purchase cancelled\"", output);
        Assert.Equal(gold, PlayerManager.GetInstance().GetGoldCoinCount());
        Assert.Equal(bought, ShopManager.GetInstance().GetBuyTime(2));

        GooglePay.NextResult = 0;
        game.Run($"wait 1; click {Shop}item(Clone)#2");
        Assert.Equal(gold + 1000, PlayerManager.GetInstance().GetGoldCoinCount());
        Assert.Equal(bought + 1, ShopManager.GetInstance().GetBuyTime(2));

        output = game.Run($"click {Shop}item(Clone); show");
        Assert.Contains($"{Shop}item(Clone)/btn/lab  label \"Free\"", output);
        Assert.Contains($"{Menu}top_right/num  label \"{gold + 1200}\"", output);
        Assert.Contains($"\"gold\":{gold + 1200}", game.Save);
        Assert.Contains($"{{\"_Id\":2,\"_Num\":{bought + 1},", game.Save);
    }

    [Fact]
    public void APaidSubscriptionOpensTheVipRewardWhichPaysOnceADay()
    {
        using var game = new MenuGame();
        string output = game.Run($"click {Menu}top_left/topbtns/btn_noad; show; click UI Root/Camera/UIRemoveGuangGao/Anchor/bg/btn_closed");
        Assert.Contains("UI Root/Camera/UIRemoveGuangGao/Anchor/btn/num  label \"18.00\"", output);
        Assert.Contains("UI Root/Camera/UIRemoveGuangGao/Anchor/lab_2  label \"Fewer ads\"", output);

        // The store reports the subscription state: none yet, so the offer opens.
        SendEventManager.GetInstance().OnUpdateGooglePaySucc(new GooglePayReceiveMessageData { code = 0, key = "sub_state" });
        output = game.Run($"click {HuiYuan}view/used/btn_used; show");
        Assert.Contains($"{HuiYuan}view/lab01  label \"[FFFFFF][FFF04E]2[-] revive items every day[-]\"", output);
        Assert.Contains($"{HuiYuan}view/lab02  label \"[FFFFFF][FFF04E]1K[-] gold every day[-]\"", output);
        Assert.Contains("[FF6A47]¥50.00[-] per week", output);
        Assert.Contains("label \"Purchase cancelled\"", output);
        Assert.Null(HostRun.Line(output, Detail + "btn"));

        GooglePay.NextResult = 0;
        output = game.Run($"click {HuiYuan}view/used/btn_used; show");
        Assert.Null(HostRun.Line(output, HuiYuan + "view"));
        Assert.Contains($"{Detail}money/num  label \"+1K\"", output);
        int gold = PlayerManager.GetInstance().GetGoldCoinCount();
        int items = PlayerManager.GetInstance().GetFuHuoItemCount();
        game.Run($"click {Detail}btn");
        Assert.Equal(gold + 1000, PlayerManager.GetInstance().GetGoldCoinCount());
        Assert.Equal(items + 2, PlayerManager.GetInstance().GetFuHuoItemCount());
        Assert.Contains($"\"gold\":{gold + 1000}", game.Save);

        // Subscribed: the same day's state opens nothing, the next day's the reward again.
        var subscribed = new GooglePayReceiveMessageData { code = 0, key = "sub_state", startTime = 1, endTime = 2 };
        SendEventManager.GetInstance().OnUpdateGooglePaySucc(subscribed);
        Assert.Null(HostRun.Line(game.Run("show"), Detail + "btn"));
        PlayerManager.GetInstance().GetPlayerData().getViPRewardDay -= 86400;
        SendEventManager.GetInstance().OnUpdateGooglePaySucc(subscribed);
        Assert.NotNull(HostRun.Line(game.Run("show"), Detail + "btn"));
    }

    // The menu scene in this process, on its own data folder (game statics stay from earlier tests).
    sealed class MenuGame : IDisposable
    {
        readonly string m_Dir = Directory.CreateTempSubdirectory("shop-").FullName;

        public MenuGame()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_Dir);
            Scenes.Register();
            Player.Start("01_GameMenu");
            Run("wait 3");
        }

        public string Run(string commands)
        {
            var w = new StringWriter();
            foreach (string line in commands.Split("; ")) Commands.Run(line, w);
            return w.ToString();
        }

        public string Save => File.ReadAllText(Path.Combine(m_Dir, "playerprefs.txt"));

        public void Dispose()
        {
            GooglePay.NextResult = GooglePay.CODE_CANCELLED;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            Directory.Delete(m_Dir, true);
        }
    }
}
