/*
 * Checks the sign-in panel. It opens on a new game, pays once a day and closes only after its
 * animation, and a new day resets the daily counters. On day two, with WeChat logged out, the
 * first sign click logs in instead of signing.
 */
using System;
using Xunit;

public class SignInTests
{
    /// <summary>
    /// The highlight on today's sign-in card.
    /// </summary>
    const string Today = "Singn_Panel/Content/Singn_Prefabs(Clone)/Chose_Hint";

    [Fact]
    public void TodayPaysOnceClosesAfterTheAnimationAndHidesTheHint()
    {
        Play.Start();
        Assert.True(Play.Active(Today));
        Assert.True(Play.Active("Main_UI/Hint"));
        string log = Play.Do("click Singn_Panel/SingnBtn", "click Singn_Panel/SingnBtn", "click Singn_Panel/CloseBtn");
        // The second sign click and the early close are both refused; the close works after 2 s.
        Assert.Contains("SingnBtn took no click", log);
        Assert.Contains("CloseBtn took no click", log);
        Assert.Equal(1, Play.Save.Sign_Day);
        Assert.True(Play.Save.HB_Cion > 0);
        Play.Do("wait 2", "click Singn_Panel/CloseBtn");
        Assert.False(Play.Active("Singn_Panel"));
        Assert.False(Play.Active("Main_UI/Hint"));

        Play.Restart();
        Assert.False(Play.Active("Singn_Panel"));
        Assert.Contains("SingnBtn took no click", Play.Do("click Main_UI/Singn_Btn", "click Singn_Panel/SingnBtn"));
        Assert.Equal(1, Play.Save.Sign_Day);
        Play.NoException();
    }

    [Fact]
    public void NextDayResetsTheDailyValuesAndDayTwoAsksForWeChatFirst()
    {
        Play.Start(s =>
        {
            s.Sign_Day = 1;
            s.IsGetSignReward = true;
            s.Get_Free_Times = 3;
            s.Accumulate_HB_Today = 50;
        });
        WeChatContral.Instance.mWexinIsLogin.Value = false;
        Play.Away(TimeSpan.FromDays(1));
        Assert.Equal(2, Play.Save.The_Days);
        // A day later The_Days is 2, free times are back to 20 and today's red packets are back to
        // 0.
        Assert.Equal(20, Play.Save.Get_Free_Times);
        Assert.Equal(0, Play.Save.Accumulate_HB_Today);

        Play.Do("click Main_UI/Singn_Btn", "click Singn_Panel/SingnBtn");
        Assert.True(WeChatContral.Instance.mWexinIsLogin.Value);
        Assert.Equal(1, Play.Save.Sign_Day);
        Play.Do("click Singn_Panel/SingnBtn");
        Assert.Equal(2, Play.Save.Sign_Day);
        // Signing on day two adds 0.3 to Accumulate_Cash.
        Assert.Equal(0.3f, Play.Save.Accumulate_Cash);
        Play.NoException();
    }
}
