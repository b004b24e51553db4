/*
 * Runs the red-packet cash-out panel. Show and InitToggle read saved counters to fill the balance
 * labels and one toggle per cash tier, and they preselect the first tier that still has
 * withdrawals left. Cash_Method checks the remaining tries and the coin balance for the chosen
 * tier, then calls VoucherWithdraw. VoucherWithdraw builds a per-tier key and sends it through
 * Withdraw. The result-code callback updates the saved counts and balance, rebuilds the toggles
 * and shows the matching popup or message. CashBtn stays disabled from the click until the
 * callback or an early return re-enables it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LL_Framework;
using System;

public class HB_Withdraw_Panel : LL_BaseMehod
{
    public Button CloseBtn;
    public Button RecordBtn;
    public Text HB_For_Money;
    public NewButton CashBtn;
    public List<Toggle_Cash> toggles = new List<Toggle_Cash>();
    public Text HB_Num;
    public Button zhengce;
    public Button xieyi;

    /// <summary>
    /// Yuan value of each tier. The arrays are parallel by index with Cash_Array, toggles,
    /// gameSave.Tiems_List and gameSave.MoneyDic. A tier costs its value times 10000 coins, so 0.4
    /// costs 4000 and 1 costs 10000.
    /// </summary>
    float[] Cash_level = { .3f, .4f, .5f, 1, 10, 100 };
    /// <summary>
    /// Every prefix is nine characters, so VoucherWithdraw can read it back with Substring(0, 9).
    /// </summary>
    string[] Cash_Array = { "NewCash03", "NewCash04", "NewCash05", "NewCash10", "NewCashXX", "NewCashYY" };

    /// <summary>
    /// Set once InitToggle has preselected a tier, so later tiers with tries left are not also
    /// selected in the same pass.
    /// </summary>
    bool IsChosing = false;

    public ToggleGroup toggleGroup;

    public Transform Hints;

    public override void Show()
    {
        // POP_Show_Num goes up here and comes back down at the end of Hide, so each Show must be
        // paired with a Hide.
        GameManager.Instance_.POP_Show_Num++;

        GameManagerData.gameSave.Cash_Show_Num++;
        // Reports the running count of panel openings after incrementing it, so the first opening
        // reports "1".
        AdControl.Instance.TimesPoint("tx_show", GameManagerData.gameSave.Cash_Show_Num.ToString());

        // InitToggle runs on every Show as well as in Start, so the counts and balance reflect
        // saves made while the panel was hidden.
        InitToggle();

        Refresh_Hint();

        ControlsBase<AdControl>.Instance.ShowBanner("showBanner");

        base.Show();
    }

    public override void Hide()
    {
        ControlsBase<AdControl>.Instance.CloseBanner("HideBanner");

        GameManagerData.gameSave.Close_HBCash_IMG_Num++;
        // An interstitial plays on every Nth close, where N is GameManager's Close_HBCash_IMG_Num.
        // For example, with N = 3, closes 3, 6 and 9 show it.
        if (GameManagerData.gameSave.Close_HBCash_IMG_Num % GameManager.Instance_.Close_HBCash_IMG_Num == 0)
        {
            AdControl.Instance.ShowIntAd("tx_half");
        }

        base.Hide();

        GameManager.Instance_.POP_Show_Num--;
    }

    public void Refresh_Hint()
    {
        // The hint appears only when the current aim is 0.3 yuan and the balance is above 3000
        // coins, the same strict threshold Cash_Method applies to the 0.3 tier.
        if (GameManager.Instance_.CurrentAim_Money == .3f && GameManagerData.gameSave.HB_Cion > 3000)
        {
            Hints.transform.gameObject.SetActive(true);
            return;
        }
        Hints.transform.gameObject.SetActive(false);
    }

    // Start is called before the first frame update

    void Start()
    {
        InitToggle();
        CashBtn.onClick.AddListener(Cash_Method);
        CloseBtn.onClick.AddListener(Hide);
        RecordBtn.onClick.AddListener(() => UIManager.Instance.ShowPopUp<WithdrawRecordUI>(UIType.PopUp, "WithdrawRecordUI"));

        zhengce.onClick.AddListener(() =>
        {
            // canAwake is cleared before the policy page opens, and the same happens for the
            // agreement button below.
            ControlsBase<AdControl>.Instance.canAwake = false;
            ControlsBase<AdControl>.Instance.ShowYin();
        });
        xieyi.onClick.AddListener(() =>
        {
            ControlsBase<AdControl>.Instance.canAwake = false;
            ControlsBase<AdControl>.Instance.ShowUser();
        });
    }

    public void InitToggle()
    {
        // ChangeLimitMoney runs first, before the saved counts are read below.
        GameManager.Instance_.ChangeLimitMoney();

        HB_Num.text = string.Format("{0}<size=32>红包券</size>", GameManagerData.gameSave.HB_Cion);
        // Converts coins to yuan at 10000 per yuan and keeps three decimals. For example, 12345
        // coins becomes "1.2345", which splits into "1" and "2345" and displays as "≈ 1.234元".
        string[] str = (GameManagerData.gameSave.HB_Cion / 10000f).ToString("f4", System.Globalization.CultureInfo.InvariantCulture).Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

        Debug.LogError("res:" + str[1].Substring(0, 3));

        HB_For_Money.text = string.Format("≈ {0}元", str[0] + "." + str[1].Substring(0, 3));

        IsChosing = false;

        // Clears every toggle before the pass below picks at most one.
        for (int i = 0; i < toggles.Count; i++)
        {
            toggles[i].toggle_self.isOn = false;
        }
        for (int i = 0; i < toggles.Count; i++)
        {
            toggles[i].Times.text = "今天" + GameManagerData.gameSave.Tiems_List[i].ToString() + "次";
            toggles[i].Init_Money(Cash_level[i] + "元");

            // The first tier with tries left is selected and stored through ChoseMoney. Switch-off
            // is then disabled, so the group cannot end up with nothing selected.
            if (!IsChosing && GameManagerData.gameSave.Tiems_List[i] > 0)
            {
                toggles[i].toggle_self.isOn = true;
                ChoseMoney(i);
                IsChosing = true;

                toggleGroup.allowSwitchOff = false;
            }
            else if(GameManagerData.gameSave.Tiems_List[i] <= 0)
            {
                toggles[i].toggle_self.isOn = false;
                toggles[i].toggle_self.interactable = false;

                toggles[i].Cash_Money_Third_Trans.gameObject.SetActive(true);
            }
            else if(GameManagerData.gameSave.Tiems_List[i] > 0) 
            {
                toggles[i].toggle_self.isOn = false;
                toggles[i].toggle_self.interactable = true;
            }
        }
    }
    /// <summary>
    /// Index into the tier arrays for the current selection. If no tier has tries left, InitToggle
    /// leaves it unchanged.
    /// </summary>
    int Chose_Num;
    public void ChoseMoney(int num)
    {
        Chose_Num = num;
    }

    public void Cash_Method()
    {
        // Disabled to block repeated taps while a request is pending. Every exit path below turns
        // it back on.
        CashBtn.interactable = false;

        if (GameManagerData.gameSave.Tiems_List[Chose_Num] <= 0)
        {
            ShowText(Cash_level[Chose_Num] + "元提现次数不足");

            CashBtn.interactable = true;
            return;
        }

        // The balance must be strictly greater than the cost. For the 0.3 tier, 3000 coins is
        // refused and 3001 passes.
        if (GameManagerData.gameSave.HB_Cion <= Cash_level[Chose_Num] * 10000)
        {
            ShowText("红包币不足");

            CashBtn.interactable = true;
            return;
        }

        VoucherWithdraw();
    }

    public void Withdraw(string pushKey, Action<string> PushState)
    {
        // In the Windows editor the callback receives "1" at once, so the success branch runs
        // without calling WeChatContral.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            PushState("1");
            return;
        }
        WeChatContral.Instance.Withdraw(pushKey, PushState);
    }

    private void VoucherWithdraw()
    {
        // The key is the tier prefix plus that tier's saved counter, e.g. "NewCash03_2". MoneyDic
        // is incremented after a consumed attempt, so the next request for the tier sends a new
        // key.
        string currKey = Cash_Array[Chose_Num] + "_" + GameManagerData.gameSave.MoneyDic[Chose_Num];

        Debug.LogError(currKey);

        // Captured before the request. The amounts chosen below come from this prefix, not from
        // Chose_Num, which InitToggle inside the callback may move to another tier.
        string CurrentKeyType = currKey.Substring(0, 9);

        Withdraw(currKey, v =>
        {
            // "1" is a completed payout. The code counts it, consumes the key and one try, deducts
            // the tier cost in coins, refreshes the main balance text and this panel, then records
            // the amount and shows the pass popup.
            if (v == "1")
            {
                GameManagerData.gameSave.Cash_Num++;
                GameManagerData.gameSave.Accumulate_Cash_Num++;
                AdControl.Instance.TimesPoint("tx_suc", string.Format("{0}，{1}", GameManagerData.gameSave.Cash_Num, currKey));

                GameManagerData.gameSave.MoneyDic[Chose_Num]++;
                GameManagerData.gameSave.Tiems_List[Chose_Num]--;

                GameManagerData.gameSave.HB_Cion -= (int)(Cash_level[Chose_Num] * 10000);

                GameManager.Instance_.Main_ui.HB_txt.text = GameManagerData.gameSave.HB_Cion.ToString("0");

                GameManager.Instance_.IsCanCashHB();
                Refresh_Hint();
                InitToggle();

                float Cash_Num = 0;
                if (CurrentKeyType == "NewCash03")
                {
                    Cash_Num = .3f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(0.3f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }
                else if (CurrentKeyType == "NewCash04")
                {
                    Cash_Num = .4f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(0.4f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }
                else if (CurrentKeyType == "NewCash05")
                {
                    Cash_Num = .5f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(0.5f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }
                else if (CurrentKeyType == "NewCash10")
                {
                    Cash_Num = 1;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(1f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }

                else if (CurrentKeyType == "NewCashXX")
                {
                    Cash_Num = 10f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(10f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }
                else if (CurrentKeyType == "NewCashYY")
                {
                    Cash_Num = 100f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(100f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }

                UIManager.Instance.ShowPopUp<WithdrawSucceedUI>(UIType.PopUp, "WithdrawSucceedUI").OnShow_Pass(Cash_Num.ToString());
            }
            else if (v.Contains("402") || v.Contains("209"))
            {
                GameManagerData.gameSave.MoneyDic[Chose_Num]++;
                GameManagerData.gameSave.Tiems_List[Chose_Num]--;

                GameManager.Instance_.Main_ui.HB_txt.text = GameManagerData.gameSave.HB_Cion.ToString("0");

                GameManager.Instance_.IsCanCashHB();

                ShowText("该额度只能提现1次!");
                InitToggle();
                Refresh_Hint();
            }
            else if (v.Contains("213"))
            {
                GameManagerData.gameSave.Cash_Num++;
                GameManagerData.gameSave.Accumulate_Cash_Num++;
                AdControl.Instance.TimesPoint("tx_suc", string.Format("{0}，{1}", GameManagerData.gameSave.Cash_Num, currKey));

                GameManagerData.gameSave.MoneyDic[Chose_Num]++;
                GameManagerData.gameSave.Tiems_List[Chose_Num]--;

                GameManagerData.gameSave.HB_Cion -= (int)(Cash_level[Chose_Num] * 10000);

                GameManager.Instance_.Main_ui.HB_txt.text = GameManagerData.gameSave.HB_Cion.ToString("0");

                GameManager.Instance_.IsCanCashHB();
                Refresh_Hint();
                InitToggle();

                float Cash_Num = 0;
                if (CurrentKeyType == "NewCash03")
                {
                    Cash_Num = .3f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(0.3f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }
                else if (CurrentKeyType == "NewCash04")
                {
                    Cash_Num = .4f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(0.4f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }
                else if (CurrentKeyType == "NewCash05")
                {
                    Cash_Num = .5f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(0.5f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }
                else if (CurrentKeyType == "NewCash10")
                {
                    Cash_Num = 1;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(1f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }

                else if (CurrentKeyType == "NewCashXX")
                {
                    Cash_Num = 10f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(10f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }
                else if (CurrentKeyType == "NewCashYY")
                {
                    Cash_Num = 100f;
                    GameManager.Instance_.TureMoneyCash_RecordTXT(100f, "红包");

                    AdControl.Instance.NumberPoint("hb_tx", "提现Key:" + currKey + "______累计提现次数：" + GameManagerData.gameSave.Accumulate_Cash_Num + "提现总金额：" + GameManagerData.gameSave.Accumulate_Cash.ToString());
                }


                UIManager.Instance.ShowPopUp<WithdrawSucceedUI>(UIType.PopUp, "WithdrawSucceedUI").OnShow_Audit(Cash_Num.ToString());
            }

            else if (v.Contains("214"))
            {
                ShowText("提现过于频繁，请稍后再试！");
            }
            else if (v != "")
            {
                ShowText("提现失败！");
            }
            CashBtn.interactable = true;

        });
    }

    /// <summary>
    /// Shows the message through GameManager's toast and also logs it as a warning.
    /// </summary>
    void ShowText(string str)
    {
        GameManager.Instance_.TxT_Show(str);
        Debug.LogWarning(str);
    }
}
