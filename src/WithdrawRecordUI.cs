using UnityEngine.UI;

/// <summary>
/// Lists the withdrawals the save records (one line each, from TureMoneyCash_RecordTXT).
/// </summary>
public class WithdrawRecordUI : UIBase
{
    public Text Record_TXT;
    public Button Close_Btn;

    void Start()
    {
        Close_Btn.onClick.AddListener(Hide);
    }

    public override void Show()
    {
        Record_TXT.text = GameManagerData.gameSave.Accumlate_Cash_TxT;
        base.Show();
    }
}
