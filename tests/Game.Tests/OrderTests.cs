/*
 * Covers orders. Bought and merged fish count toward the current order, and claiming it pays
 * red-packet coins, advances Current_Task_ID and steps piggy task 0. The last piggy task restarts
 * from zero. The second test calls GameManager's award formulas directly with chosen budget and
 * balance values.
 */
using Xunit;

public class OrderTests
{
    const string Card = "Task_Panel/New_Tasks_Contents/Indent0/";

    [Fact]
    public void BoughtAndMergedFishCompleteOrderWhichPaysAndOpensNext()
    {
        // Order 1 asks for 3 fish 1, 2 fish 2 and 1 fish 3, and pays 1000 red-packet coins.
        Play.Start(s => { s.IsGetSignReward = true; s.Current_Level_Max = 3; });
        Play.Do("click Knapsack/AddBtn", "click Knapsack/AddBtn", "click Knapsack/AddBtn",
            "drag Knapsack/Box_List1/BoxPrefabs(Clone) Knapsack/Box_List0",
            "drag Knapsack/Box_List3/BoxPrefabs(Clone) Knapsack/Box_List2");
        // Two level-2 fish are not enough; the hint waits for the level-3 fish made next.
        Assert.False(Play.Active("Main_UI/Task_Hint"));
        Play.Do("drag Knapsack/Box_List2/BoxPrefabs(Clone) Knapsack/Box_List0");
        Assert.True(Play.Active("Main_UI/Task_Hint"));
        Assert.True(Play.Active(Card + "CanReceive"));
        Assert.Equal("1/1", Play.Text(Card + "Fish_TXT_02"));
        Assert.Equal("1000", Play.Text(Card + "ReAward_HB"));

        Play.Do("click " + Card + "CanReceive", "wait 2");
        // Claiming pays the 1000, opens the next order at 1500, and adds one to piggy task 0,
        // whose bar then shows half full.
        Assert.Equal(1000, Play.Save.HB_Cion);
        Assert.Equal(1, Play.Save.Current_Task_ID);
        Assert.Equal("1500", Play.Text("Task_Panel/New_Tasks_Contents/Indent1/ReAward_HB"));
        Assert.Equal(1, Play.Save.Task_PigAward_DIC[0].Ident_Num);
        Assert.Equal(0.5f, UnityEngine.Engine.Find("Task_Panel/Bar").GetComponent<UnityEngine.UI.Image>().fillAmount);
        Assert.False(Play.Active("Main_UI/Task_Hint"));

        // The last piggy task, once claimed, starts again from no progress.
        Play.Restart(s => { s.Task_PigAward_Num = 9; s.Task_PigAward_DIC[9].Ident_Num = 6; });
        Play.Do("click Main_UI/Task_Btn", "click Task_Panel/Get_PigAward_Btn", "wait 2");
        Assert.Equal(0, Play.Save.Task_PigAward_DIC[9].Ident_Num);
        Assert.False(Play.Active("Task_Panel/Get_PigAward_Btn"));
        Play.NoException();
    }

    [Fact]
    public void LaterOrdersPayCashOnLowBudgetElseAShareOfIt()
    {
        Play.Start();
        MyGameSave s = Play.Save;
        GameManager gm = GameManager.Instance_;
        // Budget = eCPM today * 10 - red packets today; under 200 the order pays cash.
        s.Accumulate_Ecpm_Today = 15;
        CurrentReAward a = gm.Calculation_Award(3);
        // The budget is 15 * 10 - 0 = 150, which is under 200, so the order pays type 1 at 5000.
        // The same call again gives 4960, so each call changes the next result.
        Assert.Equal(1, a.ReAward_Type);
        Assert.Equal(5000, a.ReAward_Num);
        Assert.Equal(4960, gm.Calculation_Award(3).ReAward_Num);
        Assert.Equal(7200, gm.Calculation_Pig_Award(1).ReAward_Num);
        s.RMB_Cion = 1860000;
        // A higher balance pays less: 500 at 1860000 and 200 at 1910000.
        Assert.Equal(500, gm.Calculation_Award(3).ReAward_Num);
        s.RMB_Cion = 1910000;
        Assert.Equal(200, gm.Calculation_Award(3).ReAward_Num);

        s.Accumulate_Ecpm_Today = 150;
        a = gm.Calculation_Award(3);
        // A budget of 150 * 10 = 1500 gives type 0 at 600; with 1200 red packets today the budget
        // drops to 300 and pays 90.
        Assert.Equal(0, a.ReAward_Type);
        Assert.Equal(600, a.ReAward_Num, 2);
        s.Accumulate_HB_Today = 1200;
        Assert.Equal(90, gm.Calculation_Award(3).ReAward_Num, 2);
    }
}
