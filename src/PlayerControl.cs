/*
 * Runs one fisher character through a repeating cycle: cast, wait, hook a fish, then reel it in or
 * lose it, and cast again. Spine animations are picked by index from Anim_Names, rod and line
 * moves are DOTween rotations, and UniRx timers chain the delays. Many durations are divided by
 * GameManager.Instance_.Game_Speed_Multiple_, so a multiplier of 2 halves them. Get_PigFish or
 * Get_SmallFish stores the hooked fish in Troll_The_Fish, which Player_Stamina, Player_Succese,
 * Get_Fish and No_Fish read; Again_Throwing clears it before the next cast.
 */
using System;
using UnityEngine;
using Spine;
using LL_Framework;
using DG.Tweening;
using Spine.Unity;
using UniRx;
using UnityEngine.UI;

public class PlayerControl : LL_MethodManager
{
    public SkeletonGraphic Anim;
    /// <summary>
    /// Order matters: index 2 casts, 3 to 6 are idle faces, 7 and 8 are the sitting and standing
    /// lifts, 10 is the looping hold, 11 is Happy and 12 is Sadness.
    /// </summary>
    private string[] Anim_Names = new string[] {
        //钓鱼动画3种motion  竿子2种
        //坐下：Catch_Sit，站着：Catch_Stand，晃小鱼：Fish_throwing_rod
        //Idle01~04：待机，Pole_lifting_Sit：坐下起杆， Pole_lifting_Stand：站着起杆
        //脱鱼后继续初始钓：Take_up_Sit\Take_up_Stand

        //情绪动作
        //抬头：Happy，捂嘴：Sadness
        "Catch_Sit", "Catch_Stand", "Fish_throwing_rod", "Idle01", "Idle02", "Idle03", "Idle04", "Pole_lifting_Sit", "Pole_lifting_Stand", "Take_up_Sit", "Take_up_Stand", "Happy", "Sadness"
    };
    public FishingRod fishingRod;
    private Vector3 Rod_Vecter3;
    /// <summary>
    /// 角色手骨骼
    /// </summary>
    public Transform Bone10;
    /// <summary>
    /// 鱼竿的根节点
    /// </summary>
    public Transform FishRod;
    /// <summary>
    /// 鱼饵
    /// </summary>
    public Transform Bait;

    /// <summary>
    /// 提示
    /// </summary>
    public Text Temp_Times;
    //是否开始垂钓
    public bool IsGoFishinng;
    /// <summary>
    /// 是否钓上鱼了
    /// </summary>
    public bool IsHaveFish;
    /// <summary>
    /// Set by ThrowingStart. Once true, Update snaps the rod root to the hand bone every frame so
    /// the rod follows the animation.
    /// </summary>
    private bool RodCanMove;
    /// <summary>
    /// Counts down while IsGoFishinng is set. At zero, Update clears IsGoFishinng and reloads this
    /// timer from Times_Fish.
    /// </summary>
    public float TempTimes = 3;
    //两次钓鱼之间的间隔时长
    public float Times_Fish = 3;
    /// <summary>
    /// 方向
    /// </summary>
    public int Direction = 1;
    private bool IsSuccess;
    public Transform TextTrans;
    /// <summary>
    /// 这条鱼要集满加速条
    /// </summary>
    public ParticleSystem FishComing_Effct;
    /// <summary>
    /// 获得新鱼竿提示
    /// </summary>
    public ParticleSystem GetNewRodEffect;
    /// <summary>
    /// Holds the bubble's hide timer so a new message can cancel the old one. Kill(false) skips its
    /// OnComplete, so the earlier timer cannot hide the new text.
    /// </summary>
    public Tween tween;
    public void GetNewRod_Talk()
    {
        SendTalk_02("获得新鱼竿啦！");
        GetNewRodEffect.Play();
    }
    /// <summary>
    /// 提示框
    /// </summary>
    public bool GetFish;
    /// <summary>
    /// Does nothing while GetFish is set, i.e. while a SendTalk_02 message is showing. Its own hide
    /// timer also leaves such a message alone.
    /// </summary>
    public void SendTalk_01()
    {
        if (GetFish)
        {
            return;
        }
        // Random.Range with int bounds excludes the top, so any config entry can be picked. An
        // empty player_Configs list makes the index throw.
        string str = GameManager.Instance_.player_Configs[UnityEngine.Random.Range(0, GameManager.Instance_.player_Configs.Count)].Name;
        TextTrans.gameObject.SetActive(true);
        Temp_Times.text = str;
        Observable.Timer(TimeSpan.FromSeconds(3f)).Subscribe(_ =>
        {
            if (GetFish)
            {
                return;
            }
            TextTrans.gameObject.SetActive(false);
            Temp_Times.text = "";
        }).AddTo(this);
    }
    public void SendTalk_02(string str)
    {
        GetFish = true;
        if (tween != null)
        {
            tween.Kill(false);
        }
        TextTrans.gameObject.SetActive(true);
        Temp_Times.text = str;
        // The Z-scale tween serves as a delay of 3 / Game_Speed_Multiple_ seconds, e.g. 1.5 s at
        // speed 2. When it ends, the flag clears and the bubble hides.
        tween = Stamina_Bar_.transform.DOScaleZ(1, 3 / GameManager.Instance_.Game_Speed_Multiple_).OnComplete(() =>
          {
              GetFish = false;
              TextTrans.gameObject.SetActive(false);
              Temp_Times.text = "";
          });
    }
    /// <summary>
    /// 动画表情
    /// </summary>
    public bool IsTakeFish = true;
    public float FaceTimes_Normal = 3;
    public float FaceTimes = 3;
    private void Start()
    {
        // Passes a random whole number from 10 to 19, together with SendTalk_01, to the inherited
        // InterVal.
        InterVal(UnityEngine.Random.Range(10, 20), SendTalk_01);
        // A negative X scale means the character is mirrored. The bait is flipped to match, and
        // Direction becomes -1 below so rod angles mirror too.
        if (this.transform.localScale.x < 0)
        {
            Bait.localScale = new Vector3(-1, 1);
        }

        //防止没进入游戏完成新手引导闲置计时器为0导致第一回合钓鱼没用
        Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
        {
            // The first cast waits 0.5 s, and no cast starts here while the guide is unfinished.
            if (!GameManagerData.gameSave.FinishGuide)
            {
                return;
            }
            ThrowingStart();
        }).AddTo(this);

        if (this.transform.localScale.x < 0)
        {
            Direction = -1;
        }
        Stamina_BG_.gameObject.SetActive(true);
        // The bar object is activated but its Canvas is disabled, so it stays hidden until
        // Player_Stamina shows it for a pig fish.
        Stamina_BG_.GetComponent<Canvas>().enabled = false;

    }
    public void ThrowingStart()
    {
        ThrowingRod();
        RodCanMove = true;
    }
    private void Update()
    {
        if (IsGoFishinng && TempTimes > 0)
        {
            TempTimes -= Time.deltaTime;
            if (TempTimes <= 0)
            {
                IsGoFishinng = false;
                TempTimes = Times_Fish;
            }
        }
        if (RodCanMove)
        {
            FishRod.transform.position = Bone10.position;
        }
        //钓竿体力条自动消耗
        if (Is_Stamina_Start && Stamina_Times > 0 && GameManager.Instance_.Play_Guide == false)
        {
            // Drains only after Player_Stamina starts it and while no tutorial plays. The fill is
            // remaining time over total time, e.g. 4 of 10 s left gives 0.4. Reaching zero only
            // logs an error here.
            Stamina_Times -= Time.deltaTime;
            Stamina_Bar_.fillAmount = Stamina_Times / Stamina_Times_Bg;
            if (Stamina_Times <= 0)
            {
                Debug.LogError("错误进度");
            }
        }
        // While no fish is being handled, every FaceTimes_Normal seconds the face alternates
        // between Idle01 and a random pick from Idle02 to Idle04 (Range 4..7 excludes 7).
        if (!IsTakeFish && FaceTimes > 0)
        {
            FaceTimes -= Time.deltaTime;
            if (FaceTimes <= 0)
            {
                FaceTimes = FaceTimes_Normal;
                if (!State_Anim)
                {
                    Anim.AnimationState.SetAnimation(0, Anim_Names[3], false);
                }
                else
                {
                    Anim.AnimationState.SetAnimation(0, Anim_Names[UnityEngine.Random.Range(4, 7)], false);
                }
                State_Anim = !State_Anim;
            }
        }
    }
    public void Player_Succese()
    {
        // Stops the rod's tween_02, ends the stamina drain and hides the bar. It then reels in
        // with the sitting pose for small fish and the standing pose for any other type.
        // Troll_The_Fish must be set.
        fishingRod.tween_02.Kill(false);
        if (Troll_The_Fish.fishType == FishType.small)
        {
            Is_Stamina_Start = false;
            Stamina_BG_.GetComponent<Canvas>().enabled = false;
            fishingRod.PickFish(FishType.Get_Fish_Sit, this, Troll_The_Fish);
        }
        else
        {
            Is_Stamina_Start = false;
            Stamina_BG_.GetComponent<Canvas>().enabled = false;
            fishingRod.PickFish(FishType.Get_Fish_Stand, this, Troll_The_Fish);
        }
    }
    /// <summary>
    /// 钓起来了
    /// </summary>
    public void Get_Fish()
    {
        // Small fish get the sitting lift; pig fish get the standing lift and the Great animator.
        // Other types play nothing. Both branches pass ResetAction as the follow-up.
        if (Troll_The_Fish.fishType == FishType.small)
        {
            PlaySpineAddEvent(Anim, Anim_Names[7], false, ResetAction);
        }
        else if (Troll_The_Fish.fishType == FishType.pig)
        {
            PlaySpineAddEvent(Anim, Anim_Names[8], false, ResetAction);
            Great.SetBool("IsShow", true);
        }
    }

    public UnityEngine.Animator Great;
    public FishScript Troll_The_Fish;
    #region 钓起鱼后恢复动作
    /// <summary>
    /// 重置
    /// </summary>
    public void ResetAction()
    {
        // After 0.5 s the rod swings back upright, Happy plays with Rest_State as its follow-up,
        // and Great is hidden.
        Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
        {
            FishRod.DORotate(new Vector3(0, 0, 0), 1 / GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast);
            PlaySpineAddEvent(Anim, Anim_Names[11], false,Rest_State);
            Great.SetBool("IsShow", false);
        }).AddTo(this);
    }
    /// <summary>
    /// 出售鱼收钱
    /// </summary>
    public void Sell_Fish()
    {
        // The fish is taken as the first child of the line's bait and sells itself, with
        // Rest_State as the follow-up that recasts.
        fishingRod.Line_Up.Bait.GetChild(0).GetComponent<FishScript>().Sell_Money(Rest_State);
    }
    public void Rest_State()
    {
        // Recasts after a fixed 0.2 s that is not scaled by game speed.
        Observable.Timer(TimeSpan.FromSeconds(0.2f)).Subscribe(_ =>
        {
            Again_Throwing();
        }).AddTo(this);
    }
    /// <summary>
    /// 没钓上来
    /// </summary>
    public void No_Fish()
    {
        // Uses the same lift animations as Get_Fish but chains into Fail_Face instead of
        // ResetAction.
        if (Troll_The_Fish.fishType == FishType.small)
        {
            PlaySpineAddEvent(Anim, Anim_Names[7], false, Fail_Face);
        }
        else if (Troll_The_Fish.fishType == FishType.pig)
        {
            PlaySpineAddEvent(Anim, Anim_Names[8], false, Fail_Face);
        }
    }
    /// <summary>
    /// 钓到鱼时说的话
    /// </summary>
    public string[] GetFish_Talk = new string[] {"哇！大鱼！大鱼！"
                                                 ,"哎哟喂！差点手滑了"
                                                 ,"好大一条鱼，这次发了"
                                                 ,"今天本画无缺就要收了你"
                                                 ,"拿来吧！你"
                                                 ,"看我回手掏！"
                                                 ,"奥里给，好大一条鱼"
                                                 ,"鱼儿快来，我给你一瓶忘情水"
                                                 ,"哈撒给！鱼儿！你滴快快上勾的"
                                                 ,"今晚爆炒还是红烧呢？"
                                                 ,"今晚清蒸呢还是清蒸呢或者清蒸呢"
                                                 ,"我这杆材料可是定海神针做的"
                                                 ,"啊呔，龙王，快快出来受钓！"
                                                 ,"麻利麻利哄，一定要是条大鱼"
                                                 ,"一杆在手，天下我有！"
    };
    /// <summary>
    /// 失败时说的话
    /// </summary>
    public string[] LoseFish_Talk = new string[] {"又被溜了，鱼竿好点就能钓到了"
                                                  ,"哎哟喂！好气啊！"
                                                  ,"太可惜了"
                                                  ,"到手的鱼儿就这样飞了"
                                                  ,"这鱼竿的质量，这厂商太不厚道了"
                                                  ,"我不管，这不是我的问题，是鱼竿的问题"
                                                  ,"哼！我要举报这鱼竿商家"
                                                  ,"没事，也许只是我们缘分没到"
                                                  ,"我要这铁棒有何用！我有这变化又如何"
                                                  ,"没大鱼，今晚小鱼干炒咸菜吧。"
                                                  ,"或许月老把红线拿给我当了鱼线"
                                                  ,"溜吧！溜吧！终究是我不配"
                                                  ,"哼，我不气，愿者上钩！"
                                                  ,"哎呀好气，别逼我去租个抽水机！"
    };
    public void Fail_Face()
    {
        //失败
        Observable.Timer(TimeSpan.FromSeconds(0.5f/GameManager.Instance_.Game_Speed_Multiple_)).Subscribe(_ =>
        {
            // Sadness plays with Again_Throwing as its follow-up. A random loss line appears only
            // once the rod is back upright.
            PlaySpineAddEvent(Anim, Anim_Names[12], false, Again_Throwing);
            FishRod.DORotate(new Vector3(0, 0, 0), 1 / GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast).OnComplete(() =>
            {
                SendTalk_02(LoseFish_Talk[UnityEngine.Random.Range(0, LoseFish_Talk.Length)]);
            });
        }).AddTo(this);
    }
    #endregion

    /// <summary>
    /// 再次抛竿
    /// </summary>
    public void Again_Throwing()
    {
        // The hooked fish is cleared before the new cast starts.
        Troll_The_Fish = null;
        ThrowingRod();
    }
    /// <summary>
    /// 获得动物鱼
    /// </summary>
    /// <param name="Troll_fish"></param>
    public void Get_PigFish(FishScript Troll_fish)
    {
        // Stops the line from counting as cast and sets IsTakeFish, which pauses idle faces. It
        // then loops Take_up_Stand and tilts the rod to -82.22 degrees times Direction before
        // PickFish takes over.
        fishingRod.Line_Up.IsThrowing = false;
        IsTakeFish = true;
        Troll_The_Fish = Troll_fish;
        Anim.AnimationState.SetAnimation(0, Anim_Names[10], true);
        FishRod.DORotate(new Vector3(0, 0, -82.22f * Direction), 0.5f / GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast);
        fishingRod.PickFish(FishType.pig, this, Troll_fish);

        SendTalk_02(GetFish_Talk[UnityEngine.Random.Range(0, GetFish_Talk.Length)]);
    }
    /// <summary>
    /// 小鱼
    /// </summary>
    /// <param name="Troll_fish"></param>
    public void Get_SmallFish(FishScript Troll_fish)
    {
        fishingRod.Line_Up.IsThrowing = false;
        IsTakeFish = true;
        Troll_The_Fish = Troll_fish;
        Anim.AnimationState.SetAnimation(0, Anim_Names[10], true);
        FishRod.DORotate(new Vector3(0, 0, -82.22f * Direction), 0.5f / GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast);
        fishingRod.PickFish(FishType.pig, this, Troll_fish);
    }
    /// <summary>
    /// 抛竿如回
    /// </summary>
    public void ThrowingRod()
    {
        // Picks one of 20 bait sprites: int Range 1..21 yields 1 to 20, e.g. the path Images/鱼饵/7.
        Bait.GetComponent<Image>().sprite = LoadTex2D("Images/鱼饵/" + UnityEngine.Random.Range(1, 21));
        Bait.GetComponent<Image>().enabled = true;
        Anim.AnimationState.SetAnimation(0, Anim_Names[2], false);

        fishingRod.Line_Up.transform.DOLocalRotate(new Vector3(0, 0, 0), 1 / GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast);
        // The rod first tilts back to -82 degrees times Direction over 1 / speed s. Only when that
        // ends do the sound, the line reset, the forward swing and the line arc start.
        FishRod.DORotate(new Vector3(0, 0, Direction * -82f), 1/ GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast).OnComplete(() =>
        {
            GameManager.Instance_.StartMusic(3);
            this.StartCoroutine(fishingRod.Line_Up.IE_Reset_Line());
            FishRod.DORotate(new Vector3(0, 0, 0), 0.6f/ GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                //钓起鱼竿 计时器转盘消失的时间
                Observable.Timer(TimeSpan.FromSeconds(1 / GameManager.Instance_.Game_Speed_Multiple_)).Subscribe(_ =>
                {
                    // This runs 1 / speed s after the 0.6 / speed s forward swing, so at speed 1
                    // it comes 2.6 s after the cast begins. The flags then switch to waiting for a
                    // bite, and the hook spinner appears.
                    IsTakeFish = false;
                    fishingRod.Line_Up.IsThrowing = true;
                    IsGoFishinng = true;
                    IsHaveFish = false;
                    fishingRod.Line_Up.Rotate_FishHook.gameObject.SetActive(true);
                }).AddTo(this);
                Debug.Log("抛竿");
            });
            //抛竿时间缩小  这是抛竿到湖里的那个时间
            fishingRod.Line_Up.transform.DOLocalRotate(new Vector3(0, 0, 60), 0.1f/ GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast).OnComplete(() =>
            {
                // The line whips to 60 degrees, swings to -160, then settles at -134, over 0.1,
                // 0.5 and 1.5 s, each divided by speed.
                fishingRod.Line_Up.transform.DOLocalRotate(new Vector3(0, 0, -160), 0.5f/ GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast).OnComplete(() =>
                {
                    fishingRod.Line_Up.transform.DOLocalRotate(new Vector3(0, 0, -134), 1.5f/ GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast);
                });
            });

        });

    }
    /// <summary>
    /// 钓竿体力条
    /// </summary>
    public float Stamina_Times;
    public float Stamina_Times_Bg;
    public Image Stamina_Bar_;
    /// <summary>
    /// 背景
    /// </summary>
    public Transform Stamina_BG_;
    public bool Is_Stamina_Start;
    public void Player_Stamina()
    {
        // Remaining and total time both come from Fish_Manager, so the bar starts full. The bar is
        // shown only for pig fish, though the drain runs for any type.
        Stamina_Times_Bg = Stamina_Times = Fish_Manager.Instance_.Player_Stamina;
        if (Troll_The_Fish.fishType == FishType.pig)
        {
            Stamina_BG_.GetComponent<Canvas>().enabled = true;
        }
        Stamina_Bar_.fillAmount = 1;
        Is_Stamina_Start = true;
    }
    /// <summary>
    /// Chooses which idle branch the next face uses; it flips after each one.
    /// </summary>
    private bool State_Anim;
}
