/*
 * Manages one day card of the sign-in panel. InitValue sets the card from cashSign_Configs[Day_ID]
 * and the saved Sign_Day, greys out earlier days and registers today's unclaimed card with the
 * panel. Getreward switches the card to claimed and lifts its claimed mark above other UI with a
 * temporary Canvas. It then pays by type: red packets, a Pig amount or a WeChat withdrawal.
 * Remove_Canvas later removes that Canvas and re-enables the panel's close button.
 */
using EasyExcelGenerated;
using LL_Framework;
using Newtonsoft.Json;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class Singn_Prefabs : MonoBehaviour
{
    /// <summary>
    /// 奖励类型容器
    /// </summary>
    public Transform Type_Cash, Type_HB;
    /// <summary>
    /// 选择提示
    /// </summary>
    public Transform Chose_Hint;
    /// <summary>
    /// 已领取
    /// </summary>
    public Transform AlreadyGet;
    /// <summary>
    /// 现金第几天文本
    /// </summary>
    public Text Cash_DayTXT;
    /// <summary>
    /// 红包第几天文本
    /// </summary>
    public Text HB_DayTXT;
    public Singn_Panel singn_Panel;
    /// <summary>
    /// 最大面额
    /// </summary>
    public Text TheMaxMoney;
    public Animator Ani;
    public Transform Cash_plate;
    public Transform Black_Mask;
    CashSign_Config cashSign_Config;
    public int Day_id;

    public void InitValue(int Day_ID, Singn_Panel singn_)
    {
        this.Day_id = Day_ID;
        singn_Panel = singn_;
        cashSign_Config = GameManager.Instance_.cashSign_Configs[Day_ID];
        // Days before Sign_Day are already claimed. The day equal to Sign_Day is today's, and it
        // becomes the panel's Today_SignReward only while today's reward is unclaimed.
        if (Day_ID < GameManagerData.gameSave.Sign_Day)
        {
            
            Ani.SetBool("AlreadyLock",true);
            AlreadyGet.gameObject.SetActive(true);
            this.Black_Mask.gameObject.SetActive(true);
            TheMaxMoney.transform.parent.gameObject.SetActive(false);
            Cash_plate.gameObject.SetActive(false);
        }
        if (Day_ID == GameManagerData.gameSave.Sign_Day && !GameManagerData.gameSave.IsGetSignReward)
        {
            singn_Panel.Today_SignReward = this;
            Chose_Hint.gameObject.SetActive(true);
        }   
        // Types 1 and 2 share the cash layout; type 0 uses the red-packet layout.
        if (cashSign_Config.Type == 0)
        {
            Type_HB.gameObject.SetActive(true);
            HB_DayTXT.text = string.Format("第{0}天", Day_ID + 1);
        }
        else if (cashSign_Config.Type == 1)
        {
            Type_Cash.gameObject.SetActive(true);
            Cash_DayTXT.text = string.Format("第{0}天", Day_ID + 1);
            TheMaxMoney.text = cashSign_Config.DayDes;
            
        }
        else if (cashSign_Config.Type == 2)
        {
            Type_Cash.gameObject.SetActive(true);
            Cash_DayTXT.text = string.Format("第{0}天", Day_ID + 1);
            TheMaxMoney.text = cashSign_Config.DayDes;
        }
    }
    public void Getreward()
    {
        Ani.SetBool("IsShow",true);
        Chose_Hint.gameObject.SetActive(false);
        AlreadyGet.gameObject.SetActive(true);
        Cash_plate.gameObject.SetActive(false);
        // Override sorting at order 52 draws the claimed mark above other canvases until
        // Remove_Canvas destroys it.
        AlreadyGet.gameObject.AddComponent<Canvas>();
        AlreadyGet.gameObject.GetComponent<Canvas>().overrideSorting = true;
        AlreadyGet.gameObject.GetComponent<Canvas>().sortingOrder = 52;
        TheMaxMoney.transform.parent.gameObject.SetActive(false);
        singn_Panel.Differ_Method();
        if (cashSign_Config.Type == 0)
        {
            // The type 0 amount comes from Calculate_Money, while type 1 uses the day's configured
            // Num truncated to an int.
            float Temp_Award = GameManager.Instance_.Calculate_Money();
            GameManager.Instance_.Add_HB(Temp_Award,true);
            GameManager.Instance_.Fly_Pop(Fly_Type.HB, transform.position, Vector2.zero);
            GameManager.Instance_.Img_ShowTXT("+"+Temp_Award.ToString(),1);
        }
        else if (cashSign_Config.Type == 1)
        {
            int Temp_Award = (int)GameManager.Instance_.cashSign_Configs[Day_id].Num;
            GameManager.Instance_.Add_Pig(Temp_Award);
            GameManager.Instance_.Fly_Pop(Fly_Type.Pig, transform.position, Vector2.zero);
            GameManager.Instance_.Img_ShowTXT("+" + Temp_Award.ToString(), 3);
        }
        else if(cashSign_Config.Type == 2)
        {
            // Type 2 uses the fixed withdrawal key shown here rather than the day's Num.
            VoucherWithdraw("SignCash03_1");
        }
     
    }
    /// <summary>
    /// 当动画播放完毕之后取消遮挡的Canvas
    /// </summary>
    public void Remove_Canvas()
    {
        Destroy(AlreadyGet.gameObject.GetComponent<Canvas>());
        singn_Panel.CloseBtn.interactable = true;
    }

    public void Withdraw(string pushKey, System.Action<string> PushState)
    {
        // In the Windows editor the callback gets "1" at once, so the success path runs without
        // calling WeChatContral.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            PushState("1");
        }
        else
        {
            WeChatContral.Instance.Withdraw(pushKey, PushState);
        }

        
    }
    /// <summary>
    /// 正式微信提现
    /// </summary>
    /// <param name="currKey"></param>
    private void VoucherWithdraw(string currKey)
    {
        Withdraw(currKey, (v) =>
        {
            // A result of "1" means success and records 0.3. Any other reply is checked for error
            // codes, 402 or 209 before 214, and an empty reply shows no message.
            if (v == "1")
            {
                Debug.LogError(currKey);
                GameManager.Instance_.TxT_Show("提现成功，请留意微信信息！", false);
                GameManager.Instance_.TureMoneyCash_RecordTXT(0.3f, "红包");

            }
            else if (v.Contains("402") || v.Contains("209"))
            {
                GameManager.Instance_.TxT_Show("该额度只能提现1次!", false);
            }
            else if (v.Contains("214"))
            {
                GameManager.Instance_.TxT_Show("提现过于频繁，请稍后再试！", false);
            }
            else
            {
                if (v != "")
                {
                    GameManager.Instance_.TxT_Show("提现失败！", false);
                }
            }
        });
    }
}
