/*
 * Shows the player's cash-coin balance against a fixed withdrawal threshold of 2000000 coins,
 * which the panel displays as 200 yuan at 10000 coins per yuan. Show fills the progress bar and
 * text and opens a banner. Hide closes the banner and shows an interstitial on every Nth close;
 * the two together keep GameManager.POP_Show_Num balanced. Start wires the buttons: the cash
 * button opens the withdrawal-condition view, filled by Init_Value, only once the threshold is
 * reached. Start also builds a broadcast line once from a random name entry.
 */
using DG.Tweening;
using LL_Framework;
using System;
using UnityEngine;
using UnityEngine.UI;
using static GameManagerData;
using static LL_Common;

public class RMB_Cash_Panel : LL_BaseMehod
{
    public Text Show_Broadcast;
    public Text RMB_Num;
    public Text Differ_money;
    public Button Cash_Btn;
    public Button CloseBtn;

    [Header("WithDraw")]
    public Transform Withdraw_condition;
    public Button Withdraw_ClostBtn;
    public Button Condition_Btn;
    public Text Level_One;
    public Text Level_Two;
    public Image EXP_Bar;

    [Header("Condition")]
    public Transform GuideBg;
    public Button Condition_CloseBtn;


    public Text RMB_Num_2;
    public Image Bar;

    public override void Show()
    {
        GameManager.Instance_.POP_Show_Num++;
        RMB_Num_2.text = $"{gameSave.RMB_Cion}<size=28>现金券</size>";
        float missing = (float)(2000000f - gameSave.RMB_Cion);
        double yuan = (float)gameSave.RMB_Cion / 10000f;
        // Formats to three decimals with the invariant culture so the separator is always '.',
        // then splits into whole and fraction parts; e.g. 123456 coins gives 12.3456, formatted
        // "12.346", parts "12" and "346".
        string[] strs = yuan.ToString("f3", System.Globalization.CultureInfo.InvariantCulture).Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
        RMB_Num.text = $"≈{strs[0]}.{strs[1].Substring(0, 3)}<size=46>元</size>";
        // missing is the coin shortfall; e.g. 123456 coins leave 1876544, shown as 187.654 yuan,
        // with the bar at 123456 / 2000000 ≈ 0.062.
        if (missing <= 0f)
        {
            Bar.fillAmount = 1;
            Differ_money.text = $"等级达到30级即可提现";
        }
        else
        {
            Bar.fillAmount = (float)gameSave.RMB_Cion / 2000000f;

            Differ_money.text = $"仅差{(missing / 10000f).ToString("f3")}元可提现";
        }

        ControlsBase<AdControl>.Instance.ShowBanner("showBanner");
        base.Show();
    }

    public override void Hide()
    {
        ControlsBase<AdControl>.Instance.CloseBanner("HideBanner");
        gameSave.Close_RMBCash_IMG_Num++;
        // Counts every close in the save; with a divisor of 3 from GameManager the interstitial
        // shows on closes 3, 6, 9 and so on.
        if (gameSave.Close_RMBCash_IMG_Num % GameManager.Instance_.Close_RMBCash_IMG_Num == 0)
        {
            ControlsBase<AdControl>.Instance.ShowIntAd("cash_half");
        }
        base.Hide();
        GameManager.Instance_.POP_Show_Num--;
    }

    // Start is called before the first frame update
    void Start()
    {
        CloseBtn.onClick.AddListener(Hide);
        MoveBroadcast();

        Withdraw_ClostBtn.onClick.AddListener(() =>
        {
            Withdraw_condition.gameObject.SetActive(false);
        });


        //点击去提现
        Condition_Btn.onClick.AddListener(() =>
        {
            GuideBg.gameObject.SetActive(true);
        });
        //关闭
        Condition_CloseBtn.onClick.AddListener(() =>
        {
            GuideBg.gameObject.SetActive(false);
        });

        Cash_Btn.onClick.AddListener(() =>
        {
            // Same 2000000-coin threshold as in Show; below it only a toast is shown and the
            // condition view stays closed.
            if (gameSave.RMB_Cion >= 2000000)
            {
                Withdraw_condition.gameObject.SetActive(true);

                Init_Value();
            }
            else
            {
                GameManager.Instance_.TxT_Show("满200元即可提现哦！", false);
            }
        });

    }

    public void Init_Value()
    {
        // Both labels show the next level, Player_Level + 1, while the bar uses the EXP
        // requirement stored at index Player_Level.
        Level_One.text = (gameSave.Player_Level + 1).ToString();
        Level_Two.text = $"Lv.{(gameSave.Player_Level + 1)}";


        EXP_Bar.fillAmount = gameSave.EXP / (GameManager.Instance_.level_EXP_Configs[gameSave.Player_Level].Exp);
    }

    public void MoveBroadcast()
    {
        //天数
        int days = UnityEngine.Random.Range(7, 15);
        //名字
        int id = UnityEngine.Random.Range(0, GameManager.Instance_.dummy_Name_Configs.Count);

        string temName = GameManager.Instance_.dummy_Name_Configs[id].Name;

        // Names are cut to their first three characters, which are followed by "**" in the
        // broadcast text.
        if (temName.Length >= 3)
        {
            temName = temName.Substring(0, 3);
        }

        Show_Broadcast.text = $"{temName}**  玩游戏<color=#F5AC44>{days}天</color>已提现<color=#Eff544>200元</color>";
    }
}
