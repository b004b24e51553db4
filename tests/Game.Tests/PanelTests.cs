/*
 * Checks the aquarium and map panels. Current_Level_Max decides which fish tanks are unlocked, and
 * unlocked fish swim in the pond. Tester tips wait while the aquarium is open. An unlocked map
 * scene loads, pays, and is restored after restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    [Fact]
    public void AquariumShowsUnlockedFishSwimmingAndHoldsTipsBack()
    {
        Play.Start(s =>
        {
            s.Current_Level_Max = 3;
            s.IsGetSignReward = true;
        });
        string shown = Play.Do("click Main_UI/Aquarium_Btn", "wait 1", "show Aquarium_Panel");
        // A level max of 3 unlocks tanks 0 to 2, where tank i shows 鱼(i + 1); tank 3 stays locked,
        // shows ??? and takes no click.
        Assert.Contains("fishTank_Prefabs2/FISH_Name: 鱼3", shown);
        Assert.Contains("fishTank_Prefabs2/InCome_Coin: 0.03元", shown);
        Assert.Contains("fishTank_Prefabs3/InCome_Coin: ???", shown);
        Assert.True(Play.Active("Aquarium_Panel/fishTank_Prefabs3/LOCK_Img"));
        Assert.False(Play.Active("Aquarium_Panel/fishTank_Prefabs2/LOCK_Img"));
        Transform pond = Engine.Find("Aquarium_Panel/Fish_Pond").transform;
        // There is one pond fish per unlocked level, and the first one moves within a second.
        Assert.Equal(3, pond.childCount);
        Vector3 at = pond.GetChild(0).localPosition;
        Play.Do("wait 1");
        Assert.NotEqual(at, pond.GetChild(0).localPosition);

        Assert.Contains("took no click", Play.Do("click Aquarium_Panel/fishTank_Prefabs3/FishTank_Btn"));
        Play.Do("click Aquarium_Panel/fishTank_Prefabs1/FishTank_Btn");
        Assert.Equal("鱼2", Play.Text("Aquarium_Panel/pop_up/Title_TXT"));
        Play.Do("click GM_UI/HB_Btn");
        // While the aquarium is open the tester tip does not show; once the aquarium is closed it
        // does.
        Assert.False(Play.Active("TipPop_HB"));
        Play.Do("click Aquarium_Panel/pop_up/pop_Close_Btn", "click Aquarium_Panel/Close_Btn", "click GM_UI/HB_Btn");
        Assert.False(Play.Active("Aquarium_Panel"));
        Assert.Equal("+100000", Play.Text("TipPop_HB/tipText/Text"));
        Play.NoException();
    }

    [Fact]
    public void MapOpensAtItsLevelAndTheChosenSceneLoadsAndStays()
    {
        Play.Start(s =>
        {
            s.Current_Level_Max = 5;
            s.IsGetSignReward = true;
        });
        Play.Do("click Main_UI/Map_Btn", "wait 0.5", "click Map_Panel/Content/Map2/UnlockBtn");
        // Map 2 needs more than level 5, so it stays shut and the level tip shows; map 0 is still
        // current.
        Assert.Equal("等级不足", Play.Text("TipPop/tipText/Text"));
        Assert.False(Play.Save.Map_Is_Open[2]);
        Assert.True(Play.Active("Map_Panel/Content/Map0/Current_ID"));

        string log = Play.Do("click Map_Panel/Content/Map1/UnlockBtn", "click Map_Panel/Content/Map1/Chose_Scene_Btn", "wait 3");
        Assert.Contains("LoadScene MainGame00", log);
        // Unlocking map 1 pays 1000 red-packet coins, loads MainGame00 and swaps in scene 1's
        // water sprite.
        Assert.Equal(1000f, Play.Save.HB_Cion);
        Assert.Equal("A_Sence/水背景/1", Engine.Find("Sence_Control/water").GetComponent<Image>().sprite.name);

        Play.Restart();
        Assert.Contains("赋值Scene存档{\"Scene_ID\":1}", Play.Log);
        Assert.True(Play.Save.Map_Is_Open[1]);
        Play.NoException();
    }
}
