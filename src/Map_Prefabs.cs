/*
 * Controls one map card in the scene-selection panel. Start reads map_Configs[SceneID] for the
 * unlock level, reward and background, and marks the card if it is the saved current scene. It
 * also shows the choose button for maps already opened and registers the unlock and choose
 * handlers. Unlocking checks the highest reached level, marks the map open in the save and pays
 * the reward; choosing writes Scene_ID and asks map_Panel to load. Guide_Skip_NewSence runs both
 * steps without the level check and switches scene one second later.
 */
using DG.Tweening;
using LL_Framework;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using static AdControl;

/// <summary>
/// 场景选择UI的最小控制单元
/// </summary>
public class Map_Prefabs : LL_MethodManager
{
    /// <summary>
    /// 地图界面管理器
    /// </summary>
    public Map_Panel map_Panel;
    public Transform Current_ID;
    /// <summary>
    /// 场景ID
    /// </summary>
    public int SceneID;
    /// <summary>
    /// 奖励数额文本
    /// </summary>
    public Text HB_Num;
    /// <summary>
    /// 解锁的显示
    /// </summary>
    public Transform Unlock_Get;
    /// <summary>
    /// 未解锁遮罩
    /// </summary>
    public Transform Lock_Panel;
    /// <summary>
    /// 解锁奖励
    /// </summary>
    public float Award;
    /// <summary>
    /// 等级文本
    /// </summary>
    public Text Level_TXT;
    /// <summary>
    /// 展示鱼类型的容器
    /// </summary>
    public List<Image> Fish_Images;
    /// <summary>
    /// 需要的鱼竿的等级
    /// </summary>
    public int Limit_Lv;
    public Button UnlockBtn;
    public Button Chose_Scene_Btn;
    public int start;
    public int End;
    public Image Bg_Img;
    public Image ChoseBg;
    private void Start()
    {
        if (SceneID == GameSceneData.gameSave.Scene_ID)
        {
            ChoseBg.gameObject.SetActive(true);
            Current_ID.gameObject.SetActive(true);
        }
        else 
        { 
            Current_ID.gameObject.SetActive(false);
            ChoseBg.gameObject.SetActive(false);
        }
        Limit_Lv = GameManager.Instance_.map_Configs[SceneID].M_Con;
        Level_TXT.text = string.Format("鱼竿等级{0}级解锁",Limit_Lv);
        string Id = (SceneID+1).ToString();
        // SceneID is zero-based, so scene 0 loads Waters_Map_01.
        Bg_Img.sprite = LoadTex2D("Images/水域/"+ "Waters_Map_0"+Id);
        // Each scene spans six indices from start to End; for example, scene 2 gives 12 and 18.
        start = SceneID * 6;
        End = (SceneID + 1) * 6;
        Award = GameManager.Instance_.map_Configs[SceneID].Award;
        HB_Num.text = Award.ToString("0");
        // Only the opened case is set here; for locked maps the card keeps the lock layout the
        // prefab was built with.
        if (GameManagerData.gameSave.Map_Is_Open[SceneID])
        {
            this.UnlockBtn.gameObject.SetActive(false);
            this.Lock_Panel.gameObject.SetActive(false);
            this.Chose_Scene_Btn.gameObject.SetActive(true);
            this.Unlock_Get.gameObject.SetActive(false);
        }
        UnlockBtn.onClick.AddListener(()=> 
        {
            // Unlocking needs the highest reached level to be at least Limit_Lv.
            if (GameManagerData.gameSave.Current_Level_Max < Limit_Lv)
            {
                GameManager.Instance_.TxT_Show("等级不足",false);
                return;
            }
            this.UnlockBtn.gameObject.SetActive(false);
            this.Lock_Panel.gameObject.SetActive(false);
            this.Chose_Scene_Btn.gameObject.SetActive(true);
            this.Unlock_Get.gameObject.SetActive(false);
            GameManagerData.gameSave.Map_Is_Open[SceneID] = true;
            GameManager.Instance_.Add_HB(Award,true);
            ControlsBase<AdControl>.Instance.NumberPoint("map_unlock", SceneID.ToString("0"));
        });
        Chose_Scene_Btn.onClick.AddListener(()=> 
        {
            // Choosing the current scene again does nothing; otherwise canAwake is cleared before
            // the save is updated and map_Panel.loading is called.
            if (GameSceneData.gameSave.Scene_ID != SceneID)
            {
                ControlsBase<AdControl>.Instance.canAwake = false;
                GameSceneData.gameSave.Scene_ID = this.SceneID;
                Debug.LogError("跳转场景——" + SceneID.ToString());
                this.map_Panel.loading(0);
            }
        });
    }
    public void Guide_Skip_NewSence()
    {
        // Disabling the button component keeps its object visible while blocking clicks during the
        // delayed jump.
        Chose_Scene_Btn.enabled = false;
        this.UnlockBtn.gameObject.SetActive(false);
        this.Lock_Panel.gameObject.SetActive(false);
        this.Chose_Scene_Btn.gameObject.SetActive(true);
        this.Unlock_Get.gameObject.SetActive(false);
        GameManagerData.gameSave.Map_Is_Open[SceneID] = true;
        GameManager.Instance_.Add_HB(Award, true);
        ControlsBase<AdControl>.Instance.NumberPoint("map_unlock", SceneID.ToString("0"));
        Observable.Timer(System.TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            ControlsBase<AdControl>.Instance.canAwake = false;
            GameSceneData.gameSave.Scene_ID = this.SceneID;
            Debug.LogError("跳转场景——" + SceneID.ToString());
            this.map_Panel.loading(0);
        }).AddTo(this);
    }
    /// <summary>
    /// 展示鱼类的图片
    /// </summary>
    public void Init_FishImg()
    {
        int[] fishIDs = GameManager.Instance_.map_Configs[SceneID].F_Type;
        // Fish_Images needs at least as many entries as the config's F_Type array, whose 1-based
        // fish IDs index all_Fish_Configs.
        for (int i = 0; i < fishIDs.Length; i++)
        {
            string File_path = "Images/PNG/" + GameManager.Instance_.all_Fish_Configs[fishIDs[i] - 1].F_Prefab_Name;
            Fish_Images[i].sprite = LoadTex2D(File_path);
            Resources.Load<Texture2D>(File_path);
        }
    }

}
