/*
 * Checks red-packet withdrawal. Each tier costs coins and counts down today's times, and every
 * success is recorded. A request is refused with too few coins or with no times left.
 */
using System.Globalization;
using Xunit;

public class WithdrawTests
{
    [Fact]
    public void WithdrawsChosenTierRecordsItAndCountsItDown()
    {
        Play.Start(s => { s.IsGetSignReward = true; s.HB_Cion = 9000; });
        // A device locale with a decimal comma opens the cash and red-packet panels alike.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The culture is switched only while the panels open and is restored in finally, so later
        // tests keep the original culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Play.Do("click Main_UI/RMB_Btn", "click RMB_Cash_Panel/CloseBtn", "click Main_UI/HB_Btn");
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal("≈10.000<size=46>元</size>", Play.Text("RMB_Cash_Panel/RMB_Num"));
        // 9000 coins show as ≈ 0.900元, at 10000 coins to 1元.
        Assert.Equal("≈ 0.900元", Play.Text("HB_Withdraw_Panel/HB_For_Money"));
        Play.Do("click HB_Withdraw_Panel/CashBtn");
        // Tier 0 pays 0.3元 for 3000 coins; tier 1 then pays 0.4元 for 4000, leaving 2000.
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

        // A zeroed Tiems_List leaves no times, so even 50000 coins are refused.
        Play.Restart(s => { s.HB_Cion = 50000; s.Tiems_List = new int[6]; });
        Play.Do("click Main_UI/HB_Btn", "click HB_Withdraw_Panel/CashBtn");
        Assert.Equal("0.3元提现次数不足", Play.Text("TipPop/tipText/Text"));
        Assert.Equal(50000, Play.Save.HB_Cion);
        Assert.False(Play.Active("WithdrawSucceedUI"));
    }
}
