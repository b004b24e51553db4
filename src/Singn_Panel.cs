/*
 * Runs a 30-day sign-in calendar stored in gameSave.Sign_Day and IsGetSignReward. Start builds one
 * entry per day, scrolls to the current row and works out how many days remain until the next cash
 * day. On day 2, claiming first requires a WeChat login. Otherwise a rewarded ad must finish
 * before the day is recorded and Today_SignReward.Getreward runs. Show and Hide manage the banner,
 * count shows and closes, and keep POP_Show_Num balanced.
 */
using DG.Tweening;
using LL_Framework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameManagerData;
using static LL_Common;
using static WeChatContral;

public class Singn_Panel : LL_BaseMehod
{
    public Animator Btn_Line_Ani;
    public Transform Singn_Prefabs;
    public Transform Content;
    public Button CloseBtn;
    public Button SingnBtn;
    public Singn_Prefabs Today_SignReward;
    public Text The_Day_GetMoney;
    public Transform IsGetMask_Btn;
    List<Transform> Prefabs = new List<Transform>();
    /// <summary>
    /// Days until the next cash reward; stays -1 when no day from Sign_Day on has a cash type.
    /// </summary>
    public int Differ_Day_GetCash = -1;

    public override void Hide()
    {
        ControlsBase<AdControl>.Instance.CloseBanner("HideBanner");
        GameManagerData.gameSave.Close_Sign_IMG_Num++;
        if (GameManagerData.gameSave.Close_Sign_IMG_Num % GameManager.Instance_.Close_Sign_IMG_Num == 0)
        {
            ControlsBase<AdControl>.Instance.ShowIntAd("qd_half");
        }
        base.Hide();
        GameManager.Instance_.POP_Show_Num--;
    }

    public override void Show()
    {
        GameManager.Instance_.POP_Show_Num++;
        GameManagerData.gameSave.Sign_Show_Num++;
        ControlsBase<AdControl>.Instance.TimesPoint("sign_show", GameManagerData.gameSave.Sign_Show_Num.ToString("0"));
        Btn_Line_Ani.SetBool("IsShow", true);
        ControlsBase<AdControl>.Instance.ShowBanner("showBanner");
        base.Show();
    }

    // Start is called before the first frame update
    public void Start()
    {

        CloseBtn.onClick.AddListener(() =>
        {
            Btn_Line_Ani.SetBool("IsShow", false);
            GameManager.Instance_.Main_ui.RefreshHint();
            Hide();
        });
        for (int i = 0; i < 30; i++)
        {
            // Each entry receives its day index, 0 to 29, and this panel through InitPreValue.
            Transform tran = Instantiate(Singn_Prefabs, Content);
            Prefabs.Add(tran);

            InitPreValue(i);
        }

        SingnBtn.onClick.AddListener(() =>
        {
            // On that day a player who is not logged in is sent to login, and no ad or reward
            // follows; once the login flag is true, a later press proceeds.
            if ((GameManagerData.gameSave.The_Days == 2) && (!WeChatContral.Instance.mWexinIsLogin.Value))//判断第二天并且没有 登录
            {
                WeChatContral.Instance.Login();
                return;
            }
            ControlsBase<AdControl>.Instance.ShowRwAd("qd_video", () =>
            {
                ControlsBase<AdControl>.Instance.NumberPoint("sign_get", GameManagerData.gameSave.Sign_Day.ToString("0"));

                // This runs inside the ad callback, so nothing is recorded unless the rewarded ad
                // completes; the scroll uses the day index before it is incremented.
                CloseBtn.interactable = false;
                Content_Pos(GameManagerData.gameSave.Sign_Day);
                GameManagerData.gameSave.Sign_Day++;

                GameManagerData.gameSave.IsGetSignReward = true;

                Today_SignReward.Getreward();
            });

        });
        Content_Pos(GameManagerData.gameSave.Sign_Day);
        Differ_Method();

    }

    //距离于下一个现金
    public void Differ_Method()
    {
        // Sign_Day above 29 means all 30 days are claimed, so the button is masked and disabled.
        if (GameManagerData.gameSave.Sign_Day > 29)//当到最后一天的时候
        {
            IsGetMask_Btn.gameObject.SetActive(true);
            SingnBtn.enabled = false;
            The_Day_GetMoney.text = $"没有";
            return;
        }
        // Finds the first day from Sign_Day on whose config type is 1 or 2; if today's reward is
        // already claimed the distance gains one, e.g. Sign_Day 4 with the cash day at index 6
        // gives 2, or 3 once claimed.
        for (int i = GameManagerData.gameSave.Sign_Day; i < 30; i++)
        {
            if (GameManager.Instance_.cashSign_Configs[i].Type == 1 || GameManager.Instance_.cashSign_Configs[i].Type == 2)
            {
                if (!GameManagerData.gameSave.IsGetSignReward)//判断还有没有领取签到奖励
                {
                    Differ_Day_GetCash = (i - GameManagerData.gameSave.Sign_Day);
                    break;
                }
                else
                {
                    Differ_Day_GetCash = (i - GameManagerData.gameSave.Sign_Day) + 1;
                    break;
                }
            }
        }

        // Distances above 13, and -1, leave the label text unchanged.
        switch (Differ_Day_GetCash)
        {
            case 0: The_Day_GetMoney.text = "今天"; break;
            case 1: The_Day_GetMoney.text = "明天"; break;
            case 2: The_Day_GetMoney.text = "后天"; break;
            case 3: The_Day_GetMoney.text = "大后天"; break;
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13: The_Day_GetMoney.text = $"还差{Differ_Day_GetCash}天"; break;
            case -1: break;
        }

        if (GameManagerData.gameSave.IsGetSignReward)
        {
            IsGetMask_Btn.gameObject.SetActive(true);
            SingnBtn.enabled = false;
        }
    }

    public void Content_Pos(int Pre_ID)
    {
        float Ys = 244.93f;
        // Entries sit three per row, each row 244.93 units tall; e.g. day 7 is row 2, so Content
        // moves to y 489.86.
        int Num = Pre_ID / 3;
        Content.localPosition = new Vector3(0, Num * Ys);
    }

    public void InitPreValue(int ID)
    {
        Prefabs[ID].GetComponent<Singn_Prefabs>().InitValue(ID, this);
    }
}
