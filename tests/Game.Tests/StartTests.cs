/*
 * Checks the start path: the loading screen comes first, then the main menu, and a second start on
 * the same host reads the save the first wrote. Test parallelism is turned off for the assembly,
 * so hosts of different tests do not run at once.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void StartLoadsThroughTheLoadingScreenToTheMainMenu()
    {
        using var host = new HostRun();
        // The early show catches the loading label and the one after three seconds the menu;
        // comparing their indexes checks that they came in that order.
        string output = host.Run("wait 0.1; show; wait 3; show; key T");
        int loading = output.IndexOf("UI Root/Camera/UILoading/Anchor/center/lab  label \"loading...");
        int menu = output.IndexOf("UI Root/Camera/UIMainMenu/Anchor/top_right/num  label \"1000\"");
        Assert.True(loading >= 0, output);
        Assert.True(menu > loading, output);
        Assert.Contains("/Grid/item(Clone)/name  label \"Sparrow\"", output);
        Assert.Contains("Update,LeftShift", host.Error);
    }

    [Fact]
    public void ASecondStartReadsTheSaveOfTheFirst()
    {
        using var host = new HostRun();
        host.Run("wait 3");
        string id = host.PlayerId;
        // Edits the save text between starts, so 4321 gold can only come from reading it.
        host.Edit("\"gold\":1000", "\"gold\":4321");
        string output = host.Run("wait 3; show");
        Assert.Equal(id, host.PlayerId);
        Assert.Contains("UI Root/Camera/UIMainMenu/Anchor/top_right/num  label \"4321\"", output);
    }
}
