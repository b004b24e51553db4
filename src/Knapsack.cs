/*
 * Manages the fish bag. It owns a spawn pool that places box and red-packet prefabs into slot
 * transforms with a pop-in tween. It also regenerates fish-adding charges toward a cap of 20, one
 * every 30 seconds. Finally, it runs the saved auto-compound countdown, subtracting offline time
 * at start. Charges, countdown and slot contents live in GameManagerData.gameSave, and GameManager
 * is asked to add boxes and run compounding.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using LL_Framework;
using UnityEngine.UI;

public class Knapsack : LL_MethodManager
{
    public SpawnPool Box_pool;
    public Transform BoxPrefabs;
    public List<Transform> Box_List;

    public Button AddBtn;
    public Text Bar_TXT;
    public Image Add_Bar;

    public Button AutoCompound;
    public bool IsAutoCompound;

    public Text Auto_Time_TXT;
    public Image Loader_Img;

    public Transform HB_Prefabs;

    public Transform Auto_T1;
    public Transform Auto_T2;
    public Transform Auto_Effct;

    private void Update()
    {
        // The countdown is saved in seconds and ticks down by frame time. When it drops below zero
        // it is clamped to 0 and the auto widgets switch back to their idle state.
        if (GameManagerData.gameSave.Minute_Time_Auto>0)
        {
            GameManagerData.gameSave.Minute_Time_Auto -= Time.deltaTime;
            IsAutoCompound = true;
            if (GameManagerData.gameSave.Minute_Time_Auto<0)
            {
                Auto_Effct.gameObject.SetActive(false);
                GameManagerData.gameSave.Minute_Time_Auto = 0;
                IsAutoCompound = false;
                Auto_Time_TXT.transform.parent.gameObject.SetActive(false);

                Auto_T1.gameObject.SetActive(true);
                Auto_T2.gameObject.SetActive(false);
             }
            Auto_Time_TXT.text = Return_CountDown(GameManagerData.gameSave.Minute_Time_Auto);
        }   
        // Below the cap, Times fills the bar over 30 seconds and then grants one charge.
        if (GameManagerData.gameSave.CanAdd_Fish_Num<20)
        {
            Times += Time.deltaTime;
            Add_Bar.fillAmount = Times / 30f;
            if (Times>=30f)
            {
                Add_Fish_Method(1);
                Times = 0f;
            }
        }
    }

    public void Add_Fish_Method(int num,bool IsLimit=true)
    {
        if (IsLimit)
        {
            // With the limit on, a gain that would pass 20 is cut to 20. For example, 18 + 5 gives
            // 20, and 20 + 1 stays 20. Losses always apply and are floored at 0.
            if (num < 0 || GameManagerData.gameSave.CanAdd_Fish_Num + num <= 20)
            {
                GameManagerData.gameSave.CanAdd_Fish_Num += num;
            }else if (GameManagerData.gameSave.CanAdd_Fish_Num < 20)
            {
                GameManagerData.gameSave.CanAdd_Fish_Num = 20;
            }
            if (GameManagerData.gameSave.CanAdd_Fish_Num < 0)
            {
                GameManagerData.gameSave.CanAdd_Fish_Num = 0;
            }
        }
        else
        {
            // Without the limit the count can rise above 20.
            GameManagerData.gameSave.CanAdd_Fish_Num += num;
        }
        Bar_TXT.text = GameManagerData.gameSave.CanAdd_Fish_Num.ToString() + "/" + 20.ToString();
        // At or over the cap the regeneration timer is reset and the bar shown full, and Update
        // stops accumulating.
        if (GameManagerData.gameSave.CanAdd_Fish_Num >= 20)
        {
            Times = 0;
            Add_Bar.fillAmount = 1f;
        }
    }

    void Start()
    {
        // Passing 0 only refreshes the label and bar.
        Add_Fish_Method(0);

        if (Box_pool == null)
        {
            Produce_Pool();
        }

        AutoCompound.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<Auto_Compound>(UIType.PopUp, "Auto_Compound");
        });

        // Removes the whole seconds spent away, from GameManager.timeSpan, from the saved
        // countdown. Active_AutoCom(0) then restores the running-state UI without adding time.
        if (GameManagerData.gameSave.Minute_Time_Auto != 0)
        {
            GameManagerData.gameSave.Minute_Time_Auto -= (int)GameManager.Instance_.timeSpan.TotalSeconds;
            if (GameManagerData.gameSave.Minute_Time_Auto<0)
            {
                GameManagerData.gameSave.Minute_Time_Auto = 0;
            }
            Active_AutoCom(0);
        }
    }

    /// <summary>
    /// Adds seconds to the countdown, 600 by default. If the total is still zero or less, the UI is
    /// left idle.
    /// </summary>
    public void Active_AutoCom(float seconds = 600)
    {
        GameManagerData.gameSave.Minute_Time_Auto += seconds;

        if (GameManagerData.gameSave.Minute_Time_Auto<=0)
        {
            return;
        }

        Auto_Effct.gameObject.SetActive(true);
        Auto_Time_TXT.transform.parent.gameObject.SetActive(true);
        IsAutoCompound = true;
        Active_Auto_Compound();
        Auto_T1.gameObject.SetActive(false);
        Auto_T2.gameObject.SetActive(true);
    }

    public void Active_Auto_Compound()
    {
        // Skips the call while GameManager already reports compounding in progress.
        if (!GameManager.Instance_.Auto_Ing)
        {
            GameManager.Instance_.Auto_Compound();
        }
    }

    public void Produce_Pool()
    {
        // The pool group is parented to this object with unit scale and zero offset. The AddBtn
        // listener is registered only here, when the pool is created.
        Box_pool = PoolManager.Pools.Create("Box_pool");
        Box_pool.group.parent = transform;
        Box_pool.group.localScale = Vector3.one;
        Box_pool.group.localPosition = Vector3.zero;

        AddBtn.onClick.AddListener(() => {
            // With no charges left, the refill popup opens instead of adding a box.
            if (GameManagerData.gameSave.CanAdd_Fish_Num > 0)
            {
                Addbtn_Method();
            }
            else
            {
                UIManager.Instance.ShowPopUp<Add_FishNum>(UIType.PopUp, "Add_FishNum");

                GameManager.Instance_.TxT_Show("次数不足");
            }
        });
    }

    public void Addbtn_Method()
    {

        GameManager.Instance_.CanShowFiger = true;
        GameManager.Instance_.Times_Guide = 0f;
        GameManager.Instance_.pop_Up_Panel.Hide_Point();

        // A box is added only when the save's Limit_Level flag is off. Otherwise the player is
        // told to upgrade the fish first.
        if (!GameManagerData.gameSave.Limit_Level)
        {
            GameManager.Instance_.Add_BoxLevel(1);
        }
        else
        {
            GameManager.Instance_.TxT_Show("请先升级鱼");
        }
    }

    public void Produce_BoxPrefabs(int index,bool IsNew,int level)
    {
        if (Box_pool == null)
        {
            Produce_Pool();
        }

        Transform parent = Box_List[index];
        // Spawned into slot index at zero scale, grown to 1.2 over 0.2 s, then settled to 1 over
        // 0.3 s.
        Transform Clone = Box_pool.Spawn(BoxPrefabs, parent);
        Clone.localScale = Vector3.zero;
        Clone.localPosition = Vector3.zero;
        Clone.DOScale(1.2f, .2f).OnComplete(() =>
        {
            Clone.DOScale(1, .3f);
        });

        Clone.GetComponent<DragScript>().Init_Value(index, IsNew, level);
    }

    public void Produce_HB(int index,bool IsNew = true)
    {
        // The slot is marked -1 in the save and the bag's red-packet count is raised before the
        // prefab is spawned.
        GameManagerData.gameSave.BoxList[index] = -1;
        GameManager.Instance_.BackBag_HB_Num++;

        if (Box_pool == null)
        {
            Produce_Pool();
        }

        Transform parent = Box_List[index];
        Transform Clone = Box_pool.Spawn(HB_Prefabs, parent);
        Clone.GetComponent<HB_Script>().Box_id = index;
        Clone.localScale = Vector3.zero;
        Clone.localPosition = Vector3.zero;
        Clone.DOScale(1.2f, .2f).OnComplete(() =>
        {
            Clone.DOScale(1, .3f);
        });
    }

    /// <summary>
    /// Seconds accumulated toward the next regenerated charge, reset at 30 or at the cap.
    /// </summary>
    public float Times;

    public HB_Script Current_Open;
}
