/*
 * Plays the first-run guide from a save with FinishGuide off. Its two Next steps buy a fish into
 * slot 1, and dragging slot 0's fish onto it merges them. The first red packet then pays 888 coins
 * plus 1888 to the piggy bank and closes the guide.
 */
using Xunit;

public class GuideTests
{
    [Fact]
    public void GuideBuysMergesAndPaysTheFirstRedPacket()
    {
        Play.Start(guideDone: false);
        Play.Do("click Guide_Panel/Next_Btn", "wait 1", "click Guide_Panel/Next_Btn", "wait 1");
        Assert.Equal(1, Play.Save.BoxList[1]);
        Play.Do("drag Knapsack/Box_List0/BoxPrefabs(Clone) Knapsack/Box_List1/BoxPrefabs(Clone)", "wait 1",
            "click HB_Panel/Open_Btn", "wait 3", "click HB_Award_Panel/Get_Btn", "wait 3");
        string hud = Play.Do("show Main_UI");
        Assert.Contains("Main_UI/HB_txt: 888", hud);
        Assert.Contains("Main_UI/Pig_txt: 1888", hud);
        Assert.False(Play.Active("Guide_Panel"));
        // The analytics events are counted in the tally the tester panel prints.
        Assert.Contains("\"new_guide\":{", Play.Do("click GM_UI/Print_Btn"));
        Play.NoException();

        // Restart saves first, so FinishGuide is read back from the saved file.
        Play.Restart();
        Assert.True(Play.Save.FinishGuide);
        Assert.Contains("看开屏广告", Play.Log);
        Assert.False(Play.Active("Guide_Panel"));
    }
}
