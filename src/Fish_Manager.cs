/*
 * Scene-level singleton for the fishing pond. It holds tuning values read by fish, sets the lake
 * sprite from the scene ID, creates the spray effect pool, schedules the mystery box and wires two
 * reward bubbles. Fish reach it through Instance_, so its Awake must run before any fish touches
 * the lake.
 */
using DG.Tweening;
using PathologicalGames;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Fish_Manager : LL_Framework.LL_MethodManager
{
    public static Fish_Manager Instance_;
    public Pond_Control pond_Control;//生产平台
    public float Player_Stamina = 4f;//主人输出
    /// <summary>
    /// Seconds a fish struggles, read by FishScript.Fish_Stamina.
    /// </summary>
    public float Fish_Stamina = 5f;//常规鱼输出
    public float Fish_Speed_ = 0.3f;//常规鱼速度
    public int Max_Fish_Num = 6;//最多上钩鱼
    //播放动画的
    public List<FishScript> fishScripts = new List<FishScript>();
    public ParticleSystem Spray_Prefab;//土味烟雾弹
    public Image Humian;//背景修改鱼面
    public MystertiousBox mystertiousBox;
    public SpawnPool Spray_Pool;

    public Button Bbule_01;
    public Button Bbule_02;
    public PlayerControl playerControl;
    public List<People_Lock> people_Locks = new List<People_Lock>();
    public bool ShowPanel = true;

    //清除后等待时间
    public float TimeTemp = 0f;
    private void Awake()
    {
        Instance_ = this;
    }
    private void Start()
    {
        Humian.sprite = LoadTex2D("湖面/" + GameManager.Instance_.SenceID);
        Produce_Pool();
        Move_MyStertious();
        // Both bubbles behave the same: reset POP_Show_Num, hide, reappear after a delay and queue
        // an HB_Panel popup.
        Bbule_02.onClick.AddListener(() =>
        {
            GameManager.Instance_.POP_Show_Num = 0;
            ResetBbule(Bbule_02.transform.parent);
            Bbule_02.transform.parent.gameObject.SetActive(false);
            UIManager.Instance.ShowPopip_Queue_LL<HB_Panel>(UIType.PopUp, "HB_Panel", "6");
        });
        Bbule_01.onClick.AddListener(() =>
        {
            GameManager.Instance_.POP_Show_Num = 0;
            ResetBbule(Bbule_01.transform.parent);
            Bbule_01.transform.parent.gameObject.SetActive(false);
            UIManager.Instance.ShowPopip_Queue_LL<HB_Panel>(UIType.PopUp, "HB_Panel", "6");
        });
    }

    public void ResetBbule(Transform Bbule)
    {
        // Random.Range with int arguments excludes the maximum, so this delay is always 5 seconds.
        this.AddTo(Observable.Timer(System.TimeSpan.FromSeconds(Random.Range(5, 6))).Subscribe((_) =>
        {
            Bbule.gameObject.SetActive(true);
        }));
    }
    public void Unlock_Next_People()
    {
        // lock_People is offset by 2 from the list index. Example: lock_People 3 unlocks
        // people_Locks[1] and reports 3.
        int Num_ = GameManagerData.gameSave.lock_People - 2;
        AdControl.Instance.NumberPoint("character_unlock", (Num_ + 2) + "");
        people_Locks[Num_].Unlock();
    }
    public void Move_MyStertious()
    {
        // Runs the mystery box after 10 to 14 seconds, since the int maximum is excluded.
        this.DelayTime(Random.Range(10, 15), DelayTime_Method);
    }

    public void DelayTime_Method()
    {
        mystertiousBox.Run_Box();
    }

    //等待时间弹弹窗
    private void Update()
    {
        // When TimeTemp is positive, it counts down and sets ShowPanel once it reaches zero.
        if (TimeTemp>0)
        {
            TimeTemp -= Time.deltaTime;
            if (TimeTemp<=0)
            {
                ShowPanel = true;
            }
        }
    }

    public void Produce_Pool()
    {
        // Creates a named pool parented here, at unit scale and the local origin.
        Spray_Pool = PoolManager.Pools.Create("Spray_Pool");
        Spray_Pool.group.parent = transform;
        Spray_Pool.group.localScale = Vector3.one;
        Spray_Pool.group.localPosition = Vector3.zero;
    }

    public void Spray_Method(Vector3 v3)
    {
        // Hands the pool to the spawned effect's ParticleControl before placing the effect at v3.
        Transform _trans = Spray_Pool.Spawn(Spray_Prefab.transform, Spray_Pool.transform);
        _trans.GetComponent<ParticleControl>().FishBoomPool = Spray_Pool;
        _trans.position = v3;
    }
}
