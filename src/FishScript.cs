/*
 * Drives one fish on the pond UI: it wanders between random points, may swim to a bait and bite
 * it, then runs a stamina countdown while the player reels it in. Reset_Value or Reset_Sky_Value
 * prepares a pooled fish and calls Swim_Point. Swim_Point picks a target and calls Swimming, whose
 * completion either despawns the fish at the pond edge or calls Swim_Point again. Swimming_Look
 * interrupts that loop through the shared tween fields, and KillALL_Tween stops them all. After a
 * bite, Eat_ofter hands control to the rod, Call_Back sets the hooked pose, and Fish_Stamina
 * starts the countdown that Update drains until player01.Player_Succese is called.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using LL_Framework;
using UniRx;

public class FishScript : LL_MethodManager
{
    public FishType fishType;//鱼的类型
    public RectTransform Fish_Width_Height;//宽高
    public RectTransform Pond_Width_Height;//宽高
    /// <summary>
    /// Spine clip names by position: 0 is the bite clip and 3 the struggle clip. Random.Range(1, 3)
    /// with int bounds excludes 3, so idle picks are only index 1 or 2.
    /// </summary>
    string[] Anim_Names = new string[] { "Bite", "Idle01", "Idle02", "Struggle" };
    /// <summary>
    /// Only Talk_Contents[0] is read in this class, by Call_Back.
    /// </summary>
    string[] Talk_Contents = new string[] { "救命啊！", "刚刚发生了什么，吓死宝宝了！", };
    string[] Talk_Fish_Bait = new string[] { "有好吃的！", "美味我来拉，嘿嘿嘿！", "让我们交融在一起", "我在马路边看见一只虫", "你是我的小呀小虫虫", "像暗杀似绕到你背后" };
    string[] Boring_Talk = new string[] { "蹦沙拉卡！", "奔波儿灞  灞波儿奔", "我心爱的美人鱼你在哪", "我是那只披着羊皮的鱼", "有点饿了呀！", "我什么时候能进化成暴鲤龙", "嗷呜！" };
    /// <summary>
    /// Set once the fish has taken the bait. While it is true, Scare_Away returns early and a
    /// finished swim does not pick a new point. Reset_Value, Reset_Sky_Value and Struggle_Succese
    /// clear it.
    /// </summary>
    public bool Is_Aim;//是否被鱼钩勾住
    public SkeletonGraphic Anim;//动画
    /// <summary>
    /// Guards Swimming_Look against re-entry. It is set when the fish heads for a hook and cleared
    /// when the fish gives up, is scared off, escapes or is reset.
    /// </summary>
    public bool LookTheHookIng = false;//正在游往鱼钩
    /// <summary>
    /// Inactive while the fish approaches a hook and for two seconds after Pasu_Box_Check; active
    /// again after a reset.
    /// </summary>
    public Transform Cube;//判断鱼有没有死的一个方块
    public ParticleSystem struggle;
    public bool Is_Struggle = false;//是否是挣扎开始
    public ParticleSystem Struggle_Bubble;
    public ParticleSystem Debuff;

    /// <summary>
    /// Reinitialises a pooled fish for the water. While the fish ID map is still empty it retries
    /// every 0.2 seconds. Once the map has entries it derives Fish_Level, clears hook state,
    /// removes any hook canvas and starts wandering.
    /// </summary>
    public void Reset_Value(int id, bool IsFly_Fish = false)
    {
        player01 = null;
        Fish_New_ID = id;
        IsFlyFish = IsFly_Fish;
        // Retries later instead of running with an empty map. AddTo ties the timer to this
        // component's lifetime.
        if (GameManager.Instance_.Fish_ID_Map.Count == 0)
        {
            this.AddTo(Observable.Timer(System.TimeSpan.FromSeconds(0.2f)).Subscribe((_) =>
            {
                Reset_Value(id, IsFly_Fish);
            }));
            return;
        }
        for (int i = 0; i < GameManager.Instance_.Fish_ID_Map.Count; i++)
        {
            // Map entries are stored one lower than Fish_ID. A match at index i gives level i + 1,
            // e.g. a match at index 0 gives level 1. If no entry matches, Fish_Level keeps its
            // previous value.
            if (Fish_ID == GameManager.Instance_.Fish_ID_Map[i] + 1)
            {
                Fish_Level = i + 1;
                break;
            }
        }

        fishType = FishType.small;
        Is_Aim = false;
        LookTheHookIng = false;
        Cube.gameObject.SetActive(true);
        Swim_Point();
        SetCanvas(false);
    }

    /// <summary>
    /// Same setup as Reset_Value for a fish arriving from the sky, but it also picks the type. A
    /// config with F_Type 1 whose level does not exceed Current_Level_Max becomes small; anything
    /// else becomes pig. Example: Fish_ID 3 reads all_Fish_Configs[2]; with F_Type 1, level 2 and
    /// Current_Level_Max 4 the fish is small, and at level 5 it is pig.
    /// </summary>
    public void Reset_Sky_Value(int id)
    {
        player01 = null;
        Fish_New_ID = id;
        IsFlyFish = true;
        if (GameManager.Instance_.Fish_ID_Map.Count == 0)
        {
            this.AddTo(Observable.Timer(System.TimeSpan.FromSeconds(0.2f)).Subscribe((_) =>
            {
                Reset_Sky_Value(id);
            }));
            return;
        }
        for (int i = 0; i < GameManager.Instance_.Fish_ID_Map.Count; i++)
        {
            if (Fish_ID == GameManager.Instance_.Fish_ID_Map[i] + 1)
            {
                Fish_Level = i + 1;
                break;
            }
        }

        // 除了普通鱼之外，奖励鱼都不飞
        if (GameManager.Instance_.all_Fish_Configs[Fish_ID - 1].F_Type == 1 && Fish_Level <= GameManagerData.gameSave.Current_Level_Max)
        {
            fishType = FishType.small;

        }
        else
        {
            fishType = FishType.pig;
        }
        Is_Aim = false;
        LookTheHookIng = false;
        Cube.gameObject.SetActive(true);
        Swim_Point();
        SetCanvas(false);
    }


    /// <summary>
    /// One-based: config lookups use all_Fish_Configs[Fish_ID - 1].
    /// </summary>
    public int Fish_ID;//鱼的id
    /// <summary>
    /// Per-instance identifier passed to WaterFish_Control and Despwan_Fish and matched against
    /// need_Recycle_Fishs.
    /// </summary>
    public int Fish_New_ID;//怨种的鱼ID
    public bool IsFlyFish;//判断是不是天空飞过来的鱼
    /// <summary>
    /// Captured in Awake and restored in Swim_Point before a new bubble shows, because struggling
    /// reparents the bubble to the bar.
    /// </summary>
    public Vector3 Default_Pos;//气泡的原始位置
    public int Fish_Level = 0;//鱼的等级
    private Button fishBtn;//鱼的按钮

    //专属进度条功能
    public Image Yellow_Bar;//黄色底的图片
    /// <summary>
    /// Added to deltaTime in the next countdown step, then zeroed so it applies only once.
    /// </summary>
    private float percentage;//延迟计算减去挣扎时间
    public Transform TextTrans;//路边话体
    public Text TalkText;//路边话高
    private Vector3 BarOrigin_Pos;//初始的坐标
    /// <summary>
    /// Half the bar's offset from the fish at Start. Update keeps the bar at the fish position plus
    /// this y component, so the bar stays above the fish while the fish rotates.
    /// </summary>
    private Vector3 Bar_Fish_Normal;
    /// <summary>
    /// Tween handles are kept so that KillALL_Tween and Swimming_Look can stop movement already in
    /// flight.
    /// </summary>
    private Tween SwimDotween;
    private Tween Swim_To_Hook;
    private Tween Loop_Hook;

    private Tween Look_Ratation;
    private Tween Look_Ratation_Two;
    /// <summary>
    /// Player whose line this fish reached. It is set on arrival at the hook and cleared on reset.
    /// Update, Eat_ofter and Fish_Stamina dereference it, so they must run after that point.
    /// </summary>
    private PlayerControl player01;

    /// <summary>
    /// Looks up children by fixed names, so the prefab needs Bar_BG with Bar and Yellow_Bar, a warm
    /// particle under Bar, and Talk with a Text as its first child. The bar is hidden by disabling
    /// its Canvas rather than its object, so it keeps its position.
    /// </summary>
    private void Awake()
    {
        Stamina_BG = transform.Find("Bar_BG");
        Stamina_Bar = Stamina_BG.transform.Find("Bar").GetComponent<Image>();
        Yellow_Bar = Stamina_BG.transform.Find("Yellow_Bar").GetComponent<Image>();
        Debuff = Stamina_Bar.transform.Find("warm").GetComponent<ParticleSystem>();
        TextTrans = transform.Find("Talk");
        TalkText = TextTrans.GetChild(0).GetComponent<Text>();
        Default_Pos = TextTrans.localPosition;
        Stamina_BG.GetComponent<Canvas>().enabled = false;
        Debuff.Stop();
        Stamina_BG.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds a transparent clickable overlay the size of the animation rect, starting inactive. A
    /// click pauses the Cube check, stops all tweens and calls Sell_Money_02. The bar offset is
    /// measured here from the positions at start.
    /// </summary>
    private void Start()
    {
        GameObject Fish_Btn = new GameObject("Get_Btn");
        Fish_Btn.transform.SetParent(transform);
        // A clear Image gives the Button a raycast target; without a Graphic, clicks would not
        // register.
        Fish_Btn.AddComponent<Image>().color = Color.clear;
        fishBtn = Fish_Btn.AddComponent<Button>();
        fishBtn.transform.localScale = Vector3.one;
        fishBtn.transform.localPosition = Anim.transform.localPosition;
        fishBtn.GetComponent<RectTransform>().sizeDelta = Anim.GetComponent<RectTransform>().sizeDelta;
        fishBtn.onClick.AddListener(() =>
        {
            Pasu_Box_Check();
            KillALL_Tween();
            Sell_Money_02();
        });
        fishBtn.gameObject.SetActive(false);
        BarOrigin_Pos = Stamina_BG.transform.position;
        Bar_Fish_Normal = (BarOrigin_Pos - transform.position) / 2f;
    }

    /// <summary>
    /// 发射路边说话
    /// </summary>
    /// <param name="str"></param>
    public void SendTalk_01(string str)
    {
        // Only pig fish speak. The bubble hides after three seconds divided by game speed, e.g.
        // 1.5 seconds at speed 2.
        if (fishType == FishType.pig)
        {
            TextTrans.gameObject.SetActive(true);
            TalkText.text = str;
            this.AddTo(Observable.Timer(System.TimeSpan.FromSeconds(3 / GameManager.Instance_.Game_Speed_Multiple_)).Subscribe((_) =>
            {
                TextTrans.gameObject.SetActive(false);
                TalkText.text = "";
            }));
        }
    }

    /// <summary>
    /// Runs the struggle countdown while Is_Stamina_Start is set. The first frame moves the talk
    /// bubble under the bar and starts the particles. Every frame keeps the bar upright above the
    /// fish.
    /// </summary>
    private void Update()
    {
        #region 进度计算
        if (Is_Stamina_Start)
        {
            if (!Is_Struggle)
            {
                TextTrans.SetParent(Stamina_BG.transform);
                Is_Struggle = true;
                struggle.Play();
                Struggle_Bubble.Play();
                TextTrans.localScale = transform.localScale * -1f;
            }
            //血条循环
            Stamina_BG.transform.eulerAngles = Vector3.zero;
            Stamina_BG.transform.position = transform.position + new Vector3(0, Bar_Fish_Normal.y);
            // The countdown pauses while Play_Guide is set. Example: with Stamina_Times_Bg_ 5 and
            // 2 seconds elapsed, the fill is 3 / 5 = 0.6.
            if (Stamina_Times_ > 0f && !GameManager.Instance_.Play_Guide)
            {
                Stamina_Times_ -= Time.deltaTime + percentage;
                percentage = 0;
                Stamina_Bar.fillAmount = Stamina_Times_ / Stamina_Times_Bg_;
                // When time runs out, the bar hides, the effects stop and the player's
                // Player_Succese is called.
                if (Stamina_Times_ <= 0f)
                {
                    Is_Stamina_Start = false;
                    Stamina_BG.GetComponent<Canvas>().enabled = false;
                    Debuff.Stop();
                    player01.Player_Succese();
                    Is_Struggle = false;
                    struggle.Stop();
                    Struggle_Bubble.Stop();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 关闭气泡一会
    /// </summary>
    public void Pasu_Box_Check()
    {
        // The two-second delay is not scaled by game speed, unlike most timings here.
        Cube.gameObject.SetActive(false);
        this.AddTo(Observable.Timer(System.TimeSpan.FromSeconds(2)).Subscribe((_) =>
        {
            Cube.gameObject.SetActive(true);
        }));
    }
    /// <summary>
    /// 点击卖钩子
    /// </summary>
    public void Sell_Money(Action action)
    {
        // Moves the fish to the pond root and turns it by its facing. It then flies the fish 500
        // units up over 0.5 seconds divided by game speed, and only then awards rewards and
        // despawns it.
        transform.SetParent(Fish_Manager.Instance_.pond_Control.transform);
        if (transform.localScale.x > 0)
        {
            transform.eulerAngles = new Vector3(0, 0, -90f);
        }
        else
        {
            transform.localScale = new Vector3(transform.localScale.x, Mathf.Abs(transform.localScale.y));
            transform.eulerAngles = new Vector3(0, 0, 90);
        }
        GameManager.Instance_.WaterFish_Control(Fish_New_ID, false);
        transform.DOLocalMoveY(500f, 0.5f / GameManager.Instance_.Game_Speed_Multiple_).SetEase(Ease.Linear).OnComplete(() =>
        {

            GameManager.Instance_.Add_EXP(5);
            GameManager.Instance_.Add_FishBoom(7);
            float RMB_fish = GameManager.Instance_.all_Fish_Configs[Fish_ID - 1].RMB_fish;

            // Currency is added only while the day's total is under 200000. RMB_Cion above 1900000
            // lowers the amount to 1, and above 1850000 lowers it to 5. Example: 1860000 gives 5
            // and 1950000 gives 1.
            if (GameManagerData.gameSave.The_Day_GetRMB < 200000)
            {
                if (GameManagerData.gameSave.RMB_Cion > 1900000)
                {
                    RMB_fish = 1;
                }
                else if (GameManagerData.gameSave.RMB_Cion > 1850000)
                {
                    RMB_fish = 5;
                }
                GameManager.Instance_.Add_RMB(RMB_fish);
                GameManagerData.gameSave.The_Day_GetRMB += RMB_fish;
            }
            // The popup and despawn run whether or not currency was added.
            GameManager.Instance_.Fly_Pop(Fly_Type.RMB, transform.position, Vector2.zero);
            Fish_Manager.Instance_.pond_Control.Despwan_Fish(transform, true);
        });
    }
    /// <summary>
    /// 点击卖猪
    /// </summary>
    public void Sell_Money_02()
    {
    }
    /// <summary>
    /// Sends the fish toward a hook point. With Eating, it goes straight to the bait, nudges once,
    /// becomes hooked, parents itself under the bait and plays the bite clip, whose end calls
    /// Eat_ofter. Otherwise it swims to Aim_Pos, bobs at the bait, straightens, frees its slot and
    /// resumes wandering.
    /// </summary>
    public void Swimming_Look(Transform Aim_Pos, int PointNum, Line_Script line_Script, bool Eating = false)
    {
        if (LookTheHookIng)
        {
            return;
        }
        LookTheHookIng = true;
        Cube.gameObject.SetActive(false);
        Anim.AnimationState.SetAnimation(0, Anim_Names[UnityEngine.Random.Range(1, 3)], true);
        // Registers with the line. Within this method it is removed only in the non-eating branch.
        line_Script.fishScripts.Add(this);
        if (transform.localPosition.x < Aim_Pos.localPosition.x)
        {
            // Scales the bubble by the inverse of the fish scale so its net size stays 1. Example:
            // a fish scaled 0.5 gives the bubble a scale of 2.
            TextTrans.localScale = new Vector3((-1f / Mathf.Abs(transform.localScale.x)), (1f / transform.localScale.y));
        }
        else
        {
            TextTrans.localScale = new Vector3((1f / Mathf.Abs(transform.localScale.x)), (1f / transform.localScale.y));
        }
        if (SwimDotween != null)
        {
            SwimDotween.Kill(false);
        }
        //旋转矩阵
        if (transform.position.y < Aim_Pos.parent.position.y)
        {
            // Tilts 20 degrees, with the sign taken from the x scale. When the heights are equal,
            // no tilt tween is made and Look_Ratation keeps its old handle.
            Look_Ratation = transform.DORotate(new Vector3(0, 0, -20f * transform.localScale.x), .2f / GameManager.Instance_.Game_Speed_Multiple_);
        }
        else if (transform.position.y > Aim_Pos.parent.position.y)
        {
            Look_Ratation = transform.DORotate(new Vector3(0, 0, 20f * transform.localScale.x), .2f / GameManager.Instance_.Game_Speed_Multiple_);
        }
        if (Eating)
        {
            // player01 is assigned only when this move completes, so the bite callbacks depend on
            // it finishing first.
            Swim_To_Hook = transform.DOMove(line_Script.Bait.position, 1f / GameManager.Instance_.Game_Speed_Multiple_).OnComplete(() =>
            {
                player01 = line_Script.player;
                //结束
                Loop_Hook = transform.DOMove(line_Script.Bait.position, 0.2f / GameManager.Instance_.Game_Speed_Multiple_).SetLoops(1, LoopType.Yoyo).OnComplete(() =>
                {
                    Is_Aim = true;
                    line_Script.ScareAwayFish();
                    transform.SetParent(line_Script.Bait);
                    // Hides the bait image so only the fish shows on the hook.
                    player01.Bait.GetComponent<Image>().enabled = false;
                    //开始抢鱼饵
                    PlaySpineAddEvent(Anim, Anim_Names[0], false, Eat_ofter);
                });
            });
        }
        else
        {
            Swim_To_Hook = transform.DOMove(Aim_Pos.position, 1f / GameManager.Instance_.Game_Speed_Multiple_).OnComplete(() =>
            {
                player01 = line_Script.player;
                //结束
                Loop_Hook = transform.DOMove(line_Script.Bait.position, 0.4f / GameManager.Instance_.Game_Speed_Multiple_).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
                {
                    //结束
                    Look_Ratation_Two = transform.DORotate(Vector3.zero, 1f / GameManager.Instance_.Game_Speed_Multiple_).OnComplete(() =>
                    {
                        line_Script.fishScripts.Remove(this);
                        // Frees hook slot PointNum so another fish can be sent there.
                        line_Script.Point_SetNums[PointNum] = false;
                        LookTheHookIng = false;
                        Swim_Point();
                    });
                });
            });
        }
    }

    /// <summary>
    /// Kills each stored tween without completing it, so no OnComplete callback goes on to
    /// Swim_Point or hooking.
    /// </summary>
    public void KillALL_Tween()
    {
        if (SwimDotween != null)
        {
            SwimDotween.Kill(false);
        }
        if (Swim_To_Hook != null)
        {
            Swim_To_Hook.Kill(false);
        }

        if (Loop_Hook != null)
        {
            Loop_Hook.Kill(false);
        }

        if (Look_Ratation_Two != null)
        {
            Look_Ratation_Two.Kill(false);
        }

        if (Look_Ratation != null)
        {
            Look_Ratation.Kill(false);
        }
    }

    /// <summary>
    /// 被声音吓走
    /// </summary>
    public void Scare_Away()
    {
        // Stops movement, clears the approach flag and straightens over 0.5 seconds not scaled by
        // game speed, then wanders again.
        if (Is_Aim)
        {
            return;
        }
        LookTheHookIng = false;
        KillALL_Tween();
        transform.DORotate(Vector3.zero, 0.5f).OnComplete(() =>
        {
            Swim_Point();
        });
    }

    /// <summary>
    /// 游动方式
    /// </summary>
    public void Swim_Point()
    {
        // The target lies one to four fish-widths ahead in the facing direction (a positive x
        // scale moves left) and up to half a fish-height up or down. Example: at x -300 facing
        // left, with width 100 and a roll of 3, the target x of -600 is clamped to -550 and Speed
        // halves to 0.25.
        float Num_x = UnityEngine.Random.Range(1f, 4f) * Fish_Width_Height.rect.width;
        float Num_y = Fish_Width_Height.rect.height / 2;
        float Speed = 0.5f;
        Vector2 v2;
        if (transform.localScale.x > 0)
        {
            float X_ = transform.localPosition.x - Num_x;
            if (transform.localPosition.x - Num_x < -550)
            {
                X_ = -550;
                Speed /= 2;
            }
            v2 = new Vector2(X_, transform.localPosition.y + UnityEngine.Random.Range(-Num_y, Num_y));
        }
        else
        {
            float X_ = transform.localPosition.x + Num_x;
            if (transform.localPosition.x + Num_x > 550)
            {
                X_ = 550;
                Speed /= 2;
            }
            v2 = new Vector2(X_, transform.localPosition.y + UnityEngine.Random.Range(-Num_y, Num_y));
        }

        // One chance in twenty, since Range(0, 20) yields 0 to 19. The bubble is moved back under
        // the fish and reset first, in case struggling reparented it. Nothing happens if a bubble
        // is already visible.
        if (UnityEngine.Random.Range(0, 20) == 19)
        {
            if (!TextTrans.gameObject.activeInHierarchy)
            {
                TextTrans.SetParent(transform);
                TextTrans.localScale = Vector3.one;
                TextTrans.eulerAngles = Vector3.zero;
                TextTrans.localPosition = Default_Pos;
                SendTalk_01(GameManager.Instance_.fish_Talk_Configs[UnityEngine.Random.Range(0, GameManager.Instance_.fish_Talk_Configs.Count)].Name);
            }
            
        }
        // Caps the target height at y 330.
        if (v2.y > 330)
        {
            v2 = new Vector2(v2.x, 330);
        }
        Swimming(v2, Speed);
    }

    /// <summary>
    /// Tweens linearly to Aim_Pos over 6 seconds when the x distance exceeds 360, otherwise 3,
    /// divided by game speed. On arrival past ±500 in x the fish despawns. Otherwise, if it is not
    /// hooked, it picks a new point, which forms the wander loop.
    /// </summary>
    public void Swimming(Vector2 Aim_Pos, float speed)
    {
        Anim.AnimationState.SetAnimation(0, Anim_Names[UnityEngine.Random.Range(1, 3)], true);
        float time_ = 0f;
        if (Mathf.Abs(transform.localPosition.x - Aim_Pos.x) > 360)
        {
            time_ = 6;
        }
        else
        {
            time_ = 3;
        }

        if (transform.localPosition.x < Aim_Pos.x)
        {
            TextTrans.localScale = new Vector3((-1f / Mathf.Abs(transform.localScale.x)), (1f / transform.localScale.y));
        }
        else
        {
            TextTrans.localScale = new Vector3((1f / Mathf.Abs(transform.localScale.x)), (1f / transform.localScale.y));
        }

        SwimDotween = transform.DOLocalMove(Aim_Pos, time_ / GameManager.Instance_.Game_Speed_Multiple_).SetEase(Ease.Linear).OnComplete(() =>
        {
            //如果到头了就放生，在Fish_Manager里面
            if (transform.localPosition.x > 500 || transform.localPosition.x < -500)
            {
                // Does not despawn a fish that is already inactive.
                if (!gameObject.activeInHierarchy)
                {
                    return;
                }
                // A fish listed in need_Recycle_Fishs is removed from that list and despawned
                // without the fly flag and ID. Others are despawned with them.
                foreach (var item in GameManager.Instance_.pond_Control.need_Recycle_Fishs)
                {
                    if (GameManager.Instance_.pond_Control.need_Recycle_Fishs.Contains(Fish_New_ID))
                    {
                        GameManager.Instance_.pond_Control.need_Recycle_Fishs.Remove(Fish_New_ID);
                        Fish_Manager.Instance_.pond_Control.Despwan_Fish(transform, false);
                        return;
                    }
                }

                Fish_Manager.Instance_.pond_Control.Despwan_Fish(transform, false, IsFlyFish, Fish_New_ID);
                return;
            }
            if (!Is_Aim)
            {
                Swim_Point();
            }
        });
    }

    //吃完上钩，比如上钩的是猪
    public void Eat_ofter()
    {
        // Runs when the bite clip ends and passes Call_Back to the rod together with the player.
        player01.fishingRod.Fish_Catch_Bait(Call_Back, player01);
    }

    /// <summary>
    /// Reacts to being caught. There is a 30% chance (Range(0, 10) below 3) of a cry, which shows
    /// only for pigs. The fish hands itself to the player by type and turns 90 degrees by its
    /// facing. Unless game speed is exactly 2, the turn is animated over one second with the
    /// struggle clip; at speed 2 it is instant.
    /// </summary>
    public void Call_Back(PlayerControl player)
    {
        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            SendTalk_01(Talk_Contents[0]);
        }
        //鱼的挣扎
        if (fishType == FishType.pig)
        {
            player.Get_PigFish(this);
            //倍速设置
            if (GameManager.Instance_.Game_Speed_Multiple_ != 2f)
            {
                Anim.AnimationState.SetAnimation(0, Anim_Names[3], true);
            }
        }
        else if (fishType == FishType.small)
        {
            player.Get_SmallFish(this);
            //倍速设置
            if (GameManager.Instance_.Game_Speed_Multiple_ != 2f)
            {
                Anim.AnimationState.SetAnimation(0, Anim_Names[3], true);
            }
        }
        //倍速设置
        if (GameManager.Instance_.Game_Speed_Multiple_ != 2f)
        {
            //下鱼的话
            transform.DOLocalRotate(new Vector3(0f, 0f, transform.localScale.x * -1 * 90f), 1f);
        }
        else
        {
            transform.eulerAngles = new Vector3(0f, 0f, transform.localScale.x * -1 * 90f);
        }
    }

    /// <summary>
    /// 胜利的话
    /// </summary>
    public void Struggle_Succese()
    {
        Is_Stamina_Start = false;
        Stamina_BG.GetComponent<Canvas>().enabled = false;
        Debuff.Stop();
        Is_Aim = false;
        transform.SetParent(Pond_Width_Height);
        transform.localEulerAngles = Vector3.zero;
        Anim.AnimationState.SetAnimation(0, Anim_Names[1], true);
        Swim_Point();
        Is_Struggle = false;
        struggle.Stop();
        Struggle_Bubble.Stop();
        LookTheHookIng = false;
        //新钓到的鱼
        if (GameManagerData.gameSave.The_Days == 1)
        {
            AdControl.Instance.NumberPoint("new_fish_fail", Fish_Level + "");
        }
    }

    /// <summary>
    /// Remaining struggle seconds, counted down in Update.
    /// </summary>
    public float Stamina_Times_;//挣扎的时间
    /// <summary>
    /// Starting value of Stamina_Times_ and the denominator of the bar fill.
    /// </summary>
    public float Stamina_Times_Bg_;//挣扎的时间

    //替代原图
    public Image Stamina_Bar;
    public Transform Stamina_BG;//move位置
    public bool Is_Stamina_Start = false;//进度条是否开始

    /// <summary>
    /// Starts the countdown from Fish_Manager.Fish_Stamina seconds and needs player01 set. Both
    /// fish types count down, but only pigs show the bar canvas.
    /// </summary>
    public void Fish_Stamina()
    {
        player01.Player_Stamina();
        Stamina_Times_Bg_ = Stamina_Times_ = Fish_Manager.Instance_.Fish_Stamina;
        Stamina_Bar.fillAmount = 1f;
        Is_Stamina_Start = true;
        GameManager.Instance_.StartMusic(8);
        if (fishType == FishType.pig)
        {
            Stamina_BG.GetComponent<Canvas>().enabled = true;
            return;
        }
        Stamina_BG.GetComponent<Canvas>().enabled = false;
        Debuff.Stop();
    }

    /// <summary>
    /// With IsHook, adds or reuses a Canvas with override sorting at order 5, so the fish draws by
    /// its own order rather than its hierarchy order. Otherwise it removes any Canvas.
    /// </summary>
    public void SetCanvas(bool IsHook = false)
    {
        Canvas canvas = transform.gameObject.GetComponent<Canvas>();
        if (IsHook)
        {
            if (canvas == null)
            {
                canvas = transform.gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = 5;
        }
        else
        {
            if (canvas != null)
            {
                Destroy(transform.gameObject.GetComponent<Canvas>());
            }
        }
    }

    /// <summary>
    /// Touching a collider tagged Lake spawns a spray at the fish and calls StartMusic(7).
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        //丢烟雾弹
        if (collision.transform.tag == "Lake")
        {
            Fish_Manager.Instance_.Spray_Method(transform.position);
            GameManager.Instance_.StartMusic(7);
        }
    }
}
