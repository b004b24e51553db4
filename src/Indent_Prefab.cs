/*
 * Drives one order card in the task panel. InitData(ID) fills three fish slots from
 * indent_Reward_Configs[ID] and all_Fish_Configs, then picks a locked, in-progress or claimable
 * layout from the saved Current_Task_ID and the order's progress in Ident_DIC. The claim button
 * switches the card to claimed and grants the stored reward. It then advances Current_Task_ID,
 * asks GameManager for a new order and lets the panel slide and re-initialise through
 * Refresh_Value. The go-finish button instead closes the panel and points at the auto-compound
 * button for three seconds.
 */
using DG.Tweening;
using LL_Framework;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using static AdControl;

public class Indent_Prefab : LL_MethodManager
{
    public Task_Panel indent_Panel;
    public Text Level_TXT;
    public int ID;
    /// <summary>
    /// 订单鱼种类图片容器
    /// </summary>
    
    public Image  Fish_Img_00, Fish_Img_01, Fish_Img_02;
    /// <summary>
    /// 订单鱼收集进度容器
    /// </summary>
    public Image  Fish_Bar_00, Fish_Bar_01,  Fish_Bar_02;
    /// <summary>
    /// 订单鱼收集情况文本
    /// </summary>
    public Text  Fish_TXT_00, Fish_TXT_01, Fish_TXT_02;
    /// <summary>
    /// 鱼的名称文字
    /// </summary>
    public Text  Fish_Name_00, Fish_Name_01, Fish_Name_02;
    /// <summary>
    /// 去完成按钮
    /// </summary>
    public Button GoFinish;
    /// <summary>
    /// 领奖按钮
    /// </summary>
    public Button CanReceive;
    /// <summary>
    /// 已领取
    /// </summary>
    public Transform HaveToReceive ;
    /// <summary>
    /// 未开启
    /// </summary>
    public Transform NoOpen;
    /// <summary>
    /// 奖励金币容器
    /// </summary>
    public Transform ReAward_Img_HB, ReAward_Img_RMB, ReAward_Img_Unknow;
    /// <summary>
    /// 奖励数额容器
    /// </summary>
    public Text ReAward_HB, ReAward_RMB,ReAward_Unknow;
    /// <summary>
    /// Set only by InitData for unlocked orders; the claim handler reads it, so InitData must run
    /// for this ID before the claim button is used.
    /// </summary>
    CurrentReAward currentReAward;
    public Dictionary<string, int> Indent_Content = new Dictionary<string, int>();
    public Dictionary<string, int> Indent_Already_Finish = new Dictionary<string, int>();
    public void Start()
    {
        GoFinish.onClick.AddListener(() =>
        {
            indent_Panel.Hide();
            GameManager.Instance_.TxT_Show("自动合成可快速完成任务",false);

            GameManager.Instance_.pop_Up_Panel.Show_Point(GameManager.Instance_.knapsack.AutoCompound.transform.position);
            // The pointer is hidden after three seconds; AddTo ties the timer subscription to this
            // component so it is disposed if the card is destroyed first.
            Observable.Timer(System.TimeSpan.FromSeconds(3)).Subscribe(_ =>
            {
                GameManager.Instance_.pop_Up_Panel.Hide_Point();
            }).AddTo(this);



        });
        CanReceive.onClick.AddListener(() =>
        {
            // The tracking point carries the task ID before it is incremented below.
            ControlsBase<AdControl>.Instance.TimesPoint("task_order_number", GameManagerData.gameSave.Current_Task_ID.ToString("0"));
            GoFinish.gameObject.SetActive(false);
            CanReceive.gameObject.SetActive(false);
            HaveToReceive.gameObject.SetActive(true);
            NoOpen.gameObject.SetActive(false);
            indent_Panel.RefreshPigAward();
            // Type 0 pays red packets and type 1 pays cash, each with a fly-in effect from its
            // reward icon; any other type grants nothing here but still advances the task.
            if (currentReAward.ReAward_Type==0)
            {
                GameManager.Instance_.Add_HB(currentReAward.ReAward_Num,true);
                GameManager.Instance_.Fly_Pop(Fly_Type.HB, ReAward_Img_HB.position, Vector2.zero);
            }
            else if (currentReAward.ReAward_Type==1)
            {
                Debug.LogError("现金："+currentReAward.ReAward_Num.ToString());
                GameManager.Instance_.Add_RMB(currentReAward.ReAward_Num);
                GameManager.Instance_.Fly_Pop(Fly_Type.RMB, ReAward_Img_RMB.position, Vector2.zero);
            }
            // Advancing the task ID before adding a new order and refreshing means the next
            // InitData pass treats the following order as unlocked.
            GameManagerData.gameSave.Current_Task_ID++;
            GameManager.Instance_.Add_a_New_Ident();
            // Refresh_Value is handed to the panel's slide as a callback; it re-runs the panel's
            // InitValue.
            indent_Panel.Slideshow(Refresh_Value);
            GameManager.Instance_.Tip_Dic(-1);
        });
    }
    /// <summary>
    /// 刷新订单信息
    /// </summary>
    public void Refresh_Value()
    {
        indent_Panel.InitValue();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="ID"></param>
    public void InitData(int ID)
    {
        this.ID = ID;
        // ID is zero-based, so ID 0 is labelled as level 1.
        this.Level_TXT.text = (ID + 1).ToString() + "级订单";
        // Fish_Name holds 1-based fish IDs, hence the -1 when indexing all_Fish_Configs; the
        // config must supply at least three of them.
        int[] Temp_Fish_Name= GameManager.Instance_.indent_Reward_Configs[ID].Fish_Name;
        Fish_Img_00.sprite = LoadTex2D("Images/PNG/"+ GameManager.Instance_.all_Fish_Configs[Temp_Fish_Name[0] - 1].F_Prefab_Name);
        Fish_Img_01.sprite = LoadTex2D("Images/PNG/" + GameManager.Instance_.all_Fish_Configs[Temp_Fish_Name[1] - 1].F_Prefab_Name);
        Fish_Img_02.sprite = LoadTex2D("Images/PNG/" + GameManager.Instance_.all_Fish_Configs[Temp_Fish_Name[2] - 1].F_Prefab_Name);
        this.Fish_Name_00.text = GameManager.Instance_.all_Fish_Configs[Temp_Fish_Name[0] - 1].F_Name;
        this.Fish_Name_01.text = GameManager.Instance_.all_Fish_Configs[Temp_Fish_Name[1] - 1].F_Name;
        this.Fish_Name_02.text = GameManager.Instance_.all_Fish_Configs[Temp_Fish_Name[2] - 1].F_Name;
        // Orders beyond the current task are shown locked with zero progress and an unknown
        // reward. The method returns before touching Ident_DIC, so locked orders need no saved
        // entry.
        if (ID > GameManagerData.gameSave.Current_Task_ID)
        {
            Fish_TXT_00.text = "0/" + GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[0].ToString();
            Fish_TXT_01.text = "0/" + GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[1].ToString();
            Fish_TXT_02.text = "0/" + GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[2].ToString();
            Fish_Bar_00.fillAmount = 0f;
            Fish_Bar_01.fillAmount = 0f;
            Fish_Bar_02.fillAmount = 0f;
            GoFinish.gameObject.SetActive(false);
            CanReceive.gameObject.SetActive(false);
            HaveToReceive.gameObject.SetActive(false);
            NoOpen.gameObject.SetActive(true);
            ReAward_Img_Unknow.gameObject.SetActive(true);
            ReAward_Img_HB.gameObject.SetActive(false);
            ReAward_Img_RMB.gameObject.SetActive(false);
            return;
        }
        // The saved entry for this order supplies both the reward and the collected counts used
        // below.
        currentReAward = GameManagerData.gameSave.Ident_DIC[ID].currentReAward; 
        if (currentReAward.ReAward_Type==0)
        {
            ReAward_Img_Unknow.gameObject.SetActive(false);
            ReAward_Img_HB.gameObject.SetActive(true);
            ReAward_Img_RMB.gameObject.SetActive(false);
            ReAward_HB.text = currentReAward.ReAward_Num.ToString("0");
        }else
        {
            ReAward_Img_HB.gameObject.SetActive(false);
            ReAward_Img_Unknow.gameObject.SetActive(false);
            ReAward_Img_RMB.gameObject.SetActive(true);
            // Cash amounts are divided by 10000 and shown in yuan with fewer decimals as they
            // grow: 20000 shows "2元", 3000 shows "0.3元" and 500 shows "0.05元".
            if (currentReAward.ReAward_Num>=10000)
            {
                ReAward_RMB.text = (currentReAward.ReAward_Num/10000f).ToString("0") + "元";
            }else if (currentReAward.ReAward_Num >= 1000)
            {
                ReAward_RMB.text = (currentReAward.ReAward_Num / 10000f).ToString("f1") + "元";
            }else
            {
                ReAward_RMB.text = (currentReAward.ReAward_Num / 10000f).ToString("f2") + "元";
            }
        }

        Fish_TXT_00.text = GameManagerData.gameSave.Ident_DIC[ID].Ident_Nums[0].ToString() + "/" + GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[0].ToString();
        Fish_TXT_01.text = GameManagerData.gameSave.Ident_DIC[ID].Ident_Nums[1].ToString() + "/" + GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[1].ToString();
        Fish_TXT_02.text = GameManagerData.gameSave.Ident_DIC[ID].Ident_Nums[2].ToString() + "/" + GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[2].ToString();
        Fish_Bar_00.fillAmount = GameManagerData.gameSave.Ident_DIC[ID].Ident_Nums[0] / GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[0];
        Fish_Bar_01.fillAmount = GameManagerData.gameSave.Ident_DIC[ID].Ident_Nums[1] / GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[1];
        Fish_Bar_02.fillAmount = GameManagerData.gameSave.Ident_DIC[ID].Ident_Nums[2] / GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[2];
        // The card is claimable only when each of the three saved counts equals its target
        // exactly; otherwise the go-finish button is shown.
        if (GameManagerData.gameSave.Ident_DIC[ID].Ident_Nums[0] == GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[0]
            && GameManagerData.gameSave.Ident_DIC[ID].Ident_Nums[1] == GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[1]
            && GameManagerData.gameSave.Ident_DIC[ID].Ident_Nums[2] == GameManager.Instance_.indent_Reward_Configs[ID].Fish_Num[2])
        {
            GoFinish.gameObject.SetActive(false) ;
            CanReceive.gameObject.SetActive(true);
            HaveToReceive.gameObject.SetActive(false);
            NoOpen.gameObject.SetActive(false);
        }
        else
        {
            GoFinish.gameObject.SetActive(true);
            CanReceive.gameObject.SetActive(false);
            HaveToReceive.gameObject.SetActive(false);
            NoOpen.gameObject.SetActive(false);
        }
    }
}
