using UnityEngine.UI;

/// <summary>
/// The amount just withdrawn: paid out (OnShow_Pass) or under review (OnShow_Audit).
/// </summary>
public class WithdrawSucceedUI : UIBase
{
    public Text Title_TXT;
    public Text Money_TXT;
    public Button Close_Btn;

    void Start()
    {
        Close_Btn.onClick.AddListener(Hide);
    }

    public void OnShow_Pass(string amount)
    {
        Title_TXT.text = "提现成功";
        Money_TXT.text = amount + "元";
    }

    public void OnShow_Audit(string amount)
    {
        Title_TXT.text = "提现审核中";
        Money_TXT.text = amount + "元";
    }
}
