/*
 * Fills the aquarium window. Start binds one slot per entry of Fish_ID_Map and builds the ID
 * lookups. Show spawns a fish for each reached level, and each spawned fish unlocks its slot with
 * its reward values. Show and Hide raise and lower the shared pop-up count in pairs. Show_POP
 * fills a detail pop-up and opens a banner, which pop_Close_Btn closes again.
 */
using DG.Tweening;
using EasyExcelGenerated;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 鱼缸界面
/// </summary>
public class Aquarium_Panel : LL_Framework.LL_BaseMehod
{

    public RectTransform Fish_Pond;
    public Transform Fish_Prefabs;
    // 已放入鱼缸的鱼的ID
    public List<int> Have_Fish;

    /// <summary>
    /// Maps fish ID to spine asset name and is filled in Start; Show treats an empty map as a sign
    /// that Start has not run yet.
    /// </summary>
    Dictionary<int, string> Fish_Dic = new Dictionary<int, string>();
    /// <summary>
    /// Maps fish ID to its slot index in fishTank_Prefabs, in Fish_ID_Map order; Refresh_Tank_Value
    /// finds slots through it.
    /// </summary>
    public Dictionary<int, int> Dic = new Dictionary<int, int>();
    public List<FishTank_Prefabs> fishTank_Prefabs;
    public Button Close_Btn;


    /// 弹窗
    public Transform pop_up;
    public Image pop_Fish_Img;
    public Text pop_Describe;
    public Button pop_Close_Btn;

    public Text Title_TXT;



    #region 自适应效果



    public RectTransform Recttt;
    public Text RMB_Money;
    public RectTransform Scrollview_T;
    #endregion
    public override void Hide()
    {
        base.Hide();
        GameManager.Instance_.POP_Show_Num--;
    }
    // Start is called before the first frame update
    void Start()
    {
        Self_Adaption();
        pop_Close_Btn.onClick.AddListener(() =>
        {
            pop_up.gameObject.SetActive(false);
            AdControl.Instance.CloseBanner("HideBanner");
        });
        GameManager.Instance_.aquarium_panel = this;
        Close_Btn.onClick.AddListener(() => Hide());
        // Slot i is bound to Fish_ID_Map[i], so fishTank_Prefabs needs at least as many entries as
        // the map, and a repeated ID makes Dictionary.Add throw.
        for (int i = 0; i < GameManager.Instance_.Fish_ID_Map.Count; i++)
        {
            Fish_Dic.Add(GameManager.Instance_.Fish_ID_Map[i], GameManager.Instance_.all_Fish_Configs[GameManager.Instance_.Fish_ID_Map[i]].spine_Name);

            fishTank_Prefabs[i].FISH_Name.text = GameManager.Instance_.all_Fish_Configs[GameManager.Instance_.Fish_ID_Map[i]].F_Name;

            // This texture is used only to size the slot image; the sprite comes from LoadTex2D on
            // the same path.
            Texture2D texture2D = Resources.Load<Texture2D>("Images/PNG/" + GameManager.Instance_.all_Fish_Configs[GameManager.Instance_.Fish_ID_Map[i]].F_Prefab_Name);
            fishTank_Prefabs[i].Fish_Img.sprite = LoadTex2D("Images/PNG/" + GameManager.Instance_.all_Fish_Configs[GameManager.Instance_.Fish_ID_Map[i]].F_Prefab_Name);
            try
            {
                // 调整图片长宽
                fishTank_Prefabs[i].Fish_Img.rectTransform.sizeDelta = GetTex2D_Width_Height(texture2D, 50, 123.5f);
            }
            catch (Exception)
            {
                // Logs which image failed and rethrows, which ends Start and leaves the later
                // slots unfilled.
                Debug.LogError(GameManager.Instance_.all_Fish_Configs[GameManager.Instance_.Fish_ID_Map[i]].F_Prefab_Name);
                throw;
            }
            fishTank_Prefabs[i].InCome_Coin.text = "???";

            Dic.Add(GameManager.Instance_.Fish_ID_Map[i], i);

        }

    }

    public override void Show()
    {
        GameManager.Instance_.POP_Show_Num++;
        GameManagerData.gameSave.Aquarium_Show_Num++;
        AdControl.Instance.TimesPoint("aquarium_show", GameManagerData.gameSave.Aquarium_Show_Num.ToString("0"));
        // Spawning waits 0.1 s while the lookups are still empty; AddTo drops the timer if the
        // panel is destroyed.
        if (Fish_Dic.Count == 0)
        {
            Observable.Timer(TimeSpan.FromSeconds(0.10f)).Subscribe(_ =>
            {
                // With a Current_Level_Max of 3, indices 0, 1 and 2 are passed; Produce_Fish skips
                // fish already in Have_Fish, so repeated shows add only newly reached levels.
                for (int i = 0; i < GameManagerData.gameSave.Current_Level_Max; i++)
                {
                    // 生成各样鱼
                    Produce_Fish(i);
                }
            }).AddTo(this);
        }
        else
        {
            for (int i = 0; i < GameManagerData.gameSave.Current_Level_Max; i++)
            {
                // 生成各样鱼
                Produce_Fish(i);
            }
        }
        base.Show();
    }


    // 生成指定鱼
    public void Produce_Fish(int Fish_ID)
    {
        // The 30 limit is checked on the index before it is mapped below.
        if (Fish_ID >= 30)
        {
            return;
        }
        // Maps the level index through returnInt_ID and subtracts one to get the key shared by
        // Fish_Dic, Dic and all_Fish_Configs.
        Fish_ID = GameManager.Instance_.pond_Control.returnInt_ID(Fish_ID) - 1;
        for (int i = 0; i < Have_Fish.Count; i++)
        {
            if (Have_Fish[i].Equals(Fish_ID))
            {
                return;
            }
        }
        Have_Fish.Add(Fish_ID);
        Transform fish = Instantiate(Fish_Prefabs, Fish_Pond);
        fish.GetComponent<FishInTank_Script>().Pond_Width_Height = Fish_Pond;
        // Integer Random.Range excludes its upper bound, so x falls in -200..199 and y in
        // -300..199.
        fish.localPosition = new Vector2(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-300, 200));
        // The spine goes on the prefab's first child; Fish_Dic throws if the ID was not in
        // Fish_ID_Map.
        ReplaceSpine("Action/鱼/" + Fish_Dic[Fish_ID], fish.GetChild(0).gameObject);
       


        // 刷新鱼缸数据,显示收益鱼类
        Refresh_Tank_Value(Fish_ID);


    }

    // 刷新鱼缸数据
    public void Refresh_Tank_Value(int ID)
    {
        if (ID >= 30)
        {
            return;
        }
        All_Fish_Config Information = GameManager.Instance_.all_Fish_Configs[ID];
        // Unlocks the slot: full colour, lock hidden, image and button shown, and the reward
        // values stored on it.
        fishTank_Prefabs[Dic[ID]].Fish_Img.color = Color.white;
        fishTank_Prefabs[Dic[ID]].LOCK_Img.gameObject.SetActive(false);
        fishTank_Prefabs[Dic[ID]].Fish_Img.gameObject.SetActive(true);
        // RMB_Award is divided by 10000, so 5000 shows as 0.5元.
        fishTank_Prefabs[Dic[ID]].InCome_Coin.text = string.Format("{0}元", Information.RMB_Award / 10000f);
        fishTank_Prefabs[Dic[ID]].Describe = Information.Describe;
        fishTank_Prefabs[Dic[ID]].FishTank_Btn.gameObject.SetActive(true);
        fishTank_Prefabs[Dic[ID]].Coin_M = Information.F_OffRev;
        fishTank_Prefabs[Dic[ID]].RMB_M = Information.RMB_Award;
    }

    #region 鱼弹窗的操作
    // 鱼白点下去的弹窗展示
    /** 
     * Fish_Sprite:鱼的立绘
     * Describe:背景故事
     * FishName:鱼的名字
     * rc:宽高
     * OffRevCoin离线收益
     * RMB:收现金口口
     */

    public void Show_POP(Sprite Fish_Sprite, string Describe, string FishName, RectTransform rc, double OffRevCoin, float RMB)
    {
        pop_up.gameObject.SetActive(true);
        pop_Fish_Img.sprite = Fish_Sprite;
        pop_Describe.text = Describe;
        Title_TXT.text = FishName;
        pop_Fish_Img.rectTransform.sizeDelta = rc.sizeDelta;
        RMB_Money.text = RMB.ToString() + "现金券";

        AdControl.Instance.ShowBanner("fish_banner");








    }
    #endregion

    #region 自适应效果
    public void Self_Adaption()
    {
        // Copies the reference rect's current width and height to the scroll view; Start calls
        // this before filling slots.
        Scrollview_T.sizeDelta = new Vector2(Recttt.rect.width, Recttt.rect.height);
    }
    #endregion
}
