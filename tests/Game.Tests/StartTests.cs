/*
 * Starts a new game with the guide pending. After 5 s the HUD shows 0 red-packet coins, level 1,
 * 10.000 cash, 40/20 supply and the guide. After a restart, the save is loaded and both save files
 * exist in the data folder.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameStartsHudAndGuideAndSaves()
    {
        Play.Start(guideDone: false);
        string shown = Play.Do("wait 5", "show Main_UI");
        Assert.Contains("Main_UI/HB_txt: 0", shown);
        Assert.Contains("Main_UI/Lv_text: 1", shown);
        Assert.Contains("Main_UI/RMB_txt: 10.000", shown);
        Assert.Equal("40/20", Play.Text("Knapsack/Bar_TXT"));
        Assert.True(Play.Active("Guide_Panel"));
        Play.NoException();

        Play.Restart();
        Assert.Contains("赋值存档", Play.Log);
        string dir = UnityEngine.Application.persistentDataPath;
        Assert.True(File.Exists(Path.Combine(dir, "GameSaveFish.dat")));
        Assert.True(File.Exists(Path.Combine(dir, "GameSaveFishScene.dat")));
    }
}
