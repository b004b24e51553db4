/*
 * Runs the main fishing-and-merge scene as a single MonoBehaviour that other code reaches through
 * Instance_. Awake loads the spreadsheet configs and the save. Start then rebuilds the bag,
 * restores and tops up pond fish, creates the first aquarium order, handles offline time and opens
 * the guide or splash. Gameplay callbacks come back here to place bag items, count order and task
 * progress, run auto-merge and the merge hint, start the fish surge and work out red packet and
 * order rewards. Most methods read and write GameManagerData.gameSave directly, so the order of
 * calls that touch it matters. Panel_Queue_Control and Show_Save_POP keep a priority list of
 * waiting panels and open one only while POP_Show_Num is zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EasyExcelGenerated;
using LL_Framework;
using Newtonsoft.Json;
using Obi;
using SimpleJSON;
using Spine.Unity;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UniRx;
using EasyExcel;
using static GameGlobalData;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using static LevelUpInfo;
using static UI.PiggyBankUI;
public class GameManager : LL_MethodManager
{
    /// <summary>
    /// Set in Awake; lambdas and several methods below reach scene state through this field rather
    /// than through this.
    /// </summary>
    public static GameManager Instance_;
    public bool Is_Double_Income = false;//是否是翻倍收益
    /// <summary>
    /// Surge target: Add_FishBoom compares the saved FishBoom_Number with it, so with 100 and the
    /// default one point per call the surge starts on the hundredth accepted call.
    /// </summary>
    public float Limit_FishBoom = 100; //鱼潮触发上限
    /// <summary>
    /// Set when a surge starts; while it is true Add_FishBoom ignores every further point.
    /// </summary>
    public bool Fish_Booming; //是否鱼潮中

    [Header("UI层")] public Main_UI Main_ui;
    public Aquarium_Panel aquarium_panel;
    public Knapsack knapsack;
    public Guide_Panel guide_Panel;
    public Pond_Control pond_Control;
    public Pop_Up_Panel pop_Up_Panel;
    public WithdrawRecordUI withdrawRecordUI;
    public HB_Panel hB_Panel;
    public Map_Panel map_Panel;

    /// <summary>
    /// 提现目标金额
    /// </summary>
    public float CurrentAim_Money = 0.3f;

    /// <summary>
    /// 游戏整体速度
    /// </summary>
    public float Game_Speed_Multiple_ = 1;

    /// <summary>
    /// The two surge methods retune every entry together, setting animation speed, fishing timers
    /// and the incoming-fish effect on each controller.
    /// </summary>
    public List<PlayerControl> playerControls; //玩家控制器储存
    /// <summary>
    /// Start shrinks its popupRoot to zero scale before opening the guide panel on a run where the
    /// guide is unfinished.
    /// </summary>
    public UIRoot iRoot;

    /// <summary>
    /// 钓鱼相关
    /// </summary>
    [HideInInspector] public Dictionary<int, int> BoxList = new Dictionary<int, int>()
    {
        { 0, 1 },
        { 1, 0 },
        { 2, 0 },
        { 3, 0 },
        { 4, 0 },
        { 5, 0 },
        { 6, 0 },
        { 7, 0 },
        { 8, 0 },
        { 9, 0 },
        { 10, 0 },
        { 11, 0 },
        { 12, 0 },
        { 13, 0 },
        { 14, 0 },
        { 15, 0 }
    };//已拥有物品和等级列表

    /// <summary>
    /// 提现金额ui表
    /// </summary>
    public float[] NewCashContent = { 0.3f, 0.4f, 0.5f, 1f, 10f, 100f };

    /// <summary>
    /// 提现次数组
    /// </summary>
    public int[] Toggle_Cash_Times = { 5, 5, 3, 1, 1, 1 };

    /// <summary>
    /// 提现状态表
    /// </summary>
    public Dictionary<int, int> MoneyDic = new Dictionary<int, int>()
    {
        { 0, 1 },
        { 1, 1 },
        { 2, 1 },
        { 3, 1 },
        { 4, 1 },
        { 5, 1 },
    };
    
    /// <summary>
    /// 玩家状态值：时间、场景
    /// </summary>
    public int SenceID;

    /// <summary>
    /// 鱼相关参数
    /// </summary>
    public int Fish_Param = 1;

    public int Rod_Param = 1;

    public float Times_Online_Limit = 120;//离线收益时间
    /// <summary>
    /// Filled in Start from the current time minus the saved last login time; its whole minutes
    /// drive the offline fish refill.
    /// </summary>
    public TimeSpan timeSpan; //计算游戏离线时间差值

    /// <summary>
    /// Index is a fish level minus one and the value is a zero-based fish id; Add_Task_FishNum and
    /// Relieve_Limit_Level add one back before comparing with the 1-based ids stored in orders.
    /// </summary>
    public List<int> Fish_ID_Map = new List<int>(); //地图资源与鱼对应
    public int Struggle_Fishs = 0; //当前场景鱼挣扎个数

//引导数据；
    public bool Play_Guide = false; //是否播放过引导
    public bool play_Guide_B = false; //剧情是否播放完毕
    [Header("音频")] public AudioClip[] AudioClipArray; //鱼缸音频
    public AudioManager audioManager;
    public Dictionary<string, AudioClip> SongData_DIC = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Load must run before Init_Configs_Data pulls the lists out of it; Awake keeps that order.
    /// </summary>
    [HideInInspector] public readonly EEDataManager _eeDataManager = new EEDataManager();

    /// <summary>
    /// The three Config_MainS lists are value bands that Calculate_Money scans; each row gives a
    /// range and the coefficient that applies inside it.
    /// </summary>
    [HideInInspector] public List<Config_MainS_RewardNum> config_MainS_RewardNums;
    [HideInInspector] public List<Config_MainS_VideoNum> config_MainS_VideoNums;
    [HideInInspector] public List<Config_MainS_RedNum> config_MainS_RedNums;
    [HideInInspector] public List<All_Fish_Config> all_Fish_Configs;
    [HideInInspector] public List<Map_Config> map_Configs;
    [HideInInspector] public List<Fish_Level_Reward> fish_Level_Rewards;
    /// <summary>
    /// Rows 0 to 29 become the fish, rod and rod-level tasks in groups of ten, and rows from 30 on
    /// become piggy-bank tasks; Calculation_Pig_Award reads rows 30 and 31 for its fixed amount and
    /// thresholds.
    /// </summary>
    [HideInInspector] public List<HB_Task_Config> hB_Task_Configs;
    [HideInInspector] public List<CashSign_Config> cashSign_Configs;
    [HideInInspector] public List<Level_EXP_Config> level_EXP_Configs;
    [HideInInspector] public List<Pig_Coefficient_Config> pig_Coefficient_Configs;
    [HideInInspector] public List<RMB_Config> rMB_Configs;
    [HideInInspector] public List<FishRod_Pay> fishRod_Pays;
    [HideInInspector] public List<Fishing_rod_Config> fishing_Rod_Configs;
    [HideInInspector] public List<Player_Config> player_Configs;
    [HideInInspector] public List<Fish_Talk_Config> fish_Talk_Configs;
    [HideInInspector] public List<Fish_Left_Config> fish_Left_Configs; //鱼缸二吾专属配置
    /// <summary>
    /// Row index equals the order id; row 3 also supplies the budget thresholds and multipliers
    /// used for every order and fish-level reward past the fixed ones.
    /// </summary>
    [HideInInspector] public List<Indent_Reward_Config> indent_Reward_Configs;
    [HideInInspector] public List<Dummy_Name_Config> dummy_Name_Configs;

    /// <summary>
    /// 服务器数据/发送事件表
    /// </summary>
    public Dictionary<int, bool> SendEventSign = new Dictionary<int, bool>()
    {
        { 1, false },
        { 2, false },
        { 3, false },
        { 4, false },
        { 5, false },
    };//发送事件Flag

    /// <summary>
    /// 播放视频形式控制参数
    /// </summary>
    [HideInInspector]public float No_HB_Show_Time = 60;//未创建红包时每多少秒可以出视频

    [HideInInspector] public float Fish_IMG_Num = 2;//鱼视频/图标轮询 
    [HideInInspector] public float NO_Fish_IMG_Num = 2;//未创建鱼视频或开屏方式 图/频1
    [HideInInspector] public float NO_Fish_ALLVideo_Num = 4;//未创建鱼视频或开屏方式 3
    [HideInInspector] public float NO_Fish_Video_Num = 6;//未创建鱼视频或开屏方式 视频
    /// <summary>
    /// 背包视频 图/频1
    /// </summary>
    [HideInInspector]public float NO_Box_IMG_Num = 2;
    [HideInInspector] public float Bottle_IMG_Num = 2;//未领取漂流瓶
    [HideInInspector] public float NO_Bottle_IMG_Num = 2;//拉取漂流瓶视频
    [HideInInspector] public float NO_RodLevel_IMG_Num = 2;//升级鱼竿视频/图标
    [HideInInspector] public float Close_Task_IMG_Num = 2;//点击关闭任务面板后显示 图/频1
    [HideInInspector] public float Close_Pig_IMG_Num = 2;//点击关闭存钱罐面板后显示 图/频1
    [HideInInspector] public float Close_Sign_IMG_Num = 2;//关闭签到面板后显示 图/频1
    [HideInInspector] public float Close_HBCash_IMG_Num = 2;//关闭红包提现后显示 图
    [HideInInspector] public float Close_RMBCash_IMG_Num = 2;//关闭大额提现后显示 图

    public int Limit_Min_Fish_Num = 2; //限制水中最低数量

    /// <summary>
    /// Counts down once from 0.6 in Update; when it reaches zero it is reloaded with 60 and
    /// CanAwake_ turns on.
    /// </summary>
    float AwakeTimes = 0.6f;

    /// <summary>
    /// Gates the wake-up red packet in OnApplicationFocus, which clears it after use; Update then
    /// counts the reloaded 60 seconds down and sets it again.
    /// </summary>
    public bool CanAwake_ = false;

    /// <summary>
    /// Cleared after the idle hint points at the add button, so Update shows that hint at most once
    /// while it stays false.
    /// </summary>
    public bool CanShowFiger = true; //是否可以显示可前进手势

    public Task_Panel task_Panel; //任务界面

    /// <summary>
    /// Reloaded with 60 when the countdown ends, or when it is found at zero or below while
    /// IsShowTask is nonzero.
    /// </summary>
    public float Tanchu_Task_Times = 60f;

    /// <summary>
    /// When positive, Update counts it down and sets CanGetPigFish again on reaching zero;
    /// Awake_Method clears that flag while the guide is unfinished.
    /// </summary>
    public float Guide_Times = 0;
    public bool CanGetPigFish = true; //当前是否可获取鱼

    /// <summary>
    /// Static, so it is not tied to this component; Update resets it to 0 when the 60-second window
    /// in Tanchu_Task_Times ends.
    /// </summary>
    static int IsShowTask = 0; //是否显示任务弹窗
    public int Guide_Point_Num = 0;
    public bool Is_Guide_Point_Fish = false;//是否指的是鱼

    /// <summary>
    /// 支付消耗
    /// </summary>
    double Pays = 0;

    /// <summary>
    /// 下一关与当前等级差值
    /// </summary>
    public int differ_Level = 5;

    /// <summary>
    /// 自动合成
    /// </summary>
    /// 指的是具体物体对象
    public Transform AutoMoveTrans;
    /// <summary>
    /// 指的是等级
    /// </summary>
    public int AutoLevel = 0;

    /// <summary>
    /// 物品在存储表对应ID
    /// </summary>
    int AutoID;

    /// <summary>
    /// 是否合成中
    /// </summary>
    public bool IsCompounding = false;

    /// <summary>
    /// 是否正在移动
    /// </summary>
    public bool Is_Moving;

    /// <summary>
    /// 是否自动合成中
    /// </summary>
    public bool Auto_Ing = false;

    /// <summary>
    /// 引导
    /// </summary>
    int GuideID;

    /// <summary>
    /// Item the merge hint currently starts from; null means Guide_Compound still has to pick an
    /// anchor.
    /// </summary>
    public Transform GuideMoveTrans;
    /// <summary>
    /// Seconds of idle time since the last hint; Update acts once it reaches 10.
    /// </summary>
    public float Times_Guide;

    /// <summary>
    /// 下个鱼竿升级红包出现上限
    /// 超出上限转为奖券
    /// </summary>
    public int Back_HB_Limit = 3;    //背包有几个红包
    /// <summary>
    /// Random_HB compares it with Back_HB_Limit; once it is not below the limit, no red packet is
    /// placed in the bag.
    /// </summary>
    public int BackBag_HB_Num = 0; //背包当前红包数量

    /// <summary>
    /// Runs after Awake, so configs and the save are already loaded. The bag is rebuilt from the
    /// save before offline fish are added, saved pond fish load in a coroutine, and missing pond
    /// fish are produced at once in the same frame.
    /// </summary>
    void Start()
    {
        //游戏开始先判断初始化广告
        if (!GameManagerData.gameSave.IsGetEcpm)
        {
            // Until Refresh_Ecmp has fetched a real value and set IsGetEcpm, a default of 50 feeds
            // the red packet formula in Calculate_Money.
            GameManagerData.gameSave.Ecmp_value = 50;
        }

        // Ten seconds after start, each named ad placement is passed once to ShowCallBackParam.
        Observable.Timer(TimeSpan.FromSeconds(10)).Subscribe(_ =>
        {
            //预加载广告
            AdControl.Instance.ShowCallBackParam("fishing_hb_half");
            AdControl.Instance.ShowCallBackParam("fishing_hb_close_half");
            AdControl.Instance.ShowCallBackParam("fishing_hb_close_int");
            AdControl.Instance.ShowCallBackParam("fishing_hb_close_video");
            AdControl.Instance.ShowCallBackParam("box_hb_close_half");
            //浮标
            AdControl.Instance.ShowCallBackParam("float_hb_half");
            AdControl.Instance.ShowCallBackParam("float_hb_close_half");
            AdControl.Instance.ShowCallBackParam("fishrod_hb_close_half");
            //任务广告
            AdControl.Instance.ShowCallBackParam("task_half");

            AdControl.Instance.ShowCallBackParam("cqg_half");
            AdControl.Instance.ShowCallBackParam("qd_half");
            AdControl.Instance.ShowCallBackParam("tx_half");
            AdControl.Instance.ShowCallBackParam("cash_half");
            AdControl.Instance.ShowCallBackParam("fishing_hb_video");
        });


        //现金池系统控制
        IsCanCashHB();

        for (int i = 0; i < map_Configs.Count; i++)
        {
            for (int j = 0; j < map_Configs[i].Aquarium_Type.Length; j++)
            {
                // Example: maps listing 2, 1 and then 3 produce entries 1, 0, 2 in that order, so
                // fish level 3 maps to zero-based id 2.
                Fish_ID_Map.Add(map_Configs[i].Aquarium_Type[j] - 1);
            }
        }
        
        // Recreates bag items and red packets from the saved slot values before anything else adds
        // to the bag.
        BoxControl_Method();
        //初始化微信相关
        WeChatContral.Instance.Init();
        //在初始化结束后拉取系数信息
        Get_Coefficient();

        // On the first run the two first-entry analytics points fire once and the flag is cleared;
        // no offline time is handled on that run.
        if (GameManagerData.gameSave.FirstEnterGame_Self)
        {
            GameManagerData.gameSave.FirstEnterGame_Self = false;
            AdControl.Instance.NumberPoint("FristEnterGameLoading");
            AdControl.Instance.NumberPoint("FirstEnterLoadingsuccess");
        }
        else
        {
            // The offline minutes refill the fish supply (up to 20) and, from 5 minutes on, run the
            // offline flow. A shorter gap shows sign-in instead, if it hasn't been claimed yet.
            timeSpan = Differ_Time(DateTime.Now, GameManagerData.gameSave.LastLoginTimes); //计算时间差值
            Debug.LogError(string.Format("相差时间：{0}  离线分钟：{1}", timeSpan, (int) timeSpan.TotalMinutes));
            knapsack.Add_Fish_Method((int) timeSpan.TotalMinutes, true); //离线补充鱼数量
            if (timeSpan.TotalMinutes >= 5)
            {
                Calculate_Times();
            }
            else
            {
                // Sign-in opens through the UIManager queue only when the guide is done and
                // today's sign-in reward is still unclaimed.
                if (GameManagerData.gameSave.FinishGuide && !GameManagerData.gameSave.IsGetSignReward)
                {
                    //签到
                    UIManager.Instance.ShowPopip_Queue_LL<Singn_Panel>(UIType.PopUp, "Singn_Panel");
                }
            }
        }
        Refresh_MainUI_NextRod(); //刷新升级鱼竿升级价格
        // One second later an unfinished guide hides the pop-up root by scaling it to zero and
        // opens the guide panel; AddTo ties the timer to this object's lifetime.
        Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            if (!GameManagerData.gameSave.FinishGuide)
            {
                iRoot.popupRoot.localScale = Vector3.zero;
                UIManager.Instance.ShowPopUp<Guide_Panel>(UIType.Fixed,"Guide_Panel");
            }
        }).AddTo(this);
        // The splash ad shows only to players who finished the guide, so a first run goes straight
        // into the guide.
        if (GameManagerData.gameSave.FinishGuide)
        {
            AdControl.Instance.ShowSplash();
            Debug.Log("看开屏广告");
        }

        Main_ui.Reset_Qiangtan_Times();
        // Receives Current_Level_Max plus one.
        Main_ui.Refresh_MidUI(GameManagerData.gameSave.Current_Level_Max + 1); //刷新底部条数据
        StartCoroutine(Loading_Fish_GameStart()); //开启鱼加载
        // Example: with Limit_Min_Fish_Num 2 and one saved pond fish, one more fish is produced
        // with argument Current_Level_Min - 1; none are produced when the pond already holds two
        // or more.
        var missing = Limit_Min_Fish_Num - GameManagerData.gameSave.WaterFish.Count; //不足补充
        if (missing > 0)
        {
            for (int i = 0; i < missing; i++)
            {
                pond_Control.Produce_Fish(GameManagerData.gameSave.Current_Level_Min - 1, false);
            }
        }

        //首次创建鱼缸订单
        if (GameManagerData.gameSave.Ident_DIC.Count == 0)
        {
            // Only an empty order dictionary creates an order here; a saved order is kept as it
            // is.
            Add_a_New_Ident();
        }

        // Adding zero only syncs the task hint with the saved GetAward_Tips count.
        Tip_Dic(0);
        //开启背景音
        if (GameManagerData.gameSave.Music_On_Off)
        {
            StartBGM();
        }
        else
        {
            audioManager.StopBGMPlay();
        }
    }

    /// <summary>
    /// 本地没数据时进行初始化
    /// </summary>
    public void Awake_Method()
    {
        // While the guide is unfinished, every launch resets the bag to the default layout (slot 0
        // holds a level-1 item, the rest are empty), the purchase count and the highest level to
        // 1, and blocks pig fish until Guide_Times runs out.
        if (!GameManagerData.gameSave.FinishGuide)
        {
            CanGetPigFish = false;
            GameManagerData.gameSave.BoxList = BoxList;
            GameManagerData.gameSave.Pay_Nums = 1;
            GameManagerData.gameSave.Current_Level_Max = 1;
        }

        GameTime.GameClock.Init(GameTime.GameUseTime.ServerTime);
        //初次游戏时添加任务字典
        if (GameManagerData.gameSave.Task_PigAward_DIC.Count == 0)
        {
            // An empty piggy task dictionary marks a fresh save; Add_New_Task_Dic then fills all
            // four task dictionaries, and Dictionary.Add throws if any of them already holds one
            // of the keys.
            Add_New_Task_Dic();
        }
    }
    private void Awake()
    {
        GameSceneData.Init();
        // Scene data is initialised first so SenceID reads the saved scene id.
        SenceID = GameSceneData.gameSave.Scene_ID;
        Instance_ = this;
        Input.multiTouchEnabled = false;
        // Config data loads first; Init_Configs_Data, GameManagerData.Init and Awake_Method depend
        // on it in that order, since the task setup in Awake_Method reads hB_Task_Configs.
        _eeDataManager.Load();
      
        Util.Singleton<UmengUtill>.Instance.ForChu();
        Init_Configs_Data();
        GameManagerData.Init();
        Awake_Method();
    }

    private void Update()
    {
        // The first countdown is 0.6 seconds after load; later ones are 60 seconds, each starting
        // only after OnApplicationFocus has used and cleared CanAwake_.
        if (!CanAwake_ && AwakeTimes > 0)
        {
            AwakeTimes -= Time.deltaTime;
            if (AwakeTimes <= 0)
            {
                AwakeTimes = 60;
                CanAwake_ = true;
            }
        }

        if (Guide_Times > 0)
        {
            Guide_Times -= Time.deltaTime;
            if (Guide_Times <= 0)
            {
                CanGetPigFish = true;
            }
        }

        // While IsShowTask is nonzero a 60-second window runs; when it ends the flag goes back to
        // 0 and the timer is reloaded.
        if (IsShowTask != 0)
        {
            if (Tanchu_Task_Times > 0)
            {
                Tanchu_Task_Times -= Time.deltaTime;
                if (Tanchu_Task_Times <= 0)
                {
                    IsShowTask = 0;
                    Tanchu_Task_Times = 60;
                }
            }
            else
            {
                Tanchu_Task_Times = 60;
            }
        }


        // Idle hint: after 10 seconds, a bag with an empty slot gets one pointer at the add
        // button, and only if CanAdd_Fish_Num is positive. A full bag gets the merge hint instead,
        // which is skipped while Minute_Time_Auto is positive.
        if (GameManagerData.gameSave.FinishGuide)
        {
            Times_Guide += Time.deltaTime;
            if (Times_Guide >= 10)
            {
                if (Return_Box_Num())
                {
                    if (CanShowFiger)
                    {
                        CanShowFiger = false;
                        Times_Guide = 0;
                        if (GameManagerData.gameSave.CanAdd_Fish_Num > 0)
                        {
                            pop_Up_Panel.Show_Point(knapsack.AddBtn.transform.position);
                        }
                    }
                }
                else
                {
                    // Clearing GuideID and GuideMoveTrans makes Guide_Compound search again from
                    // slot 0.
                    Times_Guide = 0;
                    GuideID = 0;
                    GuideMoveTrans = null;
                    if (GameManagerData.gameSave.Minute_Time_Auto > 0)
                        return;
                    Guide_Compound();
                }
            }
        }


        if (Input.GetMouseButtonUp(0))
        {
            // Every left-button or touch release plays effect clip 4, which StartMusic skips when
            // sound is off.
            StartMusic(4);
        }
    }

    public void PoPup_Queue_LL()
    {
    }

    public void Calculate_Times()
    {
    }

    /// <summary>
    /// 初始化任务字典
    /// </summary>
    public void Add_New_Task_Dic()
    {
        // Rows map to groups by index: 0 to 9 fish, 10 to 19 rod, 20 to 29 rod level, 30 and later
        // piggy bank. Task_Id restarts at 0 in each group, so row 23 becomes rod-level task 3 and
        // row 31 piggy task 1.
        for (int i = 0; i < hB_Task_Configs.Count; i++)
        {
            Task_DIC_State task = new Task_DIC_State();
            // Text and type are copied only for the first 30 rows; piggy tasks carry only their
            // target count.
            if (i < 30)
            {
                task.Describe = hB_Task_Configs[i].Describe;
                task.Task_Type = hB_Task_Configs[i].Type;
            }
            task.Task_Num = hB_Task_Configs[i].Number;

            if (i < 10)
            {
                //获取鱼任务
                task.Task_Id = i;
                GameManagerData.gameSave.Task_Fish_DIC.Add(task.Task_Id, task);
            }
            else if (i < 20)
            {
                //鱼竿任务
                task.Task_Id = i - 10;
                GameManagerData.gameSave.Task_Rod_DIC.Add(task.Task_Id, task);
            }
            else if (i < 30)
            {
                //鱼竿等级任务
                task.Task_Id = i - 20;
                GameManagerData.gameSave.Task_RodLevel_DIC.Add(task.Task_Id, task);
            }
            else
            {
                //存钱罐任务
                task.Task_Id = i - 30;
                GameManagerData.gameSave.Task_PigAward_DIC.Add(task.Task_Id, task);
            }
        }
    }

    /// <summary>
    /// 创建新的鱼缸订单
    /// </summary>
    public void Add_a_New_Ident()
    {
        // The order is stored under Current_Task_ID, which also indexes indent_Reward_Configs;
        // Dictionary.Add throws if that id already has an order.
        int taskID = GameManagerData.gameSave.Current_Task_ID;
        Task_DIC_State ident = new Task_DIC_State();
        // Each order tracks three fish by position 0 to 2: progress counts, done flags and the
        // required fish ids taken from the config row.
        ident.Ident_Nums = new float[3];
        ident.Fish_ID = indent_Reward_Configs[taskID].Fish_Name;
        ident.Fish_state = new bool[3];
        // The reward is fixed when the order is created, from the budget at that moment (see
        // Calculation_Award), so later ad income does not change it.
        ident.currentReAward = Calculation_Award(taskID);
        GameManagerData.gameSave.Ident_DIC.Add(taskID, ident);
        for (int i = 0; i < 3; i++)
        {
            //已解除限制的鱼直接计满
            if (GameManagerData.gameSave.Useless_Level.Contains(GameManagerData.gameSave.Ident_DIC[taskID].Fish_ID[i]))
            {
                GameManagerData.gameSave.Ident_DIC[taskID].Ident_Nums[i] = indent_Reward_Configs[taskID].Fish_Num[i];
            }
        }
    }

    /// <summary>
    /// 配置表加载函数
    /// </summary>
    public void Init_Configs_Data()
    {
        // Only reads lists out of _eeDataManager, which Awake has already loaded.
        config_MainS_RewardNums = _eeDataManager.GetList<Config_MainS_RewardNum>();
        config_MainS_VideoNums = _eeDataManager.GetList<Config_MainS_VideoNum>();
        config_MainS_RedNums = _eeDataManager.GetList<Config_MainS_RedNum>();
        all_Fish_Configs = _eeDataManager.GetList<All_Fish_Config>(); //所有鱼
        map_Configs = _eeDataManager.GetList<Map_Config>(); //背景地图鱼上限控制
        hB_Task_Configs = _eeDataManager.GetList<HB_Task_Config>(); //红包任务配置
        cashSign_Configs = _eeDataManager.GetList<CashSign_Config>(); //现金池签收配置
        level_EXP_Configs = _eeDataManager.GetList<Level_EXP_Config>(); //升级经验值
        pig_Coefficient_Configs = _eeDataManager.GetList<Pig_Coefficient_Config>(); //金币系数配置
        rMB_Configs = _eeDataManager.GetList<RMB_Config>(); //大额收入池配置
        fishRod_Pays = _eeDataManager.GetList<FishRod_Pay>(); //鱼竿金币配置
        fishing_Rod_Configs = _eeDataManager.GetList<Fishing_rod_Config>(); //鱼竿外观配置
        player_Configs = _eeDataManager.GetList<Player_Config>(); //玩家皮肤配置
        fish_Talk_Configs = _eeDataManager.GetList<Fish_Talk_Config>(); //鱼挣扎时内容
        fish_Left_Configs = _eeDataManager.GetList<Fish_Left_Config>(); //鱼挣扎时内容 语L鱼缸二吾 专用
        indent_Reward_Configs = _eeDataManager.GetList<Indent_Reward_Config>(); //鱼缸订单配置
        fish_Level_Rewards = _eeDataManager.GetList<Fish_Level_Reward>(); //通过鱼升级获取红包配置
        dummy_Name_Configs = _eeDataManager.GetList<Dummy_Name_Config>(); //订单所需鱼替换名字
    }

    /// <summary>
    /// 发送事件信息
    /// </summary>
    /// <param name="EventNum">事件编号</param>
    public void SendTheEvent(int EventNum)
    {
        GameManagerData.gameSave.SendEventSign[EventNum] = true;
        AdControl.Instance.Call_Events(EventNum);
    }

    public void ChangeLimitMoney()
    {
        // Picks the first tier whose remaining count in Tiems_List is positive and uses that
        // tier's amount from NewCashContent; counts starting 0, 0, 3 give 0.5. With no positive
        // count the target stays as it was.
        for (int i = 0; i < GameManagerData.gameSave.Tiems_List.Length; i++)
        {
            if (GameManagerData.gameSave.Tiems_List[i] > 0)
            {
                CurrentAim_Money = NewCashContent[i];
                return;
            }
        }
    }

    /// <summary>
    /// 接受根据鱼贡献度获取价格系数
    /// </summary>
    public void Get_Coefficient()
    {
        // The callback receives "1" on success; any other value logs an error and shows a failure
        // tip.
        HB_Coefficient ((v) => //获取红包系数
        {
            if (v == "1")
                Debug.Log ("获取系数成功");
            else
            {
                Debug.LogError("获取系数失败");
                TxT_Show("获取系数失败", false);
            }
        });
    }
    public void HB_Coefficient (System.Action<string> PushState) {
        // In the Windows editor a fixed JSON sample goes to GetDynString and success is reported
        // at once; on other platforms WeChatContral makes the request and calls PushState itself.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            string dynString = "[{ \"projectId\":\"PROJECT_ID\",\"coefficientType\":2,\"ecpmInterval\":\"0,10\",\"coefficientValue\":1,\"maxValue\":800,\"minValue\":1,\"createdAt\":\"\",\"updatedAt\":\"\"},{ \"projectId\":\"PROJECT_ID\",\"coefficientType\":3,\"ecpmInterval\":\"10,20\",\"coefficientValue\":3,\"maxValue\":800,\"minValue\":1,\"createdAt\":\"\",\"updatedAt\":\"\"},{ \"projectId\":\"PROJECT_ID\",\"coefficientType\":1,\"ecpmInterval\":\"100,110\",\"coefficientValue\":1,\"maxValue\":800,\"minValue\":1,\"createdAt\":\"\",\"updatedAt\":\"\"},{ \"projectId\":\"PROJECT_ID\",\"coefficientType\":1,\"ecpmInterval\":\"110,120\",\"coefficientValue\":1,\"maxValue\":800,\"minValue\":1,\"createdAt\":\"\",\"updatedAt\":\"\"}]" ;
                WeChatContral.Instance.GetDynString (dynString);

            PushState ("1");
        } else {
            WeChatContral.Instance.HB_Coefficient (PushState);
        }
    }
    public void Get_Hostory_V2() {
        V2_Hostory((v) => { //获取提现记录
            if (v == "1")
                Debug.Log("获取记录成功");
            else {
                Debug.LogError("获取记录失败");
                TxT_Show("获取记录失败", false);
            }
        });
    }
    public void V2_Hostory (System.Action<string> PushState) {
        // The editor path wraps the sample array as the value of a data field before handing it to
        // GetHirstoryV2, then reports success at once.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            string testString = "[{\"waKey\":\"NewCash03_2\",\"fee\":0.3,\"count\":1,\"status\":1,\"createdAt\":\"2022 - 04 - 07T16: 21:53\",\"updatedAt\":\"2022 - 04 - 07T16: 21:53\"},{\"waKey\":\"NewCash03_1\",\"fee\":0.3,\"count\":1,\"status\":4,\"createdAt\":\"2022 - 04 - 02T15: 40:54\",\"updatedAt\":\"2022 - 04 - 02T15: 40:54\"},{\"waKey\":\"NewCash03_333\",\"fee\":0.3,\"count\":1,\"status\":7,\"createdAt\":\"2022 - 04 - 02T15: 40:54\",\"updatedAt\":\"2022 - 04 - 02T15: 40:54\"}]";
            string recordJsonString = "{ \"data\": " + testString + "}";
            WeChatContral.Instance.GetHirstoryV2 (recordJsonString);
            PushState ("1");
        } else {
            WeChatContral.Instance.V2_Hostory (PushState);
        }
    }
    /// <summary>
    /// 鱼加速回调
    /// </summary>
    public void Fish_Boom_Method_Two()
    {
        // Surge mode: double game speed, fish stamina 0.1, full animation speed, fishing timers of
        // 0.1 and the incoming-fish effect shown on every controller.
        Game_Speed_Multiple_ = 2;
        Fish_Manager.Instance_.Fish_Stamina = 0.1f;
        for (int i = 0; i < playerControls.Count; i++)
        {
            playerControls[i].Anim.timeScale = 1;
            playerControls[i].Times_Fish = .1f;
            playerControls[i].TempTimes = .1f;
            playerControls[i].FishComing_Effct.gameObject.SetActive(true);
        }
    }

    public void Fish_Boom_Method_One()
    {
        // Puts back the normal values that surge mode replaces: speed 1, stamina 0.5, half
        // animation speed, timers of 3 and the effect hidden.
        Game_Speed_Multiple_ = 1;
        Fish_Manager.Instance_.Fish_Stamina = 0.5f;
        for (int i = 0; i < playerControls.Count; i++)
        {
            playerControls[i].Anim.timeScale = 0.5f;
            playerControls[i].Times_Fish = 3;
            playerControls[i].TempTimes = 3;
            playerControls[i].FishComing_Effct.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 10个背包获取
    /// </summary>
    public void BoxControl_Method()
    {
        // Slot values: 0 is empty, -1 is a red packet and a positive number is an item of that
        // level. A missing slot key throws; the catch logs the slot index and rethrows.
        for (int i = 0; i < knapsack.Box_List.Count; i++)
        {
            try
            {
                if (GameManagerData.gameSave.BoxList[i] != 0)
                {
                    if (GameManagerData.gameSave.BoxList[i] == -1)
                    {
                        knapsack.Produce_HB(i);
                    }
                    else if (GameManagerData.gameSave.BoxList[i] > 0)
                    {
                        knapsack.Produce_BoxPrefabs(i, false, GameManagerData.gameSave.BoxList[i]);
                    }
                }
            }
            catch (Exception)
            {
                Debug.LogError(i + GameManagerData.gameSave.BoxList.ToString());
                throw;
            }
        }
    }

    /// <summary>
    /// 购买/红包产生物品
    /// </summary>
    /// <param name="level">物体等级</param>
    /// <param name="id">-999为从头查找</param>
    public void Add_BoxLevel(int level = 1, int id = -999)
    {
        // Only the default id searches for a slot; any other id leaves the method with nothing
        // done.
        if (id == -999)
        {
            for (int i = 0; i < knapsack.Box_List.Count; i++)
            {
                // The first empty slot takes the given level. A value of -1 stops right after
                // being stored, and no item is created here.
                if (GameManagerData.gameSave.BoxList[i] == 0)
                {
                    GameManagerData.gameSave.BoxList[i] = level;
                    if (GameManagerData.gameSave.BoxList[i] == -1)
                    {
                        return;
                    }

                    if (GameManagerData.gameSave.BoxList[i] > 0)
                    {
                        Instance_.knapsack.Add_Fish_Method(-1, true);
                        // Pay_Nums is the exponent of the next purchase price in
                        // Refresh_MainUI_NextRod, so each purchase makes the next one dearer.
                        GameManagerData.gameSave.Pay_Nums++;
                        int FishLevel = 0;
                        // The created item's level follows Current_Level_Min and is folded down by
                        // 30 above 30: a minimum of 33 gives 3, a minimum of 12 gives 12.
                        if (GameManagerData.gameSave.Current_Level_Min > 30)
                            FishLevel = GameManagerData.gameSave.Current_Level_Min - 30;
                        else
                            FishLevel = GameManagerData.gameSave.Current_Level_Min;
                        Fish_Manager.Instance_.pond_Control.Produce_Sky_Fish(
                            GameManagerData.gameSave.Current_Level_Min - 1);
                        knapsack.Produce_BoxPrefabs(i, false, FishLevel);

                        // FishLevel - 1 is the zero-based level that Add_Task_FishNum expects.
                        Add_Task_FishNum(FishLevel - 1); //鱼获取任务完成数量增加
                        Refresh_MainUI_NextRod(); //刷新升级鱼竿升级价格
                        return;
                    }
                }
            }

            //提示消息
            TxT_Show("暂时没有空余位置", false);
        }
    }

    /// <summary>
    /// 鱼缸任务计数
    /// </summary>
    /// <param name="FID"></param>
    public void Add_Task_FishNum(int FID)
    {
        //超出暂时不做操作
        if (FID >= 30) return;
        // Converts the zero-based level to the 1-based fish id used in orders. Only the first
        // position that wants this fish and is not yet full gets a count; a position that is
        // already full is passed over, and the method returns after one count.
        int fishid = Fish_ID_Map[FID] + 1;
        for (int i = 0; i < 3; i++)
        {
            //指定鱼
            if (GameManagerData.gameSave.Ident_DIC[GameManagerData.gameSave.Current_Task_ID].Fish_ID[i] == fishid &&
                GameManagerData.gameSave.Ident_DIC[GameManagerData.gameSave.Current_Task_ID].Ident_Nums[i] <
                indent_Reward_Configs[GameManagerData.gameSave.Current_Task_ID].Fish_Num[i])
            {
                GameManagerData.gameSave.Ident_DIC[GameManagerData.gameSave.Current_Task_ID].Ident_Nums[i]++;
                // Reaching the required count exactly marks the position done; the less-than check
                // above stops counts from going past it.
                if (GameManagerData.gameSave.Ident_DIC[GameManagerData.gameSave.Current_Task_ID].Ident_Nums[i] ==
                    indent_Reward_Configs[GameManagerData.gameSave.Current_Task_ID].Fish_Num[i])
                {
                    GameManagerData.gameSave.Ident_DIC[GameManagerData.gameSave.Current_Task_ID].Fish_state[i] = true;
                }

                //计算是否任务完成
                var doneCount = 0;
                //循环计算
                for (int k = 0; k < 3; k++)
                {
                    if (GameManagerData.gameSave.Ident_DIC[GameManagerData.gameSave.Current_Task_ID].Fish_state[k] ==
                        true)
                    {
                        doneCount++;
                    }
                }

                // All three done flags mean the order is complete: progress is checked and the
                // order panel is queued.
                if (doneCount == 3)
                {
                    Get_Small_Task_AddProgress(); //增加小任务进度
                    //弹出订单奖励
                    UIManager.Instance.ShowPopip_Queue_LL<Task_Panel>(UIType.PopUp, "Task_Panel");
                }

                return;
            }
        }
    }

    /// <summary>
    /// 转换鱼竿贴图方法
    /// </summary>
    /// <param name="Rod_Str">鱼竿路径和名称</param>
    public void Refresh_Fisher_Rod(string Rod_Str)
    {
        for (int i = 0; i < playerControls.Count; i++)
        {
            playerControls[i].fishingRod.GetMessage(Rod_Str);
        }
    }

    /// <summary>
    /// 注册鱼竿资源更新
    /// </summary>
    public void RefreshRod()
    {
        // Always loads the fixed path for rod skin 2.
        Refresh_Fisher_Rod("Images/鱼竿/G_" + 2 + "_SkeletonData");
    }
    #region 背景音相关

    public void StartMusic(int MusicNum)
    {
        // Effects obey Sound_On_Off and background music obeys Music_On_Off; both play the clip by
        // its name from AudioClipArray.
        if (!GameManagerData.gameSave.Sound_On_Off)
        {
            return;
        }
        audioManager.PlayEffect(AudioClipArray[MusicNum].name);
    }

    public void StartBGM(int MusicNum = 5)
    {
        if (!GameManagerData.gameSave.Music_On_Off)
        {
            return;
        }
        audioManager.BGMPlay(AudioClipArray[MusicNum].name);
    }

    public void Music_Control(bool IsPlay)
    {
    }
    #endregion

    #region 红包计算数据操作
    public void dynUseData (RewDynType Type) {
        // Converts the fetched dynamic data to a rate for the given type; only Red, Large and Pig
        // results are stored in the save, and Calculate_Money reads the Red one.
        DataUseDyn dataUseDyn = WeChatContral.Instance.ToRate (Type);
        switch (Type) {
            case RewDynType.Red:
                GameManagerData.gameSave.HB_Coefficient = dataUseDyn;
                break;
            case RewDynType.RedAdvanced:
                break;
            case RewDynType.Large:
                GameManagerData.gameSave.RMB_Coefficient = dataUseDyn;
                break;
            case RewDynType.Pig:
                GameManagerData.gameSave.Pig_Coefficient = dataUseDyn;
                break;
            case RewDynType.EverDayIncome:
                break;

        }
    }
    #endregion

    #region RedBoom_

    public void Add_FishBoom(int Number = 1)
    {
        if (Fish_Booming)
        {
            return;
        }
        // The bar animation plays for every accepted point, including the one that triggers the
        // surge.
        Main_ui.FishBoom_Bar.Play();
        GameManagerData.gameSave.FishBoom_Number += Number;
        // At the limit the counter resets to zero, the fish hint flag clears, surge mode starts
        // and the pond produces its limit fish; below it the bar only shows the new value.
        if (GameManagerData.gameSave.FishBoom_Number >= Limit_FishBoom)
        {
            Is_Guide_Point_Fish = false;
            GameManagerData.gameSave.FishBoom_Number = 0;
            Fish_Booming = true;
            Main_ui.Start_FishBoom();
            Fish_Boom_Method_Two();
            Fish_Manager.Instance_.pond_Control.Produce_Limit_Fish();
        }
        else
        {
            Main_ui.Show_FishBoom_Value();
        }
    }
    #endregion

    #region 合成相关

    /// <summary>
    /// 刷新升级鱼竿升级价格
    /// </summary>
    public void Refresh_MainUI_NextRod()
    {
        // Price = Level_Pay × Level_Mult ^ Pay_Nums, with the row chosen by the 1-based
        // Current_Level_Min. Example: Level_Pay 100, Level_Mult 1.1 and Pay_Nums 2 give 121.
        FishRod_Pay rodPay = fishRod_Pays[GameManagerData.gameSave.Current_Level_Min - 1];
        double mult = Math.Pow(rodPay.Level_Mult, GameManagerData.gameSave.Pay_Nums);
        Main_ui.Pays = rodPay.Level_Pay * mult;
        Main_ui.Refresh_Add_Btn();
    }

    /// <summary>
    /// 显示同等级物品高亮
    /// </summary>
    /// <param name="level">物品等级</param>
    /// <param name="IsShow">显示或隐藏</param>
    public void Show_SameLevel_Light(int level, bool IsShow)
    {
        for (int i = 0; i < knapsack.Box_List.Count; i++)
        {
            // Empty slots and children not tagged goods are skipped.
            if (knapsack.Box_List[i].childCount == 0) continue;
            Transform goods = knapsack.Box_List[i].GetChild(0);
            if (goods.tag != "goods") continue;
            DragScript dragScript = goods.GetComponent<DragScript>();
            //隐藏时全部关闭，显示时只显示同等级
            if (!IsShow || dragScript.Level == level)
            {
                dragScript.Show_Light(IsShow);
            }
        }
    }

    /// <summary>
    /// 低于最小等级的物品自动升级
    /// </summary>
    public void Auto_Level_TheMin()
    {
        for (int i = 0; i < knapsack.Box_List.Count; i++)
        {
            if (knapsack.Box_List[i].childCount == 0) continue;
            Transform goods = knapsack.Box_List[i].GetChild(0);
            // Only items below the current minimum level are upgraded; Relieve_Limit_Level calls
            // this right after raising the minimum.
            if (goods.tag == "goods" &&
                goods.GetComponent<DragScript>().Level < GameManagerData.gameSave.Current_Level_Min)
            {
                goods.GetComponent<DragScript>().Auto_LevelUp();
            }
        }
    }

    /// <summary>
    /// 解除最低等级限制
    /// </summary>
    public void Relieve_Limit_Level()
    {
        // The fish id for the old minimum is recorded before the increment; Add_a_New_Ident later
        // treats ids in Useless_Level as already satisfied.
        GameManagerData.gameSave.Useless_Level.Add(Fish_ID_Map[GameManagerData.gameSave.Current_Level_Min - 1] + 1);
        GameManagerData.gameSave.Current_Level_Min++;
        Refresh_MainUI_NextRod();
        Auto_Level_TheMin();
    }

    /// <summary>
    /// 背包是否有空位
    /// </summary>
    /// <returns></returns>
    public bool Return_Box_Num()
    {
        // Reads keys 0 to Count - 1, so the saved bag must use contiguous slot keys starting at 0;
        // returns true at the first slot holding 0.
        for (int i = 0; i < GameManagerData.gameSave.BoxList.Count; i++)
        {
            if (GameManagerData.gameSave.BoxList[i] == 0)
            {
                return true;
            }
        }

        return false;
    }

    private void OnApplicationFocus(bool focus)
    {
        // Losing focus saves local data and does nothing else.
        if (!focus)
        {
            GameManagerData.SaveLocalData_LL();
            return;
        }

        // On regaining focus the wake-up red packet needs AdControl.canAwake, a finished guide and
        // CanAwake_; an interstitial runs and the red packet panel is queued half a second later
        // with argument "5". When canAwake is false or the guide is unfinished, this focus only
        // sets canAwake for the next one.
        if (AdControl.Instance.canAwake && GameManagerData.gameSave.FinishGuide)
        {
            if (CanAwake_)
            {
                //唤醒红包
                AdControl.Instance.ShowIntAd("awaken_hb _int", null, null);
                Observable.Timer(TimeSpan.FromSeconds(0.5)).Subscribe(_ =>
                {
                    try
                    {
                        UIManager.Instance.ShowPopip_Queue_LL<HB_Panel>(UIType.PopUp, "HB_Panel", "5");
                    }
                    catch
                    {
                        Debug.LogError("唤醒红包出现异常");
                    }
                });
                CanAwake_ = false;
            }
        }
        else
        {
            AdControl.Instance.canAwake = true;
        }
    }

    /// <summary>
    /// 重置自动合成
    /// </summary>
    public void Auto_Init()
    {
        // Clears the anchor so the next pass rescans from slot 0; no pass is scheduled while an
        // item is moving, otherwise one runs 0.2 seconds later and is disposed with this object.
        IsCompounding = false;
        AutoMoveTrans = null;
        AutoID = 0;
        if (Is_Moving)
        {
            return;
        }

        Observable.Timer(TimeSpan.FromSeconds(0.2f)).Subscribe(_ => Auto_Compound()).AddTo(this);
    }

    /// <summary>
    /// 自动合成
    /// </summary>
    public void Auto_Compound()
    {
        // Merge loop: the first occupied item slot from AutoID becomes the anchor, and later slots
        // are searched for one holding the same level. On a match that item moves onto the anchor
        // over one second, then Level_Up merges the two and IsCompounding clears.
        if (Is_Moving)
        {
            return;
        }

        // Turning auto-merge off in the bag ends the loop and clears Auto_Ing.
        if (!knapsack.IsAutoCompound)
        {
            Auto_Ing = false;
            return;
        }

        Auto_Ing = true;
        // Only one merge tween runs at a time; calls made during it return at once.
        if (IsCompounding)
        {
            return;
        }

        for (int i = AutoID; i < knapsack.Box_List.Count; i++)
        {
            if (AutoMoveTrans == null)
            {
                if (IsCompounding)
                {
                    return;
                }

                //找到第一个物品
                if (knapsack.Box_List[i].childCount > 0 && GameManagerData.gameSave.BoxList[i] > 0)
                {
                    AutoID = i;
                    AutoMoveTrans = knapsack.Box_List[i].GetChild(0);
                    AutoLevel = GameManagerData.gameSave.BoxList[i];
                    // The recursive call restarts at the anchor slot with AutoMoveTrans set, so it
                    // searches later slots for the same level; if it finds none it resets the
                    // anchor, and this loop goes on to pick the next occupied slot.
                    Auto_Compound();
                }
            }
            else if (i + 1 < GameManagerData.gameSave.BoxList.Count && knapsack.Box_List[i + 1].childCount > 0 &&
                     GameManagerData.gameSave.BoxList[i + 1] == AutoLevel)
            {
                if (IsCompounding)
                {
                    return;
                }

                //同等级物品移动合成
                IsCompounding = true;
                DragScript dragScript = knapsack.Box_List[i + 1].GetChild(0).GetComponent<DragScript>();
                dragScript.transform.SetParent(knapsack.transform);
                AutoMoveTrans.GetComponent<Image>().raycastTarget = false;
                // The moving item draws above the others at order 27 and drops back to 23
                // afterwards; while it moves the anchor's Image stops receiving pointer events.
                dragScript.transform.GetComponent<Canvas>().sortingOrder = 27;
                dragScript.transform.DOMove(AutoMoveTrans.position, 1f).OnComplete(() =>
                {
                    dragScript.transform.GetComponent<Canvas>().sortingOrder = 23;
                    AutoMoveTrans.GetComponent<Image>().raycastTarget = true;
                    dragScript.Level_Up(AutoMoveTrans.GetComponent<DragScript>());
                    IsCompounding = false;
                });
                return;
            }

            // Reaching the last slot with no merge running ends the pass and resets the anchor and
            // the start index.
            if (i + 1 == knapsack.Box_List.Count && !IsCompounding)
            {
                Auto_Ing = false;
                AutoMoveTrans = null;
                AutoID = 0;
            }
        }
    }

    /// <summary>
    /// 引导合成手势
    /// </summary>
    /// <param name="startSlot">开始查找的格子，-1为继续当前</param>
    public void Guide_Compound(int startSlot = -1)
    {
        if (startSlot != -1)
        {
            GuideID = startSlot;
        }

        // Once the search index runs past the last slot, the hint state resets and nothing is
        // shown.
        if (GuideID >= knapsack.Box_List.Count)
        {
            GuideMoveTrans = null;
            Times_Guide = 0;
            GuideID = 0;
            return;
        }

        for (int i = GuideID; i < knapsack.Box_List.Count; i++)
        {
            if (GuideMoveTrans == null)
            {
                // Same search as Auto_Compound, but on a match it shows a hand from the anchor to
                // the matching item instead of merging; it writes AutoLevel, the field
                // Auto_Compound also reads.
                if (knapsack.Box_List[i].childCount > 0 && GameManagerData.gameSave.BoxList[i] > 0)
                {
                    GuideID = i;
                    GuideMoveTrans = knapsack.Box_List[i].GetChild(0);
                    AutoLevel = GameManagerData.gameSave.BoxList[i];
                    // As in Auto_Compound, the recursive call rescans from the anchor; this outer
                    // call stops after it.
                    Guide_Compound(GuideID);
                    return;
                }
            }
            else if (i + 1 < GameManagerData.gameSave.BoxList.Count && knapsack.Box_List[i + 1].childCount > 0 &&
                     GameManagerData.gameSave.BoxList[i + 1] == AutoLevel)
            {
                Transform target = knapsack.Box_List[i + 1].GetChild(0);
                pop_Up_Panel.Guide_Point(GuideMoveTrans, target);
                GuideMoveTrans = null;
                Times_Guide = 0;
                GuideID = 0;
                return;
            }
        }

        //当前物品无可合成对象，从下一个格子继续
        Times_Guide = 0;
        GuideMoveTrans = null;
        GuideID++;
        Guide_Compound();
    }

    #endregion

    #region 背包增加等级

    /// <summary>
    /// 背包有红包时进行的增加
    /// </summary>
    public void Random_HB()
    {
        // Only a roll of 9 out of 0 to 9 places a red packet, a one-in-ten chance, and only while
        // BackBag_HB_Num is below Back_HB_Limit; otherwise emptySlots stays empty and nothing
        // happens.
        int roll = UnityEngine.Random.Range(0, 10);
        List<int> emptySlots = new List<int>();
        if (roll == 9)
        {
            if (Instance_.BackBag_HB_Num < Instance_.Back_HB_Limit)
            {
                for (int i = 0; i < GameManagerData.gameSave.BoxList.Count; i++)
                {
                    if (GameManagerData.gameSave.BoxList[i] == 0)
                    {
                        emptySlots.Add(i);
                    }
                }
            }
            if (emptySlots.Count > 0)
            {
                // The int overload of Random.Range excludes the upper bound, so Count covers every
                // empty slot.
                int pick = UnityEngine.Random.Range(0, emptySlots.Count);
                if (GameManagerData.gameSave.BoxList[emptySlots[pick]] != 0)
                {
                    return;
                }
                knapsack.Produce_HB(emptySlots[pick], true);

            }
        }
    }
    #endregion



    /// <summary>
    /// 增加旧游戏币
    /// </summary>
    /// <param name="game_cion"></param>
    public void Add_GameCoin_(double game_cion)
    {
    }

    /// <summary>
    /// 增加本局游戏红包
    /// </summary>
    /// <param name="isShow">显示调用界面提示</param>
    public void Add_HB(float HB_cion, bool isShow = true)
    {
        // Adds to both the balance and today's total; today's total lowers the reward budget in
        // the three Calculation methods. The tip shows the amount rounded to a whole number, then
        // the cash-out marker is rechecked.
        GameManagerData.gameSave.HB_Cion += HB_cion;
        GameManagerData.gameSave.Accumulate_HB_Today += HB_cion;
        if (isShow)
            Img_ShowTXT("+" + HB_cion.ToString("0"), 1);
        IsCanCashHB(); //进行提现判断
    }

    /// <summary>
    /// 时间积分计算
    /// </summary>
    /// <param name="score"></param>
    public void HB_Score_Time_Method(float score)
    {
        // Thresholds run 200, 400, 600 ... (100 + 100*n, where n goes 1, 3, 5 ...). Each
        // threshold crossed reports one event. The method recurses, so a jump past several
        // thresholds reports each of them once.
        if (score >= 100 + 100 * GameManagerData.gameSave.HB_Score_Times)
        {
            AdControl.Instance.NumberPoint("task_hbb_level",(100 + 100 * GameManagerData.gameSave.HB_Score_Times).ToString("0"));
            // With HB_Score_Times at 0 the first threshold is 100; stepping by 1 and then by 2
            // gives the 200, 400, 600 sequence after it.
            if (GameManagerData.gameSave.HB_Score_Times == 0)
            {
                GameManagerData.gameSave.HB_Score_Times++;
            }
            else
            {
                GameManagerData.gameSave.HB_Score_Times += 2;
            }
            if (score >= 100 + 100 * GameManagerData.gameSave.HB_Score_Times)
            {
                HB_Score_Time_Method(score);
            }
        }
    }

    /// <summary>
    /// 头部是否可以提现
    /// </summary>
    public void IsCanCashHB()
    {
        // The balance is in coins, 10000 per unit of CurrentAim_Money: a 0.3 target needs more
        // than 3000 coins, and exactly 3000 keeps the marker hidden.
        if (GameManagerData.gameSave.HB_Cion > CurrentAim_Money * 10000)
        {
            Main_ui.CanCash.gameObject.SetActive(true);
            return;
        }
        Main_ui.CanCash.gameObject.SetActive(false);
    }

    /// <summary>
    /// 添加存钱罐里
    /// </summary>
    /// <param name="Pig_cion"></param>
    public void Add_Pig(int Pig_cion)
    {
        PiggyBankData.Instance.UpdatePiggyBank(Pig_cion);
    }

    public void Add_RMB(float RMB_cion)
    {
        // Adds the raw amount and shows it unformatted in the tip; MoneyAdd formats the top-bar
        // text.
        GameManagerData.gameSave.RMB_Cion += RMB_cion; //添加人名币
        Img_ShowTXT("+" + RMB_cion.ToString(), 0);
    }

    /// <summary>
    /// 通过鱼计算奖励
    /// </summary>
    /// <param name="Level"></param>
    /// <returns></returns>
    public float Calculation_Award_FishLevel(int Level)
    {
        // Levels above 30 use row 30; levels below 10 return the fixed ProL[0] of their row
        // without looking at the budget.
        if (Level > 30) Level = 30;
        float Get_Num = 0;
        if (Level < 10)
        {
            Get_Num = fish_Level_Rewards[Level].ProL[0];
            return Get_Num;
        }
        // Budget = today's eCPM total × 10 − red packets given today − order coins given. Example:
        // an eCPM total of 100, 400 given and 100 from orders leave 500. The value is also written
        // to the GM_UI text.
        float budget = GameManagerData.gameSave.Accumulate_Ecpm_Today * 10 -
                        GameManagerData.gameSave.Accumulate_HB_Today -
                        GameManagerData.gameSave.IndentGet_Accumulate_HB;
        gM_UI.Arpu_Num.text = budget.ToString("f2");
        Debug.LogError($"{GameManagerData.gameSave.Accumulate_Ecpm_Today * 10}-{GameManagerData.gameSave.Accumulate_HB_Today}-{GameManagerData.gameSave.IndentGet_Accumulate_HB}={budget}");
        // Low budget: an RMB balance above 1,900,000 yields 200, above 1,850,000 yields 500,
        // otherwise a random value between the row's GetL bounds. A higher budget yields budget ×
        // the LittleL multiplier of its band in order row 3; with thresholds 300 and 600, a budget
        // of 500 gives 500 × LittleL[1].
        if (budget < indent_Reward_Configs[3].ProL[1])
        {
            if (GameManagerData.gameSave.RMB_Cion > 1900000)
            {
                Get_Num = 200;
            }
            else if (GameManagerData.gameSave.RMB_Cion > 1850000)
            {
                Get_Num = 500;
            }
            else
            {
                Get_Num = UnityEngine.Random.Range(fish_Level_Rewards[Level].GetL[0],
                    fish_Level_Rewards[Level].GetL[1]);
            }
        }
        else
        {
            if (budget >= indent_Reward_Configs[3].ProL[1] && budget < indent_Reward_Configs[3].ProL[2])
                Get_Num = budget * indent_Reward_Configs[3].LittleL[1];
            else if (budget >= indent_Reward_Configs[3].ProL[2] && budget < indent_Reward_Configs[3].ProL[3])
                Get_Num = budget * indent_Reward_Configs[3].LittleL[2];
            else if (budget >= indent_Reward_Configs[3].ProL[3])
                Get_Num = budget * indent_Reward_Configs[3].LittleL[3];
        }

        return Get_Num;
    }

    /// <summary>
    /// 鱼缸订单奖励
    /// </summary>
    /// <returns></returns>
    public CurrentReAward Calculation_Award(int Task_ID)
    {
        CurrentReAward Award = new CurrentReAward();
        // The first three orders pay the fixed coin amount from their row, as type 0.
        if (Task_ID < 3)
        {
            Award.ReAward_Type = 0;
            Award.ReAward_Num = indent_Reward_Configs[Task_ID].Reward_Num;
            return Award;
        }

        float budget = GameManagerData.gameSave.Accumulate_Ecpm_Today * 10 -
                        GameManagerData.gameSave.Accumulate_HB_Today -
                        GameManagerData.gameSave.IndentGet_Accumulate_HB;
        gM_UI.Arpu_Num.text = budget.ToString("f2");
        Debug.LogError($"{GameManagerData.gameSave.Accumulate_Ecpm_Today * 10}-{GameManagerData.gameSave.Accumulate_HB_Today}-{GameManagerData.gameSave.IndentGet_Accumulate_HB}={budget}");
        // Low budget pays RMB as type 1: 200 or 500 when the RMB balance is high, otherwise the
        // next rMB_Configs row. RMB_Config_ID advances every time this branch runs, including the
        // 200 and 500 cases. A higher budget pays coins as type 0, using the same bands as
        // Calculation_Award_FishLevel.
        if (budget < indent_Reward_Configs[3].ProL[1])
        {
            Award.ReAward_Type = 1;

            if (GameManagerData.gameSave.RMB_Cion > 1900000)
            {
                Award.ReAward_Num = 200;
            }
            else if (GameManagerData.gameSave.RMB_Cion > 1850000)
            {
                Award.ReAward_Num = 500;
            }
            else
            {
                Award.ReAward_Num = rMB_Configs[GameManagerData.gameSave.RMB_Config_ID].GetMoney;
            }

            GameManagerData.gameSave.RMB_Config_ID++;
        }
        else
        {
            Award.ReAward_Type = 0;
            if (budget >= indent_Reward_Configs[3].ProL[1] && budget < indent_Reward_Configs[3].ProL[2])
                Award.ReAward_Num = budget * indent_Reward_Configs[3].LittleL[1];
            else if (budget >= indent_Reward_Configs[3].ProL[2] && budget < indent_Reward_Configs[3].ProL[3])
                Award.ReAward_Num = budget * indent_Reward_Configs[3].LittleL[2];
            else if (budget >= indent_Reward_Configs[3].ProL[3])
                Award.ReAward_Num = budget * indent_Reward_Configs[3].LittleL[3];
        }

        return Award;
    }

    /// <summary>
    /// 小猪任务奖励
    /// </summary>
    /// <param name="Task_ID"></param>
    /// <returns></returns>
    public CurrentReAward Calculation_Pig_Award(int Task_ID)
    {
        CurrentReAward Award = new CurrentReAward();
        // Pig task ids map to hB_Task_Configs rows offset by 30: task 0 pays row 30's fixed
        // ProL[0], and later tasks compare the same budget with row 31's thresholds, taking
        // GetL[0] from row Task_ID + 30 in the RMB case. No config index advances here.
        if (Task_ID < 1)
        {
            Award.ReAward_Type = 0;
            Award.ReAward_Num = hB_Task_Configs[30].ProL[0];
            return Award;
        }

        float budget = GameManagerData.gameSave.Accumulate_Ecpm_Today * 10 -
                        GameManagerData.gameSave.Accumulate_HB_Today -
                        GameManagerData.gameSave.IndentGet_Accumulate_HB;
        gM_UI.Arpu_Num.text = budget.ToString("f2");
        Debug.LogError($"{GameManagerData.gameSave.Accumulate_Ecpm_Today * 10}-{GameManagerData.gameSave.Accumulate_HB_Today}-{GameManagerData.gameSave.IndentGet_Accumulate_HB}={budget}");
        if (budget < hB_Task_Configs[31].ProL[1])
        {
            Award.ReAward_Type = 1;

            if (GameManagerData.gameSave.RMB_Cion > 1900000)
            {
                Award.ReAward_Num = 200;
            }
            else if (GameManagerData.gameSave.RMB_Cion > 1850000)
            {
                Award.ReAward_Num = 500;
            }
            else
            {
                Award.ReAward_Num = hB_Task_Configs[Task_ID + 30].GetL[0];
            }
        }
        else
        {
            Award.ReAward_Type = 0;
            if (budget >= hB_Task_Configs[31].ProL[1] && budget < hB_Task_Configs[31].ProL[2])
                Award.ReAward_Num = budget * hB_Task_Configs[31].LittleL[1];
            else if (budget >= hB_Task_Configs[31].ProL[2] && budget < hB_Task_Configs[31].ProL[3])
                Award.ReAward_Num = budget * hB_Task_Configs[31].LittleL[2];
            else if (budget >= hB_Task_Configs[31].ProL[3])
                Award.ReAward_Num = budget * hB_Task_Configs[31].LittleL[3];
        }

        return Award;
    }

    /// <summary>
    /// 展示大额提现成功UI
    /// </summary>
    /// <param name="Goods_Path">物品路径</param>
    public void Show_Congratulation_UI(string Goods_Path)
    {
        UIManager.Instance.ShowPopUp<Congratulation_Panel>(UIType.PopUp, Goods_Path, "Congratulation_Panel");
    }

    /// <summary>
    /// 金币飞小数点弹窗
    /// </summary>
    /// <param name="fly_Type"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    public void Fly_Pop(Fly_Type fly_Type, Vector2 start, Vector2 end)
    {
        // Each case starts five fly animations, numbered 0 to 4, toward the matching top-bar icon,
        // each carrying MoneyAdd so the text refreshes as it lands. Aquarium_Game flies to the red
        // packet icon and Aquarium_Game_02 to the RMB icon.
        switch (fly_Type)
        {
            case Fly_Type.HB:
                for (int i = 0; i < 5; i++)
                {
                    pop_Up_Panel.HB_Move(start, Main_ui.HB_Icon.position, Fly_Type.HB, MoneyAdd, i);
                }

                break;
            case Fly_Type.RMB:
                for (int i = 0; i < 5; i++)
                {
                    pop_Up_Panel.HB_Move(start, Main_ui.RMB_Icon.position, Fly_Type.RMB, MoneyAdd, i);
                }

                break;
            case Fly_Type.Game:
                for (int i = 0; i < 5; i++)
                {
                    pop_Up_Panel.HB_Move(start, Main_ui.GAME_Icon.position, Fly_Type.Game, MoneyAdd, i);
                }

                break;
            case Fly_Type.Pig:
                for (int i = 0; i < 5; i++)
                {
                    pop_Up_Panel.HB_Move(start, Main_ui.Pig_Btn.transform.position, Fly_Type.Pig, MoneyAdd, i);
                }

                break;
            case Fly_Type.Aquarium_Game:
                for (int i = 0; i < 5; i++)
                {
                    pop_Up_Panel.HB_Move(start, Main_ui.HB_Icon.transform.position, Fly_Type.Aquarium_Game,
                        MoneyAdd, i);
                }

                break;
            case Fly_Type.Aquarium_Game_02:
                for (int i = 0; i < 5; i++)
                {
                    pop_Up_Panel.HB_Move(start, Main_ui.RMB_Icon.transform.position, Fly_Type.Aquarium_Game_02,
                        MoneyAdd, i);
                }

                break;
        }
    }

    /// <summary>
    /// 红包飞小数点回调
    /// </summary>
    /// <param name="fly_Type"></param>
    void MoneyAdd(Fly_Type fly_Type)
    {
        // Texts are redrawn from the saved totals, not from the flown amount. RMB over 10000 shows
        // in 元 with three decimals, so 25000 shows as 2.500元; smaller amounts show with two
        // decimals. Game changes nothing.
        switch (fly_Type)
        {
            case Fly_Type.HB:
                Main_ui.HB_txt.text = GameManagerData.gameSave.HB_Cion.ToString("0");
                break;
            case Fly_Type.RMB:
                if (GameManagerData.gameSave.RMB_Cion > 10000)
                {
                    Main_ui.RMB_txt.text = (GameManagerData.gameSave.RMB_Cion / 10000).ToString("f3") +
                                           "<size=20>元</size>";
                }
                else
                {
                    Main_ui.RMB_txt.text = GameManagerData.gameSave.RMB_Cion.ToString("f2");
                }

                break;
            case Fly_Type.Pig:
                Main_ui.Pig_txt.text = PiggyBankData.Instance.pigData.deposit.ToString("0");
                break;
            case Fly_Type.Aquarium_Game:
                Main_ui.HB_txt.text = GameManagerData.gameSave.HB_Cion.ToString("0");
                break;
            case Fly_Type.Aquarium_Game_02:
                if (GameManagerData.gameSave.RMB_Cion > 10000)
                {
                    Main_ui.RMB_txt.text = (GameManagerData.gameSave.RMB_Cion / 10000).ToString("f3") +
                                           "<size=20>元</size>";
                }
                else
                {
                    Main_ui.RMB_txt.text = GameManagerData.gameSave.RMB_Cion.ToString("f2");
                }

                break;
            case Fly_Type.Game:
                break;
        }
    }

    /// <summary>
    /// 增加经验并处理升级
    /// </summary>
    public void Add_EXP(float Add_value = 0)
    {
        GameManagerData.gameSave.EXP += Add_value;
        // Scans upward from the current level for the first threshold that total EXP does not
        // exceed; that index becomes the level, shown 1-based. Thresholds 100 and 250 with EXP 120
        // from level 0 give level 1, shown as 2. EXP above all 30 thresholds leaves the level as
        // it is, and the level never goes down.
        for (int i = GameManagerData.gameSave.Player_Level; i < 30; i++)
        {
            if (GameManagerData.gameSave.EXP <= level_EXP_Configs[i].Exp)
            {
                GameManagerData.gameSave.Player_Level = i;
                Main_ui.Lv_text.text = (GameManagerData.gameSave.Player_Level + 1).ToString("0");
                return;
            }
        }
    }

    /// <summary>
    /// 计算红包
    /// </summary>
    public float Calculate_Money()
    {
        DataUseDyn HB_Coefficient_temp = GameManagerData.gameSave.HB_Coefficient; //获取缓存的红包系数
        float _Reward = 0; //红包表系数
        float _Video = 0; //视频表系数
        float _Red = 0; //红包池系数
        // Each band list is scanned in full and the last band whose range contains the value wins;
        // a value in no band leaves that factor at 0.
        foreach (var band in config_MainS_RewardNums)
        {
            if (GameManagerData.gameSave.Ecmp_value >= band.EcpmMin &&
                GameManagerData.gameSave.Ecmp_value < band.EcpmMax)
            {
                _Reward = band.RewNum; //获取红包游戏表对应系数
            }
        }

        foreach (var band in config_MainS_VideoNums)
        {
            if (GameManagerData.gameSave.See_VideoNum >= band.VedioMin &&
                GameManagerData.gameSave.See_VideoNum < band.VedioMax)
            {
                _Video = band.GetNum; //获取红包游戏表对应系数
            }
        }

        foreach (var band in config_MainS_RedNums)
        {
            if (GameManagerData.gameSave.HB_Cion >= band.WxMin && GameManagerData.gameSave.HB_Cion < band.WxMax)
            {
                _Red = band.GetNum; //获取红包游戏表对应系数
            }
        }

        // Example: video 1, pool 2, eCPM 50 and reward 0.5 give 50, and a rate of 1.5 makes it 75;
        // a rate of 0 leaves the product unchanged.
        float DataHB = _Video * _Red * GameManagerData.gameSave.Ecmp_value * _Reward;

        if (HB_Coefficient_temp.rate != 0)
        {
            DataHB = DataHB * HB_Coefficient_temp.rate;
        }

        Debug.Log("红包计算术：" + string.Format("{0}*{1}*{2}*{3}*{4}={5}", _Video, _Red,
            GameManagerData.gameSave.Ecmp_value, _Reward, HB_Coefficient_temp.rate, DataHB));

        // At or above maxRed the amount becomes maxRed, or 10 when maxRed is 0; at or below minRed
        // it becomes 10. A zero factor above therefore ends as 10 whenever minRed is not negative.
        if (DataHB >= HB_Coefficient_temp.maxRed)
        {
            DataHB = (float) HB_Coefficient_temp.maxRed;
            if (HB_Coefficient_temp.maxRed == 0)
            {
                DataHB = 10;
            }
        }
        else if (DataHB <= HB_Coefficient_temp.minRed)
        {
            DataHB = 10;
        }

        // The amount is floored to a whole number, e.g. 37.9 becomes 37.
        return (float) Math.Floor(DataHB); //计算得出最终金额
    }

    /// <summary>
    /// 生成提现文本
    /// </summary>
    /// <param name="Cash_money"></param>
    public void TureMoneyCash_RecordTXT(float Cash_money, string Name = "")
    {
        // The line puts the name first and the amount second (slots {1} then {0}). Each record is
        // keyed by the list's current count as a string, "0", "1" and so on, and holds one entry
        // keyed by the current local time.
        GameManagerData.gameSave.Accumulate_Cash += Cash_money;
        GameManagerData.gameSave.Accumlate_Cash_TxT += String.Format("{1}提现{0}元\n", Cash_money, Name); //提现积累文本增加
        Dictionary<string, float> Record = new Dictionary<string, float>();
        Record.Add(DateTime.Now.ToString(), Cash_money); //当前日期
        GameManagerData.gameSave.record_Cash.Add(GameManagerData.gameSave.record_Cash.Count.ToString(), Record);
    }

    #region Bar条刷新

    public void BarProcess(float start, float end, Image startImg, Image EndImg, Text ParcentTXT, Transform ketixian)
    {
        StartCoroutine(enumerator_Bar(start, end, startImg, EndImg, ParcentTXT, ketixian));
    }

    IEnumerator enumerator_Bar(float start, float end, Image startImg, Image EndImg, Text ParcentTXT,
        Transform ketixian)
    {
        // Progress is measured against CurrentAim_Money × 10000, and end is capped at that value.
        float CurrentAim = CurrentAim_Money * 10000;

        if (end > CurrentAim)
        {
            end = CurrentAim;
        }

        float currentValue = start;

        if (currentValue < end)
        {
            startImg.fillAmount = EndImg.fillAmount = currentValue / CurrentAim;
            do
            {
                // Each frame adds 1, plus 100 while more than 1000 remain, 10 while more than 100
                // remain and 2 while more than 5 remain. From start 0 to end 3000 the first frame
                // reaches 101, and the steps shrink near the end.
                currentValue++;

                if (1000 < end - currentValue)
                {
                    currentValue += 100;
                }
                else if (100 < (end - currentValue))
                {
                    currentValue += 10;
                }
                else if (5 < (end - currentValue))
                {
                    currentValue += 2;
                }

                EndImg.fillAmount = currentValue / CurrentAim;
                ParcentTXT.text = (currentValue / CurrentAim * 100).ToString("f2") + "%";
                yield return null;
            } while (currentValue < end);

            // A fractional start can leave the last step past end, so the final text is taken from
            // end itself.
            ParcentTXT.text = (end / CurrentAim * 100).ToString("f2") + "%";
        }
        else
        {
            // A start at or above end shows the start bar full and 100%.
            startImg.fillAmount = 1;
            ParcentTXT.text = "100%";
        }

        // The cash-out marker shows only when the capped end has reached the target.
        ketixian.gameObject.SetActive(end >= CurrentAim);
        yield return null;
    }

    #endregion

    #region 鱼缸任务数量控制

    private int pop_show_num = 0; //弹窗显示次数累计
    public GM_UI gM_UI;
    public Dictionary<int, Panel_Queue_Data> Panel_Queue_Dic = new Dictionary<int, Panel_Queue_Data>(); //待弹出面板队列
    public bool IsOpenHB;
    public int POP_Show_Num
    {
        get
        {
            return pop_show_num;
        }
        set
        {
            // Negative values clamp to 0, and any set that leaves 0, even when it was already 0,
            // runs Show_Save_POP, so the next waiting panel opens as soon as the count drops to
            // zero.
            pop_show_num = value;
            if(pop_show_num < 0)
            {
                pop_show_num = 0;
            }
            if(pop_show_num == 0)
            {
                Show_Save_POP();
            }
            gM_UI.Pro_Num.text = pop_show_num.ToString("0");
        }
    }
    /// <summary>
    /// 增加或者减少任务鱼缸数量
    /// </summary>
    public void Pig_Task_Num_Add()
    {
        // From level 30 on, the task button and the progress bar's parent are hidden and no
        // progress is counted.
        if (GameManagerData.gameSave.Current_Level_Max >= 30)
        {
            Main_ui.Task_Btn.gameObject.SetActive(false);
            Main_ui.Loading_Img.transform.parent.gameObject.SetActive(false);
            return;
        }

        Task_DIC_State task_DIC_State = GameManagerData.gameSave.Task_PigAward_DIC[
            GameManagerData.gameSave.Task_PigAward_Num];
        //首进任务处理
        if (task_DIC_State.Ident_Num == task_DIC_State.Task_Num)
        {
            Debug.LogError("相等，弹出");
            return;
        }

        // Progress rises by one per call until it equals the target; Comparison_Dic then raises
        // the hint count and points at the task button, and later calls return early, so that
        // happens once.
        GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num].Ident_Num++;
        Comparison_Dic(GameManagerData.gameSave.Task_PigAward_DIC[GameManagerData.gameSave.Task_PigAward_Num]);
    }

    /// <summary>
    /// 鱼缸任务小数量增加进度
    /// </summary>
    public void Get_Small_Task_AddProgress()
    {
        if (GameManagerData.gameSave.Current_Level_Max >= 30)
        {
            Main_ui.Task_Btn.gameObject.SetActive(false);
            Main_ui.Loading_Img.transform.parent.gameObject.SetActive(false);
            return;
        }

        int taskID = GameManagerData.gameSave.Current_Task_ID;
        // The CanReceive check keeps a completed order from adding to the hint count twice.
        if (GameManagerData.gameSave.Ident_DIC[taskID].Ident_Nums[0] == Instance_.indent_Reward_Configs[taskID].Fish_Num[0]
            && GameManagerData.gameSave.Ident_DIC[taskID].Ident_Nums[1] ==
            Instance_.indent_Reward_Configs[taskID].Fish_Num[1]
            && GameManagerData.gameSave.Ident_DIC[taskID].Ident_Nums[2] ==
            Instance_.indent_Reward_Configs[taskID].Fish_Num[2] &&
            GameManagerData.gameSave.Ident_DIC[taskID].task_Type != Task_Type.CanReceive)
        {
            GameManagerData.gameSave.Ident_DIC[taskID].task_Type = Task_Type.CanReceive;
            Tip_Dic(1);
        }
    }

    /// <summary>
    /// 对比并显示指示
    /// </summary>
    /// <param name="task_DIC_"></param>
    public void Comparison_Dic(Task_DIC_State task_DIC_)
    {
        if (task_DIC_.Ident_Num >= task_DIC_.Task_Num)
        {
            Tip_Dic(1);
            pop_Up_Panel.Show_Point(Main_ui.Task_Btn.transform.position);
            // The pointer hides after three seconds; the timer is disposed with this object.
            Observable.Timer(TimeSpan.FromSeconds(3)).Subscribe(_ =>
            {
                Instance_.pop_Up_Panel.Hide_Point();
            }).AddTo(this);

        }
    }

    /// <summary>
    /// 控制任务提示
    /// </summary>
    /// <param name="num"></param>
    public void Tip_Dic(int num)
    {
        // GetAward_Tips is a running total of claimable rewards, and the hint shows while it is
        // above 0.
        GameManagerData.gameSave.GetAward_Tips += num;
        if (GameManagerData.gameSave.GetAward_Tips > 0)
        {
            Main_ui.Task_Hint.gameObject.SetActive(true);
        }
        else
        {
            //如果没有可领取任务时不显示
            Main_ui.Task_Hint.gameObject.SetActive(false);
        }
    }

    #endregion

    #region Bar200推送

    public void Add_200RMB(float start, float end, float MaxValue, Image EndImg, Text ParcentTXT)
    {
        StartCoroutine(enumerator_Bar02(start, end, MaxValue, EndImg, ParcentTXT));
    }

    IEnumerator enumerator_Bar02(float start, float end, float MaxValue, Image EndImg, Text ParcentTXT)
    {
        float currentValue = start;

        if (currentValue < end)
        {
            EndImg.fillAmount = currentValue / MaxValue;
            do
            {
                // Steps are 3 while more than 5 remain, then 1: from start 0 to end 10 the frames
                // show 3, 6, 7, 8, 9 and 10. The text always shows the value over 200, whatever
                // MaxValue is.
                currentValue++;

                if (5 < end - currentValue)
                {
                    currentValue += 2;
                }

                EndImg.fillAmount = currentValue / MaxValue;
                ParcentTXT.text = currentValue + "/200";
                yield return null;
            } while (currentValue < end);
        }

        yield return null;
    }

    #endregion

    public void Refresh_Ecmp()
    {
        GameManagerData.gameSave.IsGetEcpm = true;
        // The fetched eCPM is written into the save through the ref argument and added to today's
        // total, which the reward budget multiplies by 10.
        AdControl.Instance.GetEcmp(ref GameManagerData.gameSave.Ecmp_value);
        GameManagerData.gameSave.Accumulate_Ecpm_Today += GameManagerData.gameSave.Ecmp_value;
    }

    public void Img_ShowTXT(string str, int iconType)
    {
        // Tips are suppressed while the aquarium panel's CanvasGroup alpha is not 0; a null panel
        // never blocks them.
        if (aquarium_panel != null)
            if (aquarium_panel.GetComponent<CanvasGroup>().alpha != 0)
            {
                return;
            }
        UIManager.Instance.ShowPopUp<TipPop_HB>(UIType.PopUp, str, iconType, "TipPop_HB");
    }

    public void TxT_Show(string str, bool force = false)
    {
        // Passing true shows a tip even over the aquarium.
        if (force)
        {
            UIManager.Instance.ShowPopUp<TipPop>(UIType.PopUp, str, "TipPop");
            return;
        }

        if (aquarium_panel != null)
            if (aquarium_panel.GetComponent<CanvasGroup>().alpha != 0)
            {
                return;
            }
        UIManager.Instance.ShowPopUp<TipPop>(UIType.PopUp, str, "TipPop");
    }

    IEnumerator Loading_Fish_GameStart()
    {
        // Spawns each saved pond fish in list order, 0.2 seconds apart, passing true, unlike the
        // top-up in Start, which passes false.
        for (int i = 0; i < GameManagerData.gameSave.WaterFish.Count; i++)
        {
            Fish_Manager.Instance_.pond_Control.Produce_Fish(GameManagerData.gameSave.WaterFish[i], true);
            yield return new WaitForSeconds(0.2f);
        }

        StopCoroutine(Loading_Fish_GameStart());
    }

    /// <summary>
    /// 控制鱼被获取列表表控制方法
    /// </summary>
    /// <param name="Fish_New_ID">鱼ID</param>
    /// <param name="IsAdd">添加还是剔除</param>
    public void WaterFish_Control(int Fish_New_ID, bool IsAdd)
    {
        // The list grows to at most 31 entries; once it holds more than 30, Cut_Method starts at
        // id 0 and swaps the smallest id present for the new one, sending the old id to
        // need_Recycle_Fishs.
        if (IsAdd)
        {
            //用户保护超过30条鱼将剔除最前排鱼
            if (GameManagerData.gameSave.WaterFish.Count > 30)
            {
                Cut_Method(Fish_New_ID, 0);
                return;
            }

            GameManagerData.gameSave.WaterFish.Add(Fish_New_ID);
        }
        else
        {
            // Remove drops only the first matching entry, so a duplicate id needs one call per
            // copy.
            if (GameManagerData.gameSave.WaterFish.Contains(Fish_New_ID))
            {
                GameManagerData.gameSave.WaterFish.Remove(Fish_New_ID);
            }
        }
    }

    /// <summary>
    /// 剔除方法
    /// </summary>
    /// <param name="Fish_New_ID"></param>
    /// <param name="candidate"></param>
    public void Cut_Method(int Fish_New_ID, int candidate)
    {
        // This searches upward from candidate for the smallest id in the list. It recurses once per
        // missing value, so a sparse list costs deep recursion.
        if (GameManagerData.gameSave.WaterFish.Contains(candidate))
        {
            GameManagerData.gameSave.WaterFish.Remove(candidate);
            GameManagerData.gameSave.WaterFish.Add(Fish_New_ID);
            pond_Control.need_Recycle_Fishs.Add(candidate);
            return;
        }

        candidate++;
        Cut_Method(Fish_New_ID, candidate);
    }

    /// <summary>
    /// 优先级弹窗
    /// </summary>
    /// <param name="uiName"></param>
    /// <param name="str"></param>
    public void Panel_Queue_Control<T>(UIType uIType, string uiName, string str = null) where T : UIBase
    {
        // Priority comes from the panel name, lowest first: HB_Panel 0, UnlockFish_UI 1,
        // Singn_Panel 2, Task_Panel 3, PiggyBankUI 4. A second request of the same kind replaces
        // the waiting one, so each kind waits at most once. Unknown names are logged and not
        // queued, but the show check still runs.
        int order = -1;
        Panel_Queue_Data panel_Queue_Data = new Panel_Queue_Data();
        panel_Queue_Data.Init<T>(uIType, uiName, str);
        if (uiName == "HB_Panel")
        {
            order = 0;
        }
        else if (uiName == "UnlockFish_UI")
        {
            order = 1;
        }
        else if (uiName == "Singn_Panel")
        {
            order = 2;
        }
        else if (uiName == "Task_Panel")
        {
            order = 3;
        }
        else if (uiName == "PiggyBankUI")
        {
            order = 4;
        }
        if (order != -1)
        {
            if (Panel_Queue_Dic.ContainsKey(order))
            {
                Panel_Queue_Dic[order] = panel_Queue_Data;
            }
            else
            {
                Panel_Queue_Dic.Add(order, panel_Queue_Data);
            }
        }
        else
        {
            Debug.LogError("添加队列失败：" + uiName);
        }
        /*
         * 任何面板的出现前提下，只有弹窗数量为0时才能执行弹窗
         * 弹窗时自减，弹窗关闭函数中回调再次开始检查弹窗函数
         * 检查函数执行，存在一次弹窗，分别从高到低弹窗
         */
        Show_Save_POP();
    }
    
    public void Show_Save_POP()
    {
        if (Panel_Queue_Dic.Count > 0 && POP_Show_Num == 0)
        {
            // Scans priorities 0 to 99, opens only the lowest one present and removes it. HB_Panel
            // and UnlockFish_UI receive the stored string; the other three do not. Nothing opens
            // while POP_Show_Num is not 0.
            for (int i = 0; i < 100; i++)
            {
                if (Panel_Queue_Dic.ContainsKey(i))
                {
                    if (i == 0)
                    {
                        UIManager.Instance.ShowPopUp<HB_Panel>(UIType.PopUp, Panel_Queue_Dic[i].str, "HB_Panel");
                    }
                    else if (i == 1)
                    {
                        UIManager.Instance.ShowPopUp<UnlockFish_UI>(UIType.PopUp, Panel_Queue_Dic[i].str, "UnlockFish_UI");
                    }
                    else if (i == 2)
                    {
                        UIManager.Instance.ShowPopUp<Singn_Panel>(UIType.PopUp, "Singn_Panel");
                    }
                    else if (i == 3)
                    {
                        UIManager.Instance.ShowPopUp<Task_Panel>(UIType.PopUp, "Task_Panel");
                    }
                    else if (i == 4)
                    {
                        UIManager.Instance.ShowPopUp<PiggyBankUI>(UIType.PopUp, "PiggyBankUI");
                    }

                    Panel_Queue_Dic.Remove(i);
                    break;
                }
            }
        }
    }
}
