/*
 * Checks red packets. The submarine and bubble pay out, and Calculate_Money's bands and clamps are
 * tested. A forced packet appears after a minute, and the popup queue shows one panel at a time by
 * priority.
 */
using Xunit;

public class RedPacketTests
{
    [Fact]
    public void SubmarineAndBubblePacketPayThenForcedPacketComes()
    {
        // An eCPM the server coefficient covers (rate 1, 1..800).
        Play.Start(s => { s.IsGetSignReward = true; s.IsGetEcpm = true; s.Ecmp_value = 105; });
        // The submarine, before its first run, carries coins.
        double cash = Play.Save.RMB_Cion;
        Play.Do("click MystertiousBox/mystertious_btn");
        Assert.Equal(cash + 2000, Play.Save.RMB_Cion);
        Play.Do("click Fish_Manager/Bbule_01/Button", "click HB_Panel/Open_Btn");
        Assert.Equal("Bottle", Play.Text("HB_Panel/Name_"));
        // 1.5 * 1.5 * 105 * 3 * 1 gives 708.75, and 708 coins are credited.
        Assert.Contains("红包计算术：1.5*1.5*105*3*1=708.75", Play.Log);
        Assert.Equal("100", Play.Text("HB_Award_Panel/Pig_Num"));
        Play.Do("click HB_Award_Panel/Get_Btn", "wait 3");
        Assert.Equal(708, Play.Save.HB_Cion);
        Assert.Equal("708", Play.Text("Main_UI/HB_txt"));
        Assert.Equal("100", Play.Text("Main_UI/Pig_txt"));
        Assert.False(Play.Active("HB_Award_Panel"));

        Play.Do("wait 60");
        // A minute later, a forced packet named Fish opens by itself.
        Assert.True(Play.Active("HB_Panel"));
        Assert.Equal("Fish", Play.Text("HB_Panel/Name_"));
        Play.NoException();
    }

    [Fact]
    public void CalculateMoneyTakesBandsAndClamps()
    {
        Play.Start();
        MyGameSave s = Play.Save;
        System.Func<float, float, float, float> money = (rate, max, min) =>
        {
            s.HB_Coefficient = new DataUseDyn { rate = rate, maxRed = max, minRed = min };
            return GameManager.Instance_.Calculate_Money();
        };
        // Lowest bands: video 1.5, balance 1.5, eCPM 105 -> 3.
        s.Ecmp_value = 105;
        // 708.75 becomes 708; rate 2 gives 1417.5, which is clamped to the max of 800. A zero
        // coefficient, or a min above the max, gives 10.
        Assert.Equal(708, money(1, 800, 1));
        Assert.Equal(800, money(2, 800, 1));
        Assert.Equal(10, money(0, 0, 0));
        Assert.Equal(10, money(1, 800, 1000));
        // Highest bands: video 1, balance 0.3, eCPM 4; and band edges belong to the upper band.
        s.See_VideoNum = 50;
        s.HB_Cion = 10000;
        s.Ecmp_value = 210;
        // 1 * 0.3 * 210 * 4 * 1 = 252.
        Assert.Equal(252, money(1, 800, 1));
        s.See_VideoNum = 10;
        s.HB_Cion = 3000;
        s.Ecmp_value = 50;
        Assert.Equal(180, money(1, 800, 1));
    }

    [Fact]
    public void QueueShowsOnePanelAtATimeByPriority()
    {
        Play.Start(s => s.IsGetSignReward = true);
        Play.Do("click Main_UI/Pig_Btn");
        UIManager.Instance.ShowPopip_Queue_LL<Task_Panel>(UIType.PopUp, "Task_Panel");
        UIManager.Instance.ShowPopip_Queue_LL<HB_Panel>(UIType.PopUp, "HB_Panel", "6");
        UIManager.Instance.ShowPopip_Queue_LL<HB_Panel>(UIType.PopUp, "HB_Panel", "1");
        // Queued panels wait while the piggy bank is open.
        Assert.False(Play.Active("HB_Panel"));

        Play.Do("click PiggyBankUI/Close_Btn");
        Assert.Equal("Fish", Play.Text("HB_Panel/Name_"));
        Assert.False(Play.Active("Task_Panel"));

        Play.Do("wait 3.5", "click HB_Panel/Close_Btn");
        Assert.True(Play.Active("Task_Panel"));
        // Only one HB_Panel showed before Task_Panel and the queue is now empty, so the two
        // HB_Panel requests made a single entry.
        Assert.Empty(GameManager.Instance_.Panel_Queue_Dic);
    }
}
