/*
 * Checks the fishing loop. Anglers cast, catch and sell fish for cash and EXP while the pond stays
 * topped up. Sale pay shrinks near the balance cap and stops past the daily cap. A new angler can
 * be unlocked, and a full boom bar speeds every angler up. Fish() counts FishScript components
 * under every Engine root.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FishingTests
{
    // Fish swimming, hooked or being sold.
    static int Fish()
    {
        int n = 0;
        foreach (GameObject r in Engine.Roots)
            n += r.GetComponentsInChildren<FishScript>().Length;
        return n;
    }

    [Fact]
    public void AnglerCatchesAndSellsFishWhilePondStaysStocked()
    {
        Play.Start();
        int least = int.MaxValue;
        // least keeps the smallest fish count seen on any tick. The handler is removed in finally
        // so it does not stay on the static Engine.Tick for later tests, which run one at a time.
        Action count = () => least = Math.Min(least, Fish());
        Engine.Tick += count;
        string shown;
        try
        {
            shown = Play.Do("wait 120", "show Main_UI");
        }
        finally
        {
            Engine.Tick -= count;
        }
        // A level-1 fish pays 20 cash and 5 EXP.
        float caught = Play.Save.EXP / 5;
        Assert.True(caught >= 3, "caught " + caught);
        // Cash starts at 100000 and each fish adds 20, so three catches give 100060.
        Assert.Equal(100000 + 20 * caught, Play.Save.RMB_Cion);
        Assert.DoesNotContain("RMB_txt: 10.000", shown);
        Assert.True(Regex.Matches(Play.Log, "抛竿").Count > caught);
        Assert.True(least >= GameManager.Instance_.Limit_Min_Fish_Num, "pond fell to " + least);
        Play.NoException();
    }

    [Fact]
    public void SalesPayLessNearTheBalanceCapAndNothingPastTheDailyCap()
    {
        Play.Start(s => { s.lock_People = 5; s.RMB_Cion = 1900001; });
        Play.Do("wait 30");
        Assert.True(Play.Save.EXP >= 10);
        // Near the cap each fish pays 1 cash, which is EXP / 5: 10 EXP means two fish, so cash
        // reaches 1900003.
        Assert.Equal(1900001 + Play.Save.EXP / 5, Play.Save.RMB_Cion);

        double cash = Play.Save.RMB_Cion, exp = Play.Save.EXP;
        Play.Restart(s => s.The_Day_GetRMB = 200000);
        Play.Do("wait 30");
        Assert.True(Play.Save.EXP >= exp + 10);
        // With the day's takings already at 200000, fish still give EXP but no cash.
        Assert.Equal(cash, Play.Save.RMB_Cion);
        Play.NoException();
    }

    [Fact]
    public void UnlockedAnglerJoinsAndFishes()
    {
        Play.Start();
        Play.Do("click People_Lock2/Lock_Btn");
        Assert.StartsWith("将5鱼合成到", Play.Text("Get_NewPeople/Content"));
        Assert.False(Play.Active("Get_NewPeople/Close_Btn"));
        Play.Do("wait 3.1");
        Assert.True(Play.Active("Get_NewPeople/Close_Btn"));
        Play.Do("click Get_NewPeople/Get_People_Btn");
        Assert.True(Play.Active("Congratulation_Panel"));
        Play.Do("click Congratulation_Panel/Close_Btn");
        // Unlocking the second angler raises lock_People to 3 and moves the hint on to the third
        // lock.
        Assert.Equal(3, Play.Save.lock_People);
        Assert.False(Play.Active("People_Lock2"));
        Assert.True(Play.Active("People_Lock3/Lock_Btn/Hint"));
        PlayerControl added = GameManager.Instance_.playerControls[1];
        Play.Do("wait 10");
        // Both flags stay off until the first cast ends.
        Assert.True(added.fishingRod.Line_Up.IsThrowing || added.IsHaveFish);

        Play.Restart();
        Assert.Equal(3, Play.Save.lock_People);
        Assert.True(Play.Active("PlayerControl2"));
        Assert.False(Play.Active("People_Lock2/Lock_Btn"));
        Assert.DoesNotContain("Content", Play.Do("show People_Lock2"));
        Assert.True(Play.Active("People_Lock3/Lock_Btn/Hint"));
        Play.NoException();
    }

    [Fact]
    public void FullBoomBarSpeedsAnglersUpFor45Seconds()
    {
        Play.Start(s => s.FishBoom_Number = 95);
        GameManager gm = GameManager.Instance_;
        // At 95 the boom bar is not full, so Double_Btn takes no click. Within 60 s the bar fills,
        // and the boom doubles game speed and cuts every angler's Times_Fish from 3 to 0.1.
        Assert.Contains("Double_Btn took no click", Play.Do("click Main_UI/Double_Btn"));
        for (int i = 0; i < 60 && !gm.Fish_Booming; i++)
            Play.Do("wait 1");
        Assert.True(gm.Fish_Booming);
        Assert.Equal(2, gm.Game_Speed_Multiple_);
        Assert.All(gm.playerControls, p => Assert.Equal(0.1f, p.Times_Fish));
        Assert.Contains("鱼潮来咯", Play.Do("show Guide_Two"));
        Assert.False(Play.Save.FirstFishComing);
        Play.Do("wait 2");
        Assert.True(Play.Active("Main_UI/FishBoom_BeQuickly"));
        // At 2 + 41 = 43 s into the boom it is still on and the bar is back at 0; 2 s later, at 45
        // s, it ends.
        Play.Do("wait 41");
        Assert.Equal(2, gm.Game_Speed_Multiple_);
        Assert.Equal(0, Play.Save.FishBoom_Number);
        Play.Do("wait 2");
        Assert.False(gm.Fish_Booming);
        Assert.Equal(1, gm.Game_Speed_Multiple_);
        Assert.All(gm.playerControls, p => Assert.Equal(3, p.Times_Fish));
        Assert.False(Play.Active("Main_UI/FishBoom_BeQuickly"));

        // The button unlocks 59 s after the start.
        Play.Do("wait 15", "click Main_UI/Double_Btn");
        Assert.True(Play.Active("HB_Award_Panel"));
        Assert.Equal(10, Play.Save.HB_Cion);
        Play.NoException();
    }
}
