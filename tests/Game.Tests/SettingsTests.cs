/*
 * Drives the game through scripted host runs and checks the printed UI tree, the save text and
 * stored prefs for settings, consent, rating and the cheat panel. Each test builds a command
 * string of waits, clicks, typing, keys and show dumps for HostRun to play. A later Run on the
 * same host starts again from the save that earlier runs left. Rename and Choose build the
 * repeated click sequences, and most cheat tests reach the panel by renaming the player in a
 * development host.
 */
using System;
using UnityEngine.StandIn;
using Xunit;
using static InProcess;

// Settings and its picker, the consent and rating prompts, and the cheat panel (UIGM).
public class SettingsTests
{
    const string Menu = "UI Root/Camera/UIMainMenu/Anchor/";
    const string Set = "UI Root/Camera/UISet/Anchor/";
    const string Pick = "UI Root/Camera/UISetSelect/Anchor/";
    const string GM = "UI Root/Camera/UIGM/Anchor/";
    const string Name = "UI Root/Camera/UIPlayerName/Anchor/";
    const string Rating = "UI Root/Camera/UIStarRating";

    /// <summary>
    /// Opens the rename box from the menu's level badge, types the name and confirms; with a cheat
    /// name in a development host this is how the tests open the UIGM panel.
    /// </summary>
    static string Rename(string name) => $"click {Menu}top_left/bg_level/btn_gaiming; type {Name}Input {name}; click {Name}btn";

    /// <summary>
    /// Item numbers map to clone paths: item 1 clicks plain item(Clone), item 3 clicks
    /// item(Clone)#3. The confirm argument picks the picker's OK or cancel button.
    /// </summary>
    static string Choose(string button, int item, string confirm) =>
        $"click {Set}{button}; click {Pick}ScrollView/Grid/item(Clone){(item > 1 ? "#" + item : "")}; click {Pick}{confirm}";

    [Fact]
    public void SettingsSwitchSoundAndChangeLanguageAndCountryWhileCancelChangesNothing()
    {
        using var host = new HostRun();
        // Both sound buttons are clicked once and language picks item 1. Country picks item 3 and
        // confirms, then item 5 is chosen but cancelled, so the checks below expect country 3 on
        // both the settings screen and the menu.
        string output = host.Run($"wait 3; click {Menu}top_left/topbtns/btn_set; click {Set}yinxiao/yinyue/btn_yinyue; " +
            $"click {Set}yinxiao/yinxiao/btn_yinxiao; {Choose("language/btn_yuyan", 1, "btn_queding")}; " +
            $"{Choose("country/btn_guojia", 3, "btn_queding")}; {Choose("country/btn_guojia", 5, "btn_quxiao")}; show");
        Assert.Contains(Set + "bg/title  label \"设置\"", output);
        Assert.Contains(Set + "language/btn_yuyan/lab  label \"简体中文\"", output);
        Assert.Contains(Set + "country/btn_guojia/lab  label \"日本\"", output);
        Assert.Contains(Menu + "top_left/bg_level/guojia  label \"日本\"", output);
        Assert.NotNull(HostRun.Line(output, Set + "yinxiao/yinyue/btn_yinyue/closed"));
        Assert.NotNull(HostRun.Line(output, Set + "yinxiao/yinxiao/btn_yinxiao/closed"));
        // The picker must be gone after the cancel.
        Assert.Null(HostRun.Line(output, "UI Root/Camera/UISetSelect"));
        Assert.Contains("\"country\":3,\"language\":1", host.Save);
        // Sound prefs are keyed by the player id plus a suffix, and -1 is the value the
        // switched-off state stores here.
        Assert.Equal("-1", host.Pref(host.PlayerId + "music"));
        Assert.Equal("-1", host.Pref(host.PlayerId + "yinxiao"));
    }

    [Fact]
    public void TheConsentDialogStaysUntilAgreedAndTheAgreementIsSaved()
    {
        using var host = new HostRun();
        const string Dialog = "UI Root/Camera/UIShouQuan";
        string output = host.Run($"wait 3; click {Dialog}/Anchor/btn_xieyi; show; click {Dialog}/Anchor/btn_agree; show");
        // Splitting on the menu root line puts the first dump after that line in shows[1] and the
        // second in shows[2], so the dialog is checked before and after agreeing.
        string[] shows = output.Split("UI Root/Camera/UIMainMenu\n");
        Assert.NotNull(HostRun.Line(shows[1], Dialog));
        Assert.Null(HostRun.Line(shows[2], Dialog));
        Assert.Contains("\"isAgaree\":true", host.Save);
        // A new start on the same save must not bring the dialog back.
        Assert.Null(HostRun.Line(host.Run("wait 3; show"), Dialog));
    }

    // A real win offers the rating; the win screen shown again stands for the next wins, today and on a later day.
    [Fact]
    public void AWinOffersTheRatingOnceADayUntilYesOpensTheStore()
    {
        if (Again(typeof(SettingsTests))) return;
        using HostRun save = Saved(null);
        Boot(save, null);
        WinLevel1(Perfect);
        Assert.NotNull(HostRun.Line(Show(), Rating));
        // Offering the rating stamps starRatingDate, which later wins are measured against.
        Assert.DoesNotContain("\"starRatingDate\":0", save.Save);
        Do($"click {Rating}/Anchor/btn_no");
        Assert.Null(HostRun.Line(Show(), Rating));
        PlayerData data = PlayerManager.GetInstance().GetPlayerData();
        // Closes and reopens the win panel to rerun its rating check without another race, and
        // reports whether the prompt appeared.
        Func<bool> win = () =>
        {
            GameUIManager.GetInstance().ClosePanel("UIGameWin");
            GameUIManager.GetInstance().ShowPanel("UIGameWin");
            return HostRun.Line(Show(), Rating) != null;
        };
        Assert.False(win());
        // 86400 seconds moves the stored date back one day, so the next win counts as a later day.
        data.starRatingDate -= 86400;
        Assert.True(win());
        Do($"click {Rating}/Anchor/btn_yes");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game", Player.LastOpenedUrl);
        Assert.Contains("\"isStarRating\":true", save.Save);
        // After yes, even a day later the prompt stays away.
        data.starRatingDate -= 86400;
        Assert.False(win());
    }

    [Fact]
    public void TheCheatPanelFromTheRenameBoxSetsProgressGoldExpAndReviveItems()
    {
        using var host = new HostRun { Development = true };
        string open = Rename("ma66qa");
        // The panel is gone after each command, so open precedes every block. Gold is set to -1
        // and then 5000, and only 5000 should remain.
        string output = host.Run($"wait 3; {open}; type {GM}map/map_input 3; click {GM}map/map_btn; " +
            $"{open}; type {GM}jinbi/jinbi_input -1; click {GM}jinbi/jinbi_btn; type {GM}jinbi/jinbi_input 5000; click {GM}jinbi/jinbi_btn; " +
            $"{open}; type {GM}duanweijifen/duanweijifen_input 250; click {GM}duanweijifen/duanweijifen_btn; " +
            $"{open}; type {GM}fuhuo_item/input 7; click {GM}fuhuo_item/btn; show");
        Assert.Contains(Menu + "top_right/num  label \"5000\"", output);
        // The typed exp of 250 shows against 300.
        Assert.Contains(Menu + "top_left/bg_level/exp/lab  label \"250/300\"", output);
        Assert.Contains("label \"GM 开启关卡3成功\"", output);
        Assert.Contains("label \"GM 更改复活item数量成功！\"", output);
        Assert.Null(HostRun.Line(output, "UI Root/Camera/UIGM"));
        string save = host.Save;
        Assert.Contains("\"exp\":250", save);
        Assert.Contains("\"gold\":5000", save);
        Assert.Contains("\"maxChuangGuanMapid\":3", save);
        // Map 3's entry is saved as opened with s set to 3.
        Assert.Contains("{\"id\":3,\"io\":true,\"s\":3,\"wt\":0}", save);
        Assert.Contains("\"_fuhuoItemCount\":7", save);
    }

    [Fact]
    public void OutsideADevelopmentBuildTheCheatNameIsAnOrdinaryName()
    {
        using var host = new HostRun();
        // Without Development the same name is simply saved and shown.
        string output = host.Run($"wait 3; {Rename("ma66qa")}; wait 0.5; show");
        Assert.Null(HostRun.Line(output, "UI Root/Camera/UIGM"));
        Assert.Contains(Menu + "top_left/bg_level/name  label \"ma66qa\"", output);
        Assert.Contains("\"name\":\"ma66qa\"", host.Save);
    }

    [Fact]
    public void TheCheatPanelUnlocksOneOrAllCarsAndResetsThem()
    {
        using var host = new HostRun { Development = true };
        string open = Rename("ma66qa");
        // Car id 102 unlocks, and the get-car screen names it.
        string output = host.Run($"wait 3; {open}; type {GM}car_jiesuo/car_jiesuo_input 102; click {GM}car_jiesuo/car_jiesuo_btn; show");
        Assert.DoesNotContain("Exception", host.Error);
        Assert.Contains("UI Root/Camera/UIShowGetCar/Anchor/name  label \"Hornet\"", output);
        Assert.Contains("{\"id\":102,\"time\":0,\"_have\":true}", host.Save);
        // A second run on the same save unlocks all cars. The fourth car's box then offers the
        // start button.
        output = host.Run($"wait 3; {open}; click {GM}car_jiesuo/car_jiesuoall_btn; click {Menu}items/items/ScrollView/Grid/item(Clone)#4/box; show");
        Assert.NotNull(HostRun.Line(output, Menu + "items/items/gamestart/have/btn_start"));
        Assert.DoesNotContain("\"_have\":false", host.Save);
        // No lock markers remain anywhere in a fresh menu.
        Assert.DoesNotContain("/lock", host.Run("wait 3; show"));
        // car_btn resets ownership, so no car is left owned in the save.
        host.Run($"wait 3; {open}; click {GM}car/car_btn");
        Assert.DoesNotContain("\"_have\":true", host.Save);
    }

    [Fact]
    public void InARacePageDownOpensTheCheatPanelToSwitchInvincibilityAndTestMode()
    {
        // There is no development flag here: pressing PageDown twice during a race opens the
        // panel.
        using var host = new HostRun();
        string output = host.Run($"wait 3; click {Menu}items/items/gamestart/have/btn_start; click UI Root/Camera/UIMap/Anchor/ScrollView/Grid/item(Clone); " +
            "click UI Root/Camera/UIMapInfo/Anchor/parent/top_center/map_open/btn_start; wait 0.5; key PageDown; wait 0.1; key PageDown; wait 0.1; " +
            $"click {GM}btn_wudi; click {GM}btn_test; show");
        Assert.NotNull(HostRun.Line(output, GM + "btn_wudi/open"));
        Assert.NotNull(HostRun.Line(output, GM + "btn_test/open"));
        Assert.Contains(GM + "car/car_input  sprite \"\"  input \"清空car\"", output);
    }

    [Fact]
    public void TheNameMa66qqSwitchesTheTestModeAndClearingAllDataStartsAfresh()
    {
        using var host = new HostRun { Development = true };
        // ma66qq is entered first, then ma66qa opens the panel so the dump shows btn_test's state
        // before gold is set and the data is cleared.
        string output = host.Run($"wait 3; {Rename("ma66qq")}; {Rename("ma66qa")}; show; type {GM}jinbi/jinbi_input 5000; click {GM}jinbi/jinbi_btn; " +
            $"{Rename("ma66qa")}; click {GM}clear/clear_btn; show");
        Assert.NotNull(HostRun.Line(output, GM + "btn_test/open"));
        Assert.Contains("label \"清空数据成功，请重启游戏！！！\"", output);
        // Clearing removes the save entirely, and the next start falls back to 1000 gold.
        Assert.Null(host.Save);
        Assert.Contains(Menu + "top_right/num  label \"1000\"", host.Run("wait 3; show"));
    }
}
