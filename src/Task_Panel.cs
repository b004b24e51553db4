/*
 * Drives a chain of Pig task entries stored in gameSave.Task_PigAward_DIC and indexed by
 * Task_PigAward_Num, plus a strip of task rows. FirstInit is the central refresh: it fills in a
 * missing reward, shows either the HB or the RMB reward, and switches between the progress bar and
 * the claim button. RefreshPigAward advances progress. The claim button pays out, advances the
 * index and refreshes again. Show and Hide reset Tanchu_Task_Times, toggle the banner and balance
 * POP_Show_Num, while Slideshow rotates the task rows upward.
 */
using DG.Tweening;
using LL_Framework;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static GameManagerData;
using static LL_Common;
public class Task_Panel : LL_BaseMehod
{
    public Transform HB_ReAward_Img;
    public Transform RMB_ReAward_Img;
    public Text Award_TXT;
    public Text Task_Content;
    public Image Bar;
    public Button Get_PigAward_Btn;
    /// <summary>
    /// Reward kind read by the claim button, 0 for HB and 1 for RMB, set in FirstInit.
    /// </summary>
    int Award_Type;
    /// <summary>
    /// Reward amount captured by FirstInit; for RMB it is displayed divided by 10000 as yuan.
    /// </summary>
    float Award_RMB;
    public Button CloseBtn;

    public Transform Light;
    public Transform Point_Anim;

    public Transform New_Tasks_Contents;
    void Start()
    {
        // Registers this panel on GameManager so other code can reach it through task_Panel.
        GameManager.Instance_.task_Panel = this;
        CloseBtn.onClick.AddListener(() =>
        {
            Hide();
        });
        Get_PigAward_Btn.onClick.AddListener(() =>
        {
            GameManagerData.gameSave.PigTask_Get_Num++;
            ControlsBase<AdControl>.Instance.TimesPoint("task_big", GameManagerData.gameSave.PigTask_Get_Num.ToString("0"));
            Light.gameObject.SetActive(false);
            GameManager.Instance_.Tip_Dic(-1);
            Get_PigAward_Btn.gameObject.SetActive(false);

            // The payout uses the Award_Type and Award_RMB captured by the last FirstInit, before
            // the index moves on below.
            if (Award_Type == 0)
            {
                GameManager.Instance_.Add_HB(Award_RMB);
                // Besides Add_HB, the amount is also added to HB_Score, which is then passed to
                // HB_Score_Time_Method.
                GameManagerData.gameSave.HB_Score += Award_RMB;
                GameManager.Instance_.HB_Score_Time_Method(GameManagerData.gameSave.HB_Score);

                GameManager.Instance_.Fly_Pop(Fly_Type.HB, HB_ReAward_Img.position, Vector2.zero);

                // The image fades out over one second, then is scaled to zero and FirstInit runs
                // again; FirstInit also runs right away at the end of this handler, so the view is
                // refreshed twice.
                HB_ReAward_Img.GetComponent<Image>().DOFade(0, 1).OnComplete(() =>
                {
                    HB_ReAward_Img.transform.DOScale(Vector3.zero, 0);
                    FirstInit();
                });
            }
            else
            {
                GameManager.Instance_.Add_RMB(Award_RMB);
                GameManager.Instance_.Fly_Pop(Fly_Type.RMB, RMB_ReAward_Img.position, Vector2.zero);

                RMB_ReAward_Img.GetComponent<Image>().DOFade(0, 1).OnComplete(() =>
                {
                    RMB_ReAward_Img.transform.DOScale(Vector3.zero, 0);
                    FirstInit();
                });
            }

            // Advances to the next entry. At the end of the list it stays on the last entry, starts
            // its progress again and marks its reward as -1, so FirstInit computes a fresh reward.
            GameManagerData.gameSave.Task_PigAward_Num++;
            if (GameManagerData.gameSave.Task_PigAward_DIC.Count == GameManagerData.gameSave.Task_PigAward_Num)
            {
                GameManagerData.gameSave.Task_PigAward_Num--;
                GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].Ident_Num = 0;
                GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].currentReAward.ReAward_Type = -1;
            }
            FirstInit();
        });

        FirstInit();
    }

    public void RefreshPigAward()
    {
        GameManager.Instance_.Pig_Task_Num_Add();

        // Caps Ident_Num at Task_Num after the progress step, so left in FirstInit never drops
        // below zero and the claim state, left == 0, stays reachable.
        if (GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].Ident_Num > GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].Task_Num)
        {
            GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].Ident_Num = GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].Task_Num;
        }
        FirstInit();
    }

    public void FirstInit()
    {
        // A ReAward_Type of -1 marks an entry without a reward yet; the result of
        // Calculation_Pig_Award for its Task_Id is saved on the entry, so it is computed only once
        // per entry.
        if (GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].currentReAward.ReAward_Type == -1)
        {
            GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].currentReAward = GameManager.Instance_.Calculation_Pig_Award(GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].Task_Id);
        }
        var temData = GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num];

        if (temData.currentReAward.ReAward_Type == 0)
        {
            // Scale and fade are tweened back in because a claim fades the image out and scales it
            // to zero.
            HB_ReAward_Img.DOScale(Vector3.one, 0.5f);
            HB_ReAward_Img.GetComponent<Image>().DOFade(1, 0.5f);

            HB_ReAward_Img.gameObject.SetActive(true);
            RMB_ReAward_Img.gameObject.SetActive(false);

            Award_Type = 0;
            Award_RMB = GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].currentReAward.ReAward_Num;
            Award_TXT.text = Award_RMB.ToString("0");
        }
        else
        {
            RMB_ReAward_Img.DOScale(Vector3.one, 0.5f);
            RMB_ReAward_Img.GetComponent<Image>().DOFade(1, 0.5f);

            HB_ReAward_Img.gameObject.SetActive(false);
            RMB_ReAward_Img.gameObject.SetActive(true);
            Award_Type = 1;
            // The RMB amount comes from rMB_Configs by RMB_Config_ID, not from the saved entry.
            Award_RMB = GameManager.Instance_.rMB_Configs[GameManagerData.gameSave.RMB_Config_ID].GetMoney;

            // Above 10000 the amount shows as whole yuan, otherwise with one decimal; e.g. 30000
            // gives "3元" and 5000 gives "0.5元".
            if (Award_RMB > 10000f)
            {
                Award_TXT.text = (Award_RMB / 10000f).ToString("0") + "元";
            }
            else
            {
                Award_TXT.text = (Award_RMB / 10000f).ToString("f1") + "元";
            }
        }


        // left is the number of tasks still missing; e.g. Task_Num 5 and Ident_Num 2 give a bar of
        // 0.4 and 3 tasks left.
        float left = temData.Task_Num - temData.Ident_Num;
        if (left == 0)
        {
            Bar.fillAmount = 1;
            Task_Content.text = $"<color=#F9ea42>可领取现金奖励</color>";
            Get_PigAward_Btn.gameObject.SetActive(true);
            Point_Anim.gameObject.SetActive(true);
            Light.gameObject.SetActive(true);
        }
        else
        {
            Point_Anim.gameObject.SetActive(false);
            Get_PigAward_Btn.gameObject.SetActive(false);
            Bar.fillAmount = (float)temData.Ident_Num / temData.Task_Num;
            Task_Content.text = $"还差<color=#F9ea42>{left}个任务</color>，即可获得<color=#F9ea42>现金奖励</color>";
        }
    }


    public override void Show()
    {
        GameManager.Instance_.POP_Show_Num++;
        // Hide sets the same value, so Tanchu_Task_Times restarts at 60 whenever the panel opens
        // or closes.
        GameManager.Instance_.Tanchu_Task_Times = 60;
        GameManagerData.gameSave.Task_Show_Num++;
        ControlsBase<AdControl>.Instance.TimesPoint("task_show", GameManagerData.gameSave.Task_Show_Num.ToString("0"));
        InitValue();
        base.Show();
        ControlsBase<AdControl>.Instance.ShowBanner("showBanner");
    }

    public override void Hide()
    {
        GameManager.Instance_.Tanchu_Task_Times = 60;

        GameManagerData.gameSave.Close_Task_IMG_Num++;
        // Every Nth close, with N from GameManager.Close_Task_IMG_Num, shows an interstitial ad.
        if (GameManagerData.gameSave.Close_Task_IMG_Num % GameManager.Instance_.Close_Task_IMG_Num == 0)
        {
            ControlsBase<AdControl>.Instance.ShowIntAd("task_half");
        }

        ControlsBase<AdControl>.Instance.CloseBanner("HideBanner");
        base.Hide();
        GameManager.Instance_.POP_Show_Num--;
    }

    public void InitValue()
    {
        for (int i = 0; i < New_Tasks_Contents.childCount; i++)
        {
            // Rows show consecutive task IDs starting at Current_Task_ID; e.g. 7 with three rows
            // gives 7, 8 and 9.
            int ID = GameManagerData.gameSave.Current_Task_ID + i;
            New_Tasks_Contents.GetChild(i).GetComponent<Indent_Prefab>().InitData(ID);
        }
    }

    public void Slideshow(Action CallBack)
    {
        for (int i = 0; i < New_Tasks_Contents.childCount; i++)
        {
            // Copies i because a for-loop variable is shared by all closures; without the copy
            // every callback would see the final count and none would match 0.
            int index = i;

            // Every row rises by 224.04 over one second. Only the first row's callback acts: it
            // moves the child then at index 0 down to y -341.16, makes it the last sibling and
            // calls CallBack once.
            New_Tasks_Contents.GetChild(i).DOLocalMoveY(New_Tasks_Contents.GetChild(i).localPosition.y + 224.04f, 1).OnComplete(() =>
             {
                 if (index == 0)
                 {
                     New_Tasks_Contents.GetChild(0).localPosition = new Vector3(0, -341.16f);
                     New_Tasks_Contents.GetChild(0).SetAsLastSibling();
                     CallBack();
                 }

             });
        }
    }
}
