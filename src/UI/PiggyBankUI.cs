/*
 * Shows the piggy bank deposit, read fresh from PiggyBankData on each Show. Show raises and Hide
 * lowers GameManager's POP_Show_Num, so the count stays balanced only when each Show is followed
 * by one Hide.
 */
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Shows the piggy bank's deposit; closed by its button.
    /// </summary>
    public class PiggyBankUI : UIBase
    {
        public Text Deposit_TXT;
        public Button Close_Btn;

        void Start()
        {
            Close_Btn.onClick.AddListener(Hide);
        }

        public override void Show()
        {
            GameManager.Instance_.POP_Show_Num++;
            // Format "0" rounds to a whole number, so a deposit of 12.6 shows as 13.
            Deposit_TXT.text = PiggyBankData.Instance.pigData.deposit.ToString("0");
            base.Show();
        }

        public override void Hide()
        {
            base.Hide();
            GameManager.Instance_.POP_Show_Num--;
        }
    }
}
