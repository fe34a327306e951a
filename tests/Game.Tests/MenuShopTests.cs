/*
 * Checks menu purchases with two harnesses: HostRun scripts that rerun the game on one save, and
 * in-process tests that reach the menu with AtMenu and then drive it with Do and Show while
 * reading the managers directly. Billing answers an unpaid purchase with "Purchase cancelled".
 * Setting GooglePay.NextResult to 0 lets the next purchase go through, as each cancelled-then-paid
 * pair shows. Subscription state reaches the game through direct calls to
 * SendEventManager.OnUpdateGooglePaySucc with a sub_state message.
 */
using Xunit;
using static InProcess;

// Main menu purchases: buffs for gold, the gold shop, the VIP subscription with its daily reward and the
// remove-ads offer. Paid purchases set GooglePay.NextResult, so those tests run in-process.
public class MenuShopTests
{
    const string Menu = "UI Root/Camera/UIMainMenu/Anchor/";
    const string GoldRush = "UI Root/Camera/UIBuff/Anchor/ScrollView/Grid/item(Clone)#9/";
    const string Shop = "UI Root/Camera/UIShop/Anchor/ScrollView/Grid/";
    const string HuiYuan = "UI Root/Camera/UIHuiYuan/Anchor/";
    const string Detail = "UI Root/Camera/UIHuiYuanDetail/Anchor/";
    const string NoAd = "UI Root/Camera/UIRemoveGuangGao/Anchor/";

    [Fact]
    public void ABuffIsBoughtWithGoldAndSavedAndTooLittleGoldOpensTheShop()
    {
        using var host = new HostRun();
        // Starting from 1000 gold, two buys reach Lv3 and leave 300, so they cost 700 in all. The
        // third buy, priced 1K, fails and opens the shop.
        string output = host.Run($"wait 3; click {Menu}top_left/topbtns/btn_buff; click {GoldRush}btn; click {GoldRush}btn; wait 1; click {GoldRush}btn; show");
        Assert.Contains($"{GoldRush}lab1  label \"Gold Rush Lv3\"", output);
        Assert.Contains($"{GoldRush}btn/Label  label \"1K\"", output);
        Assert.Contains($"{Menu}top_right/num  label \"300\"", output);
        Assert.Contains("label \"Not enough gold\"", output);
        Assert.NotNull(HostRun.Line(output, "UI Root/Camera/UIShop/Anchor/bg/title"));
        Assert.Contains("{\"type\":11,\"id\":1020}", host.Save);

        // A new run must show the same level and gold from the save.
        output = host.Run($"wait 3; click {Menu}top_left/topbtns/btn_buff; show");
        Assert.Contains($"{GoldRush}lab1  label \"Gold Rush Lv3\"", output);
        Assert.Contains($"{Menu}top_right/num  label \"300\"", output);
    }

    [Fact]
    public void TheShopSellsGoldThroughBillingAndGivesTheFreeItemForAnAd()
    {
        using HostRun game = AtMenu();
        Do($"click {Menu}top_right/btn_addmoney");
        int gold = PlayerManager.GetInstance().GetGoldCoinCount();
        // Purchase counts persist across in-process tests, so item 2's count is taken as a
        // baseline.
        int bought = ShopManager.GetInstance().GetBuyTime(2);

        // The first, unpaid tap changes neither the gold nor the count.
        Do($"click {Shop}item(Clone)#2");
        string output = Show();
        Assert.Contains($"{Shop}item(Clone)#2/btn/lab  label \"$0.99\"", output);
        Assert.Contains("label \"Purchase cancelled\"", output);
        Assert.Equal(gold, PlayerManager.GetInstance().GetGoldCoinCount());
        Assert.Equal(bought, ShopManager.GetInstance().GetBuyTime(2));

        // Paid, item 2 adds 1000 and one purchase.
        GooglePay.NextResult = 0;
        Do($"wait 1; click {Shop}item(Clone)#2");
        Assert.Equal(gold + 1000, PlayerManager.GetInstance().GetGoldCoinCount());
        Assert.Equal(bought + 1, ShopManager.GetInstance().GetBuyTime(2));

        // The first item is free. The total of gold + 1200 means it adds 200, and both the gold
        // and item 2's count reach the save.
        Do($"click {Shop}item(Clone)");
        output = Show();
        Assert.Contains($"{Shop}item(Clone)/btn/lab  label \"Free\"", output);
        Assert.Contains($"{Menu}top_right/num  label \"{gold + 1200}\"", output);
        Assert.Contains($"\"gold\":{gold + 1200}", game.Save);
        Assert.Contains($"{{\"_Id\":2,\"_Num\":{bought + 1}}}", game.Save);
    }

    [Fact]
    public void APaidSubscriptionOpensTheVipRewardWhichPaysOnceADay()
    {
        using HostRun game = AtMenu();
        Do($"click {Menu}top_left/topbtns/btn_noad");
        string output = Show();
        Do("click UI Root/Camera/UIRemoveGuangGao/Anchor/bg/btn_closed");
        Assert.Contains("UI Root/Camera/UIRemoveGuangGao/Anchor/btn/num  label \"18.00\"", output);
        Assert.Contains("UI Root/Camera/UIRemoveGuangGao/Anchor/lab_2  label \"Fewer ads\"", output);

        // The store reports the subscription state: none yet, so the offer opens.
        SendEventManager.GetInstance().OnUpdateGooglePaySucc(new GooglePayReceiveMessageData { code = 0, key = "sub_state" });
        // The offer's button goes to billing; unpaid, the reward panel doesn't open.
        Do($"click {HuiYuan}view/used/btn_used");
        output = Show();
        Assert.Contains($"{HuiYuan}view/lab01  label \"[FFFFFF][FFF04E]2[-] revive items every day[-]\"", output);
        Assert.Contains($"{HuiYuan}view/lab02  label \"[FFFFFF][FFF04E]1K[-] gold every day[-]\"", output);
        Assert.Contains("[FF6A47]¥50.00[-] per week", output);
        Assert.Contains("label \"Purchase cancelled\"", output);
        Assert.Null(HostRun.Line(output, Detail + "btn"));

        // Paid, the offer closes and the reward panel shows its +1K.
        GooglePay.NextResult = 0;
        Do($"click {HuiYuan}view/used/btn_used");
        output = Show();
        Assert.Null(HostRun.Line(output, HuiYuan + "view"));
        Assert.Contains($"{Detail}money/num  label \"+1K\"", output);
        int gold = PlayerManager.GetInstance().GetGoldCoinCount();
        int items = PlayerManager.GetInstance().GetFuHuoItemCount();
        // Claiming adds the 1000 gold and 2 FuHuo items that the offer's labels list.
        Do($"click {Detail}btn");
        Assert.Equal(gold + 1000, PlayerManager.GetInstance().GetGoldCoinCount());
        Assert.Equal(items + 2, PlayerManager.GetInstance().GetFuHuoItemCount());
        Assert.Contains($"\"gold\":{gold + 1000}", game.Save);

        // Subscribed: the same day's state opens nothing, the next day's the reward again.
        var subscribed = new GooglePayReceiveMessageData { code = 0, key = "sub_state", startTime = 1, endTime = 2 };
        SendEventManager.GetInstance().OnUpdateGooglePaySucc(subscribed);
        Assert.Null(HostRun.Line(Show(), Detail + "btn"));
        // Moving the claim day back 86400 seconds makes it look a day old, so the same subscribed
        // state opens the reward again.
        PlayerManager.GetInstance().GetPlayerData().getViPRewardDay -= 86400;
        SendEventManager.GetInstance().OnUpdateGooglePaySucc(subscribed);
        Assert.NotNull(HostRun.Line(Show(), Detail + "btn"));
    }

    // At the start the store reports no subscription, so the offer opens; its trial goes to billing, unpaid here.
    [Fact]
    public void TheVipOfferOpensAtTheStartAndItsTrialAnswersUnpaid()
    {
        using var host = new HostRun();
        // The offer is already open after the start wait; its button reads as a trial but still
        // goes to billing.
        string output = host.Run($"wait 3; click {HuiYuan}view/used/btn_used; show");
        Assert.Contains($"{HuiYuan}view/used/btn_used/Label  label \"Start free trial\"", output);
        Assert.Contains("label \"Purchase cancelled\"", output);
    }

    [Fact]
    public void RemoveAdsIsBoughtThroughBillingAndAPaidReplyTurnsAdsOff()
    {
        if (Again(typeof(MenuShopTests))) return;
        using HostRun game = AtMenu();
        // The unpaid attempt is cancelled. A paid one removes both the menu button and the buy
        // button and saves isShowAd false.
        Do($"click {Menu}top_left/topbtns/btn_noad; click {NoAd}btn");
        Assert.Contains("label \"Purchase cancelled\"", Show());
        GooglePay.NextResult = 0;
        Do($"click {NoAd}btn");
        string output = Show();
        Assert.Null(HostRun.Line(output, Menu + "top_left/topbtns/btn_noad"));
        Assert.Null(HostRun.Line(output, NoAd + "btn"));
        Assert.Contains("\"isShowAd\":false", game.Save);
    }
}
