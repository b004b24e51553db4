/*
 * Drives the bag grid through Play. Each test fills the 16 BoxList slots with Bag, sends clicks,
 * drags and waits through Play.Do, then reads labels with Play.Text and the live save with
 * Play.Save. It covers buying from the supply counter, merging equal levels, swapping or moving
 * other levels, the unlock panel for a new highest level and timed auto-merge.
 */
using System;
using Xunit;

public class BagTests
{
    /// <summary>
    /// Slot i gets levels[i] and every later slot gets 0, which is empty; -1 is a red packet, as
    /// the HB_Prefabs click below shows. For example, Bag(s, 1, 1, 9, 9) gives 1, 1, 9, 9 followed
    /// by twelve zeros.
    /// </summary>
    static void Bag(MyGameSave s, params int[] levels)
    {
        s.IsGetSignReward = true;
        for (int i = 0; i < 16; i++)
            s.BoxList[i] = i < levels.Length ? levels[i] : 0;
    }

    static string Item(int slot)
    {
        return "Knapsack/Box_List" + slot + "/BoxPrefabs(Clone)";
    }

    /// <summary>
    /// A negative to drops onto the empty slot itself, because an empty slot has no item: -5 means
    /// Box_List5. Slot 0 can only be targeted as Item(0).
    /// </summary>
    static void Drag(int from, int to)
    {
        Play.Do("drag " + Item(from) + " " + (to < 0 ? "Knapsack/Box_List" + -to : Item(to)), "wait 1");
    }

    [Fact]
    public void BuyingFillsTheBagAndSpendsSupply()
    {
        Play.Start(s => Bag(s, 1));
        int fish = Play.Save.WaterFish.Count;
        // Supply starts at 40, so three buys read 37/20; they fill the free slots in order, and
        // the third lands in slot 3.
        Play.Do("click Knapsack/AddBtn", "click Knapsack/AddBtn", "click Knapsack/AddBtn", "wait 1");
        Assert.Equal("LV.1", Play.Text(Item(3) + "/Level_TXT"));
        Assert.Equal(1, Play.Save.BoxList[3]);
        Assert.Equal("37/20", Play.Text("Knapsack/Bar_TXT"));
        Assert.Equal(fish + 3, Play.Save.WaterFish.Count);

        Play.Start(s => { Bag(s, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1); s.CanAdd_Fish_Num = 0; });
        // With no supply, AddBtn opens Add_FishNum, whose button refills supply to 20 and also
        // pays red-packet coins. The next buy takes slot 15, the last free one, and the buy after
        // it is refused, so supply only drops to 19.
        Play.Do("click Knapsack/AddBtn", "click Add_FishNum/Add_Btn", "wait 2");
        Assert.Equal("20/20", Play.Text("Knapsack/Bar_TXT"));
        Assert.True(Play.Save.HB_Cion > 0);
        Play.Do("click Knapsack/AddBtn", "click Knapsack/AddBtn");
        Assert.Equal("暂时没有空余位置", Play.Text("TipPop/tipText/Text"));
        Assert.Equal(1, Play.Save.BoxList[15]);
        Assert.Equal(19, Play.Save.CanAdd_Fish_Num);
        Play.NoException();
    }

    [Fact]
    public void SupplyRefillsUpToTwenty()
    {
        Play.Start(s => s.CanAdd_Fish_Num = 19);
        Play.Do("wait 31");
        Assert.Equal("20/20", Play.Text("Knapsack/Bar_TXT"));
        // One unit comes back within 31 s, and the second wait shows the count stops at 20.
        Play.Do("wait 31");
        Assert.Equal(20, Play.Save.CanAdd_Fish_Num);

        // Offline for 25 minutes with 10 left: 10 + 25 passes 20, so it fills up to 20.
        Play.Away(TimeSpan.FromMinutes(25), s => s.CanAdd_Fish_Num = 10);
        Assert.Equal("20/20", Play.Text("Knapsack/Bar_TXT"));
    }

    [Fact]
    public void SameLevelsMergeAndANewHighestLevelPays()
    {
        Play.Start(s => { Bag(s, 1, 1, 9, 9); s.Current_Level_Max = 9; });
        // Two level-1 fish merge into level 2 in the target slot and empty the source slot; 2 is
        // below the record of 9, so no unlock panel opens.
        Drag(0, 1);
        Assert.Equal("LV.2", Play.Text(Item(1) + "/Level_TXT"));
        Assert.Equal(new[] { 0, 2 }, new[] { Play.Save.BoxList[0], Play.Save.BoxList[1] });
        Assert.False(Play.Active("UnlockFish_UI"));

        // From level 10 the amount is drawn: the panel pays the strip's draw, not a new one.
        string promised = Play.Text("Main_UI/New_Money");
        // Merging the two 9s makes 10, which is above Current_Level_Max of 9, so the record rises
        // and UnlockFish_UI opens.
        Drag(2, 3);
        Assert.Equal(10, Play.Save.BoxList[3]);
        Assert.Equal(10, Play.Save.Current_Level_Max);
        Assert.Contains("LV.11", Play.Text("Main_UI/New_Content"));
        Assert.Equal("LV.10", Play.Text("UnlockFish_UI/Level_TXT"));
        Assert.Equal(promised, Play.Text("UnlockFish_UI/Award_TXT"));
        // Below the budget's first band it pays cash.
        double cash = Play.Save.RMB_Cion + float.Parse(promised);
        Play.Do("click UnlockFish_UI/Get_Btn");
        Assert.Equal(cash, Play.Save.RMB_Cion);
        Assert.False(Play.Active("UnlockFish_UI"));
        Play.NoException();
    }

    [Fact]
    public void OtherLevelsSwapOrMoveAndRedPacketsOpen()
    {
        Play.Start(s => Bag(s, 1, 2, -1));
        // Levels 1 and 2 swap places; then the level 1 now in slot 1 moves to empty slot 5,
        // leaving slot 1 empty.
        Drag(0, 1);
        Assert.Equal(new[] { 2, 1 }, new[] { Play.Save.BoxList[0], Play.Save.BoxList[1] });
        Assert.Equal("LV.2", Play.Text(Item(0) + "/Level_TXT"));
        Drag(1, -5);
        Assert.Equal(new[] { 0, 1 }, new[] { Play.Save.BoxList[1], Play.Save.BoxList[5] });

        Play.Do("click Knapsack/Box_List2/HB_Prefabs(Clone)", "click HB_Panel/Open_Btn");
        Assert.Equal(0, Play.Save.BoxList[2]);
        Assert.True(Play.Active("HB_Award_Panel"));
        Play.NoException();
    }

    [Fact]
    public void AutoMergeGoesOnUntilItsTimeEnds()
    {
        Play.Start(s => Bag(s, 1, 1, 1, 1));
        Play.Do("click Knapsack/AutoCompound", "click Auto_Compound/Add_Btn", "wait 10");
        // Four level-1 fish become one level 3 in slot 0 within 10 s, and the timer reads 09:50,
        // which is 10:00 less the 10 s waited.
        Assert.Equal(3, Play.Save.BoxList[0]);
        Assert.Equal("09:50", Play.Text("Knapsack/Auto_Time_TXT/Text"));
        // Fish bought while it runs are merged too, with no drag.
        Play.Do("click Knapsack/AddBtn", "click Knapsack/AddBtn", "wait 5");
        Assert.Equal(new[] { 2, 0 }, new[] { Play.Save.BoxList[1], Play.Save.BoxList[2] });
        // After 600 s more the timer is gone, so the two new fish stay at level 1 in slots 2 and
        // 3.
        Play.Do("wait 600", "click Knapsack/AddBtn", "click Knapsack/AddBtn", "wait 5");
        Assert.False(Play.Active("Knapsack/Auto_Time_TXT"));
        Assert.Equal(new[] { 1, 1 }, new[] { Play.Save.BoxList[2], Play.Save.BoxList[3] });
        Play.NoException();
    }
}
