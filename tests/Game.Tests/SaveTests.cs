/*
 * Checks that the settings switches and tester balances reach the save. Music and sound stay off
 * after a restart, and the balances plus offline supply come back after a 10-minute absence.
 */
using System;
using Xunit;

public class SaveTests
{
    [Fact]
    public void MusicAndSoundSwitchesStopThePlayersAndAreSaved()
    {
        Play.Start(s => s.IsGetSignReward = true);
        string log = Play.Do("click Main_UI/Head_portrait_Btn", "click PlayerSetting_Panel/Music_Btn");
        Assert.Contains("[Audio] BGM stopped", log);
        Assert.True(Play.Active("PlayerSetting_Panel/A_Close"));
        log = Play.Do("click PlayerSetting_Panel/Sound_Btn", "click Main_UI/Head_portrait_Btn");
        // With sound off, closing the panel plays no effect sound.
        Assert.DoesNotContain("[Audio] effect", log);

        Play.Restart();
        Assert.False(Play.Save.Music_On_Off);
        Assert.DoesNotContain("[Audio] BGM clip", Play.Log);
        log = Play.Do("click Main_UI/Head_portrait_Btn", "click PlayerSetting_Panel/Music_Btn");
        Assert.Contains("[Audio] BGM clip5", log);
        Play.NoException();
    }

    [Fact]
    public void TesterBalancesAndOfflineFishComeBackAfterRestart()
    {
        Play.Start(s =>
        {
            s.IsGetSignReward = true;
            s.CanAdd_Fish_Num = 5;
        });
        Play.Do("click Main_UI/GM_Btn", "wait 1", "click GM_UI/HB_Btn");
        Assert.Equal("+100000", Play.Text("TipPop_HB/tipText/Text"));
        Play.Do("click GM_UI/RMB_Btn", "click GM_UI/Pig_Btn");

        Play.Away(TimeSpan.FromMinutes(10));
        Assert.Equal("100000", Play.Text("Main_UI/HB_txt"));
        Assert.Equal("30.000<size=20>元</size>", Play.Text("Main_UI/RMB_txt"));
        Assert.Equal("1000", Play.Text("Main_UI/Pig_txt"));
        // Supply goes from 5, plus one per offline minute for 10 minutes, to 15.
        Assert.Equal(15, Play.Save.CanAdd_Fish_Num);
        Play.NoException();
    }
}
