using System.IO;
using Xunit;

// The level editor (scene GMTools): templates of <data>/guanqia_part/temlateFile, the two grids, the save dialog.
public class EditorTests
{
    /// <summary>
    /// Node paths of the GMTools scene, joined with cell names such as "1/1-2" to address single
    /// cells of the left and right grids.
    /// </summary>
    const string Tools = "UI Root/Camera/UIGMTools/Anchor/";
    const string LeftGrid = Tools + "ScrollView/leftGrid/";
    const string RightGrid = Tools + "ScrollView/rightGrid/";
    const string Pop = "UI Root/Camera/UIGMTools/popList/";
    const string Dialog = "UI Root/Camera/UIGMToolsInput/Anchor/";

    /// <summary>
    /// A press and a release on the same node, so a cell is tapped without any pointer movement
    /// between the two.
    /// </summary>
    static string Tap(string cell) => $"press {cell}; release {cell}";

    /// <summary>
    /// Width is typed under top/&lt;side&gt; but height under the shared height node, whose right
    /// field is named "lright_Input", so the two sides need different paths before btn_create
    /// builds the grid.
    /// </summary>
    static string Grid(string side, int width, int height) =>
        $"type {Tools}top/{side}/width/Input {width}; type {Tools}height/{(side == "left" ? "left" : "lright")}_Input {height}; click {Tools}top/{side}/btns/btn_create";

    /// <summary>
    /// For example, name "a_right" gives
    /// &lt;data&gt;/guanqia_part/temlateFile/a_right_temlate.json, which is the folder the editor's
    /// pop lists read from.
    /// </summary>
    static string Template(HostRun host, string name) =>
        Path.Combine(host.DataDir, "guanqia_part", "temlateFile", name + "_temlate.json");

    [Fact]
    public void TheTemplatesOfTheFolderLoadIntoTheChosenSide()
    {
        using var host = new HostRun();
        Directory.CreateDirectory(Path.GetDirectoryName(Template(host, "a")));
        // The file's single datum (row 2, column 1, colorId 4, input "1") is expected back as cell
        // 1/1-2 with sprite special_box_4 once the template is picked from the left pop list.
        File.WriteAllText(Template(host, "a_right"), "{\"template\":\"a_right\",\"suoshuname\":\"n\",\"consttime\":5,\"bili\":\"0.5\"," +
            "\"colorId\":2,\"leftWidth\":0,\"Height\":1,\"rightWidth\":2,\"leftIndex\":0,\"rightIndex\":0," +
            "\"list\":[{\"type\":2,\"datas\":[{\"row\":2,\"column\":1,\"input\":\"1\",\"num\":0,\"colorId\":4}]}]}");
        // The search for "zz" matches no template and raises the failure tip; clicking the listed
        // item then loads the template into the side whose pop list was opened.
        string output = host.Run($"wait 1; click {Tools}top/left/popList; type {Pop}sousou/sousou_Input zz; click {Pop}btn_sousuo; show; " +
            $"click {Pop}ScrollView_popList/Grid_popList/item_popList(Clone); show", "GMTools");
        Assert.Contains("UI Root/Camera/UITips/Anchor/item(Clone)/lab  label \"搜索zz失败,暂无数据\"", output);
        Assert.Contains("Grid_popList/item_popList(Clone)/Label  label \"a_right\"", output);
        Assert.Contains(LeftGrid + "1/1-2  input \"1\"  sprite \"special_box_4\"", output);
        // Line gives null when no printed line belongs to that node, so NotNull here only checks
        // that the node is shown.
        Assert.NotNull(HostRun.Line(output, Tools + "top/left/btn/right"));
        Assert.Contains(Tools + "top/left/time/Input  input \"5\"", output);
    }

    [Fact]
    public void TheGridsAreEditedByClickTypingShiftCopyClearAndFlip()
    {
        using var host = new HostRun();
        // Trace: the 2x1 left grid takes "1" at 1-1, colour 5 is picked, and 1-2 takes "2"; 1-1 is
        // then typed 7 and the height and width are changed, and the right grid is sized 2x2,
        // copied and flipped.
        string output = host.Run($"wait 1; {Grid("left", 2, 1)}; {Tap(LeftGrid + "1/1-1")}; click {Tools}top/colorGrid/item(Clone)#5; " +
            $"{Tap(LeftGrid + "1/1-2")}; type {LeftGrid}1/1-1 7; click {Tools}top/left/changed_height/btn; " +
            $"type {Tools}top/left/changed_width/Input 1; click {Tools}top/left/changed_width/btn; type {Tools}top/right/width/Input 2; " +
            $"type {Tools}height/lright_Input 2; click {Tools}top/right/btns/btn_fuzhi; click {Tools}top/right/btn; show; " +
            $"type {Tools}height/left_Input 3; click {Tools}top/left/btns/btn_clear; {Tap(LeftGrid + "3/3-2")}; show", "GMTools");
        // Each show dump starts with the UIGMTools root line, so shows[1] and shows[2] are the
        // first and second dumps and shows[0] is the text before them.
        string[] shows = output.Split("UI Root/Camera/UIGMTools\n");
        // After the height and width changes the old cells are expected one row down and one
        // column right: 1-1 (7) at 2/2-2 and 1-2 (2) at 2/2-3, leaving 1/1-1 empty.
        Assert.Contains(LeftGrid + "1/1-1  input \"\"", shows[1]);
        Assert.Contains(LeftGrid + "2/2-2  input \"7\"  sprite \"special_box_5\"", shows[1]);
        Assert.Contains(LeftGrid + "2/2-3  input \"2\"  sprite \"special_box_5\"", shows[1]);
        Assert.Contains(RightGrid + "2/2-2  input \"7\"", shows[1]);
        Assert.NotNull(HostRun.Line(shows[1], Tools + "top/right/btn/right"));
        // Clear empties the left grid, and the next tap on 3/3-2 is expected to give "1" again,
        // while the copied right grid keeps its "7".
        Assert.Contains(LeftGrid + "2/2-2  input \"\"", shows[2]);
        Assert.Contains(LeftGrid + "3/3-2  input \"1\"", shows[2]);
        Assert.Contains(RightGrid + "2/2-2  input \"7\"", shows[2]);
    }

    // The right mouse button turns add painting on and off, Right Ctrl erase painting: a hovered cell takes the next
    // number or is cleared. A double-click appends the next number.
    [Fact]
    public void HoveredCellsArePaintedInTheAddAndEraseModesAndADoubleClickAppends()
    {
        using var host = new HostRun();
        // Trace: Mouse1 turns adding on, so hovering 1-1 and 1-2 gives "1" and "2"; the second
        // Mouse1 turns it off, so 1-3 stays empty when hovered; RightControl then erases 1-1.
        string output = host.Run($"wait 1; {Grid("left", 3, 1)}; key Mouse1; point {LeftGrid}1/1-1; point {LeftGrid}1/1-2; key Mouse1; point {LeftGrid}1/1-3; " +
            $"key RightControl; point {LeftGrid}1/1-1; key RightControl; click {LeftGrid}1/1-3; click {LeftGrid}1/1-3; show", "GMTools");
        Assert.Contains(LeftGrid + "1/1-1  input \"\"", output);
        Assert.Contains(LeftGrid + "1/1-2  input \"2\"", output);
        Assert.Contains(LeftGrid + "1/1-3  input \",1\"", output);
    }

    [Fact]
    public void ASavedTemplateReadsBackAsTheSameGrid()
    {
        using var host = new HostRun();
        // The first save, with an empty prefab input, is expected to leave the dialog open; the
        // second, with "p", closes it and writes t_left.
        string output = host.Run($"wait 1; {Grid("left", 2, 2)}; {Tap(LeftGrid + "1/1-1")}; type {LeftGrid}2/2-2 3,5; click {Tools}top/btn_shengcheng; " +
            $"type {Dialog}Input_left t_left; type {Dialog}Input_prefab ; click {Dialog}btn_left; show; " +
            $"type {Dialog}Input_prefab p; click {Dialog}btn_left; show", "GMTools");
        string[] shows = output.Split("UI Root/Camera/UIGMTools\n");
        Assert.NotNull(HostRun.Line(shows[1], "UI Root/Camera/UIGMToolsInput"));
        Assert.Null(HostRun.Line(shows[2], "UI Root/Camera/UIGMToolsInput"));
        Assert.Contains(Tools + "top/left/popList/Label  label \"t_left\"", shows[2]);
        // Cells saved from the left side are listed under type 1, and colorId 1 is the value
        // expected for cells painted before any colour is picked.
        Assert.Contains("\"list\":[{\"type\":1,\"datas\":[{\"row\":1,\"column\":1,\"input\":\"1\",\"num\":0,\"colorId\":1}," +
            "{\"row\":2,\"column\":2,\"input\":\"3,5\",\"num\":0,\"colorId\":1}]}]", File.ReadAllText(Template(host, "t_left")));

        // A second run on the same host sees the file written by the first, so the right pop list
        // holds t_left as its one listed item.
        output = host.Run($"wait 1; click {Tools}top/right/popList; click {Pop}ScrollView_popList/Grid_popList/item_popList(Clone); show", "GMTools");
        Assert.Contains(RightGrid + "1/1-1  input \"1\"  sprite \"special_box_1\"", output);
        Assert.Contains(RightGrid + "1/1-2  input \"\"", output);
        Assert.Contains(RightGrid + "2/2-1  input \"\"", output);
        Assert.Contains(RightGrid + "2/2-2  input \"3,5\"", output);
    }

    [Fact]
    public void SavingBothSidesAddsTheNumbersOneSideLacksOrSavesNothing()
    {
        using var host = new HostRun();
        string save = $"click {Tools}top/btn_shengcheng; type {Dialog}Input_left b_left; type {Dialog}Input_right b_right; click {Dialog}btn_all";
        // The right grid is never built here, so saving both sides is expected to write no file.
        host.Run($"wait 1; {Grid("left", 2, 1)}; {Tap(LeftGrid + "1/1-1")}; {Tap(LeftGrid + "1/1-2")}; click {Tools}top/right/btn; {save}", "GMTools");
        Assert.False(File.Exists(Template(host, "b_left")));

        // Left holds 1 and 2 while right holds only 1, so the right template is expected to gain
        // the missing 2 and save "1,2".
        host.Run($"wait 1; {Grid("left", 2, 1)}; {Tap(LeftGrid + "1/1-1")}; {Tap(LeftGrid + "1/1-2")}; click {Tools}top/right/btn; " +
            $"{Grid("right", 1, 1)}; {Tap(RightGrid + "1/1-1")}; {save}", "GMTools");
        Assert.Contains("\"type\":1,\"datas\":[{\"row\":1,\"column\":1,\"input\":\"1\"", File.ReadAllText(Template(host, "b_left")));
        Assert.Contains("\"type\":2,\"datas\":[{\"row\":1,\"column\":1,\"input\":\"1,2\"", File.ReadAllText(Template(host, "b_right")));
    }
}
