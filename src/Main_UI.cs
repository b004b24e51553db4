/*
 * Runs the main game screen's display. Start attaches each button to the popup it opens through
 * UIManager and fills the currency, level and piggy-bank text from GameManagerData.gameSave and
 * PiggyBankData. It also subscribes to WeChat avatar and name streams. Update runs up to four
 * separate timers each frame: the 59-second reward-video cooldown, the double-income timer, the
 * fast-fishing timer and the forced red-packet timer. Active_Double, Start_FishBoom, FishBoom_Anim
 * and Reset_Qiangtan_Times start these timers, and the Refresh methods redraw parts of the screen.
 * Double_T1, Double_T2 and Double_Btn.enabled are changed both by Double_Btn's ad callback and by
 * Update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LL_Framework;
using UniRx;
using UI;

public class Main_UI : LL_MethodManager
{
    public Image Head;
    public String User_Name;
    [Header("Up_Panel")]
    public Text GameCion_txt;               //主界面金币显示
    public Text HB_txt;               //主界面红包显示
    public Text RMB_txt;              //主界面人民币显示
    public Text Pig_txt;             


    public Transform HB_Icon, RMB_Icon, GAME_Icon;
                            //显示位置
    public double Current_HB;               //当前红包数量
    public double Current_RMB;              //当前人民币数量
    public double Current_Game;              //当前游戏币数量
    public double Current_Pig;                    //当前猪猪银行中游戏币数量


    public Button HB_Btn;                  //红包按钮
    public Button RMB_Btn;                  //人民币按钮

    public Button Map_Btn;                  //地图按钮
    public Button Pig_Btn;                  //猪猪银行
    public Button Head_portrait_Btn;        //头像按钮





    [Header("Mid_Panel")]
    public Image Boom_Bar;                  //宝箱UI图
    public Button Indent_Btn;              //订单按钮
    public Transform FishBoom;          //快速钓鱼

    /// <summary>
    /// Full fast-fishing duration in seconds. Start_FishBoom copies it into Temp_Times, and Update
    /// divides the time left by it, so Boom_Bar drains from 1 to 0.
    /// </summary>
    float Times_FishBoom = 45;            //快速钓鱼时间  45秒
    public float Temp_Times;

    public RectTransform Indent_UI;        //订单UI
    [Header("Down_Panel")]
    public Button Aquarium_Btn;            //废品收购
    public Button Singn_Btn;               //签到按钮
    public Transform Hint;


    public Button Double_Btn;              //加倍金币
    /// <summary>
    /// Seconds of double income left. Each Active_Double call adds 600, so two calls before it
    /// expires give 1200.
    /// </summary>
    private float Double_Times;            //加倍金币的持续时间   十分钟



    float DoubleTempTimes = 600;                //十分钟
    public Text Double_Times_TXT;           //此时时间的显示

    //左侧显示Extra Rod
    public Text Next_Rod_LV_TXT;


    public Image Next_Rod_Img;



    //订单显示

    //图片
    public Image Indent_Fish_IMG_00;
    public Image Indent_Fish_IMG_01;
    public Image Indent_Fish_IMG_02;

    //订单数量
    public Text Indent_Num_TXT_00;
    public Text Indent_Num_TXT_01;
    public Text Indent_Num_TXT_02;

    //增加收益时间
    public Text Double_T1;
    /// <summary>
    /// Cooldown in seconds before Double_Btn works again. It starts at 59, so on load the button
    /// stays disabled while Update counts down.
    /// </summary>
    public float Temp_GetHb_Times = 59;
    public Transform Double_T2;


    //宝箱
    public Animator FishBoom_Coming;
    public Transform FishBoom_BeQuickly;
    public ParticleSystem FishBoom_Bar;
    public Transform CanCash;
    public double Pays;


    public RectTransform index_3;//体力页

    public Button Task_Btn;
    public Transform Task_Hint;

    public Text Lv_text;


    public Button GM_Btn;
    public Transform gm_ui;
    bool IsShow;

    public Button Add_Btn;


    /// <summary>
    /// Seconds until the forced red-packet popup. While this is positive, Update counts it down and
    /// calls Qiangzhi_HB when it reaches zero. Reset_Qiangtan_Times sets it again.
    /// </summary>
    public float Qiangtan_HB;

    public Text New_Content;
    public Text New_Money;
    public Image Loading_Img;

    public void Start()
    {
        Double_Btn.enabled = false;
        // From maximum level 30 upward, the task button and the parent of Loading_Img (the
        // mid-screen level reward) are hidden.
        if (GameManagerData.gameSave.Current_Level_Max >= 30)
        {
            Task_Btn.gameObject.SetActive(false);
            Loading_Img.transform.parent.gameObject.SetActive(false);
        }

        GM_Btn.onClick.AddListener(() =>
        {
            // Each click switches the GM panel between two local X positions with a half-second
            // tween.
            IsShow = !IsShow;
            if (IsShow)
                gm_ui.transform.DOLocalMoveX(255.26f, 0.5f);
            else
                gm_ui.transform.DOLocalMoveX(464.86f, 0.5f);
        });
        // Player_Level is stored counting from zero, so level 0 is shown as 1.
        Lv_text.text = (GameManagerData.gameSave.Player_Level + 1).ToString("0");

        Task_Btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<Task_Panel>(UIType.PopUp, "Task_Panel");
        });

        Pig_txt.text = PiggyBankData.Instance.pigData.deposit.ToString();
        Pig_Btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<PiggyBankUI>(UIType.PopUp, "PiggyBankUI");
        });


        Aquarium_Btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<Aquarium_Panel>(UIType.PopUp, "Aquarium_Panel");
        });
        Refresh_Add_Btn();


        Double_Btn.onClick.AddListener(() =>
        {
            // The reward is granted only in the ad's success callback. It counts and reports the
            // view, opens the award popup and restarts the 59-second cooldown with the button
            // disabled. Double_T1 is shown and Double_T2 hidden until Update reaches zero again.
            ControlsBase<AdControl>.Instance.ShowRwAd("countdown_hb_video", delegate ()
            {
                GameManagerData.gameSave.Time_Temp_Num++;
                ControlsBase<AdControl>.Instance.TimesPoint("countdown_get", GameManagerData.gameSave.Time_Temp_Num.ToString("0"));
                Double_T1.gameObject.SetActive(true);
                Double_T2.gameObject.SetActive(false);
                UIManager.Instance.ShowPopUp<HB_Award_Panel>(UIType.PopUp, "4", "HB_Award_Panel");

                Temp_GetHb_Times = 59;
                Double_Btn.enabled = false;
            }, null, null);
        });


        Singn_Btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<Singn_Panel>(UIType.PopUp, "Singn_Panel");
        });


        Show_FishBoom_Value();                 //显示快速钓鱼的数值


        Head_portrait_Btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<PlayerSetting_Panel>(UIType.PopUp, "PlayerSetting_Panel");
        });



        Map_Btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<Map_Panel>(UIType.PopUp, "Map_Panel");

        });

        RMB_Btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<RMB_Cash_Panel>(UIType.PopUp, "RMB_Cash_Panel");
        });


        HB_Btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<HB_Withdraw_Panel>(UIType.PopUp, "HB_Withdraw_Panel");
        });

        InitValue();

        RefreshHint();

        WX_Login();
    }


    public void WX_Login()
    {
        // A non-null sprite replaces the head image, and null leaves it unchanged. The success or
        // failure toast appears only when UIManager already holds at least one UI, so values that
        // arrive earlier update quietly.
        WeChatContral.Instance.UserUrl_sprite.Subscribe(a =>
        {

            Debug.Log(a+ "微信" + UIManager.Instance.allUIs.Count);
            if (a != null)
            {
                if (UIManager.Instance.allUIs.Count > 0)
                {
                    GameManager.Instance_.TxT_Show("微信授权成功", false);
                }
                
                Head.sprite = a;
            }      
            else
            { if (UIManager.Instance.allUIs.Count > 0)
                {
                    GameManager.Instance_.TxT_Show("微信授权失败", false);
                }
                
            }
        });

        // Null leaves User_Name as it was. PlayerSetting_Panel shows a default name while
        // User_Name is empty.
        WeChatContral.Instance.UserName.Subscribe(a =>
        {

            Debug.Log(a + "微信" + UIManager.Instance.allUIs.Count);
            if (a != null)
            {
                if (UIManager.Instance.allUIs.Count > 0)
                {
                    GameManager.Instance_.TxT_Show("微信授权成功", false);
                }
               
                User_Name = a;
            }
            else
            { if (UIManager.Instance.allUIs.Count > 0)
                {
                    GameManager.Instance_.TxT_Show("微信授权失败", false);
                }
                
            }
        });



    }



    /// <summary>
    /// Update clears Is_Double_Income and hides the timer text again when Double_Times runs out.
    /// </summary>
    public void Active_Double()
    {
        GameManager.Instance_.Is_Double_Income = true;
        Double_Times += DoubleTempTimes;
        Double_Times_TXT.transform.parent.gameObject.SetActive(true);
    }


    public void RefreshHint()
    {
        if (GameManagerData.gameSave.IsGetSignReward == true)
        {
            Hint.gameObject.SetActive(false);
        }
        else
            Hint.gameObject.SetActive(true);
    }



    public void Refresh_Add_Btn()
    {
        Next_Rod_LV_TXT.text = GameManagerData.gameSave.Current_Level_Min.ToString();

        // Current_Level_Min is used both as the label and as the image file name; for example,
        // level 7 loads "Images/鱼大小/7".
        Texture2D texture2D = Resources.Load<Texture2D>("Images/鱼大小/" + GameManagerData.gameSave.Current_Level_Min.ToString());
        Next_Rod_Img.sprite = LoadTex2D("Images/鱼大小/" + GameManagerData.gameSave.Current_Level_Min.ToString());
        Next_Rod_Img.rectTransform.sizeDelta = GetTex2D_Width_Height(texture2D, 125.49f, 68.825f, false);
    }

    /// <summary>
    /// 主界面中部显示
    /// </summary>
    /// <param name="Level"></param>
    public void Refresh_MidUI(int Level)
    {
        // Levels above 30 are shifted back by 30 for the reward amount and the image, while the
        // text keeps the real level. Level 42 uses 12 but still shows LV.42, and level 30 stays
        // 30.
        int Value = Level;
        if (Level > 30)
        {
            Value -= 30;
        }
        New_Content.text = string.Format("达到<color=#FEDC47>LV.{0}</color>可领", Level);
        New_Money.text = GameManager.Instance_.Calculation_Award_FishLevel(Value).ToString("0");


        Texture2D texture2D = Resources.Load<Texture2D>("Images/鱼大小/" + Value.ToString());
        Loading_Img.sprite = LoadTex2D("Images/鱼大小/" + Value.ToString());
        Loading_Img.rectTransform.sizeDelta = GetTex2D_Width_Height(texture2D, 51.62f, 38.89f, false);
    }


    #region 更新UI主界面

    private void Update()
    {

        //播放计时方法

        if (Temp_GetHb_Times > 0)
        {
            Temp_GetHb_Times -= Time.deltaTime;
            string Temp_s;
            // Values below 10 are padded to two digits, so 7.3 shows as "00:07". Larger values are
            // rounded, so 45.6 shows as "00:46".
            if (Temp_GetHb_Times < 10)
            {
                Temp_s = Temp_GetHb_Times.ToString("00");
            }
            else
            {
                Temp_s = Temp_GetHb_Times.ToString("0");
            }


            // At zero the timer is clamped, the countdown is swapped for the claim prompt and the
            // button is enabled. The outer check then stops ticking until the ad callback sets the
            // timer back to 59.
            if (Temp_GetHb_Times <= 0)
            {
                Temp_GetHb_Times = 0;
                Double_T1.gameObject.SetActive(false);
                Double_T2.gameObject.SetActive(true);
                Double_Btn.enabled = true;

            }


            Double_T1.text = string.Format("00:{0}", Temp_s);

        }



        //加倍方法

        if (Double_Times > 0)
        {
            Double_Times -= Time.deltaTime;
            Double_Times_TXT.text = Return_CountDown(Double_Times, 0);
            // At expiry double income ends and the reward countdown text is shown again, or its
            // claim prompt if the countdown has already run out.
            if (Double_Times <= 0)
            {
                Double_Times_TXT.transform.parent.gameObject.SetActive(false);
                GameManager.Instance_.Is_Double_Income = false;
                Double_Times = 0;
                Double_T1.gameObject.SetActive(Temp_GetHb_Times > 0);
                Double_T2.gameObject.SetActive(Temp_GetHb_Times <= 0);
            }
        }
        //发射鱼雷计时
        if (GameManager.Instance_.Fish_Booming)
        {
            // This runs only while Fish_Booming is set. At zero it clears the flag so the block
            // stops, triggers Fish_Boom_Method_One and hides FishBoom_BeQuickly.
            Temp_Times -= Time.deltaTime;
            Boom_Bar.fillAmount = Temp_Times / Times_FishBoom;
            if (Temp_Times <= 0)
            {
                GameManager.Instance_.Fish_Booming = false;
                GameManager.Instance_.Fish_Boom_Method_One();
                FishBoom_BeQuickly.gameObject.SetActive(false);
            }
        }

        if (Qiangtan_HB > 0)
        {
            Qiangtan_HB -= Time.deltaTime;
            if (Qiangtan_HB <= 0)
            {
                // Clamping to zero makes the outer check fail afterwards, so each arming requests
                // the popup once.
                Qiangtan_HB = 0;
                Qiangzhi_HB();
            }
        }

    }
    #endregion

    #region 宝箱方法


    public void Start_FishBoom()
    {
        // On the first run only, the flag is cleared, the popup root is scaled to zero and
        // Guide_Two is shown as a fixed UI.
        if (GameManagerData.gameSave.FirstFishComing)
        {
            GameManagerData.gameSave.FirstFishComing = false;
            GameManager.Instance_.iRoot.popupRoot.localScale = Vector3.zero;
            UIManager.Instance.ShowPopUp<Guide_Two>(UIType.Fixed, "A", "Guide_Two");
        }
        FishBoom_Coming.SetBool("IsShow", true);
        // This refills the timer to 45, but Update only drains it while GameManager's Fish_Booming
        // is true.
        Temp_Times = Times_FishBoom;

    }


    public void FishBoom_Anim()
    {
        FishBoom_Coming.SetBool("IsShow", false);
        // The arrival animation is hidden and FishBoom_BeQuickly is shown. Update hides it again
        // when Temp_Times runs out.
        FishBoom_BeQuickly.gameObject.SetActive(true);
    }


    public void Show_FishBoom_Value()
    {

        // The fill is the ratio of the saved fast-fishing count to GameManager's Limit_FishBoom.
        Boom_Bar.fillAmount = GameManagerData.gameSave.FishBoom_Number / GameManager.Instance_.Limit_FishBoom;
    }

    #endregion

    #region UI 隐藏


    public void InitValue()
    {
        HB_txt.text = GameManagerData.gameSave.HB_Cion.ToString("0");


        // Amounts above 10000 are shown in units of 10000 with three decimals plus a suffix, so
        // 25000 becomes "2.500". Smaller amounts, including exactly 10000, use two decimals, so
        // 56.5 becomes "56.50".
        if (GameManagerData.gameSave.RMB_Cion > 10000)
        {
            RMB_txt.text = (GameManagerData.gameSave.RMB_Cion / 10000).ToString("f3") + "<size=20>元</size>";
        }
        else
        {
            RMB_txt.text = GameManagerData.gameSave.RMB_Cion.ToString("f2");
        }


        // These fields mirror the saved values. Current_Game is not set here.
        Current_HB = GameManagerData.gameSave.HB_Cion;
        Current_RMB = GameManagerData.gameSave.RMB_Cion;
        Current_Pig = PiggyBankData.Instance.pigData.deposit;
    }

    #endregion

    #region 红包
    public void Qiangzhi_HB()
    {
        // No popup appears while the guide is unfinished or either guide flag is on. Qiangtan_HB
        // then stays at zero until Reset_Qiangtan_Times runs.
        if (GameManagerData.gameSave.FinishGuide == false || GameManager.Instance_.Play_Guide == true || GameManager.Instance_.play_Guide_B == true)
        {
            return;
        }
        UIManager.Instance.ShowPopip_Queue_LL<HB_Panel>(UIType.PopUp, "HB_Panel", "1");
    }



    public void Reset_Qiangtan_Times()
    {
        // The delay comes from GameManager's No_HB_Show_Time.
        Qiangtan_HB = GameManager.Instance_.No_HB_Show_Time;
    }
    #endregion


}
