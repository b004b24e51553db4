using Xunit;

public class WithdrawTests
{
    [Fact]
    public void WithdrawsChosenTierRecordsItAndCountsItDown()
    {
        Play.Start(s => { s.IsGetSignReward = true; s.HB_Cion = 9000; });
        Play.Do("click Main_UI/HB_Btn", "click HB_Withdraw_Panel/CashBtn");
        Assert.Equal(6000, Play.Save.HB_Cion);
        Assert.Equal("0.3元", Play.Text("WithdrawSucceedUI/Money_TXT"));
        Assert.Equal("今天4次", Play.Text("HB_Withdraw_Panel/toggles0/Times"));

        Play.Do("click WithdrawSucceedUI/Close_Btn", "click HB_Withdraw_Panel/toggles1/toggle_self",
            "click HB_Withdraw_Panel/CashBtn");
        Assert.Equal(2000, Play.Save.HB_Cion);
        Assert.Equal("0.4元", Play.Text("WithdrawSucceedUI/Money_TXT"));
        Assert.Equal(2, Play.Save.Accumulate_Cash_Num);

        Play.Do("click WithdrawSucceedUI/Close_Btn", "click HB_Withdraw_Panel/RecordBtn");
        Assert.Equal("红包提现0.3元\n红包提现0.4元\n", Play.Text("WithdrawRecordUI/Record_TXT"));
        Play.NoException();
    }

    [Fact]
    public void RefusesTooFewCoinsAndNoTimesLeft()
    {
        Play.Start(s => { s.IsGetSignReward = true; s.HB_Cion = 3000; });
        Play.Do("click Main_UI/HB_Btn", "click HB_Withdraw_Panel/CashBtn");
        Assert.Equal("红包币不足", Play.Text("TipPop/tipText/Text"));
        Assert.Equal(3000, Play.Save.HB_Cion);

        Play.Restart(s => { s.HB_Cion = 50000; s.Tiems_List = new int[6]; });
        Play.Do("click Main_UI/HB_Btn", "click HB_Withdraw_Panel/CashBtn");
        Assert.Equal("0.3元提现次数不足", Play.Text("TipPop/tipText/Text"));
        Assert.Equal(50000, Play.Save.HB_Cion);
        Assert.False(Play.Active("WithdrawSucceedUI"));
    }
}
