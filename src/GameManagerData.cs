/*
 * Loads the single save record from the "GameSaveFish.dat" slot into the static gameSave at
 * startup, or fills a fresh in-memory record with starting values when none exists.
 * SaveLocalData_LL writes it back to the same slot. Other code reads and changes the shared
 * gameSave between those two calls, so Init must run before anything reads it.
 */
using BayatGames.SaveGamePro;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据保存相关
/// </summary>
public class GameManagerData : MonoBehaviour
{
    /// <summary>
    /// Shared static save record. Fields that Init does not assign on a new save keep their type
    /// defaults.
    /// </summary>
    public static MyGameSave gameSave = new MyGameSave();
   
    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        // 读取存档数据
        var data = SaveGame.Load<MyGameSave>("GameSaveFish.dat");
        // 存档数据不存在 则初始化存档
        if (data == null)
        {
            // A new record is only built in memory here; nothing reaches disk until
            // SaveLocalData_LL runs. It also reads GameManager.Instance_, so that instance must
            // exist before Init on a first launch.
            Debug.LogError("创建新存档");
            gameSave.Current_Level_Min = 1;
            gameSave.Current_Level_Max = 1;
            gameSave.BoxList = GameManager.Instance_.BoxList;
            gameSave.FirstEnterGame = true;
            gameSave.IsFirstAddNum = true;
            gameSave.IsFirstStruggle = true;
            gameSave.FirstEnterGame_Self = true;
            gameSave.Get_Free_Times = 20;
            gameSave.lock_People = 2;
            gameSave.FishBoom_Number = 70;
            gameSave.RMB_Cion = 100000;
            gameSave.WaterFish = new List<int>();
            gameSave.Task_Fish_DIC = new Dictionary<int, Task_DIC_State>();
            gameSave.Task_Rod_DIC = new Dictionary<int, Task_DIC_State>();
            gameSave.Task_RodLevel_DIC = new Dictionary<int, Task_DIC_State>();
            gameSave.Task_PigAward_DIC = new Dictionary<int, Task_DIC_State>();
            gameSave.Current_Task_ID = 0;
            gameSave.Ident_DIC = new Dictionary<int,Task_DIC_State>();
            gameSave.Sound_On_Off = true;
            gameSave.Music_On_Off = true;
            gameSave.Pay_Nums = 1;
            gameSave.HB_Score_Times = 1;
            gameSave.PickHB_Sqoon = 0;
            gameSave.CanAdd_Fish_Num = 40;
            gameSave.FirstFishComing = true;
            // Starts at default(DateTime), the minimum date, until SaveLocalData_LL stamps the
            // current time.
            gameSave.LastLoginTimes = new DateTime(); 
            gameSave.Tiems_List = GameManager.Instance_.Toggle_Cash_Times;
            gameSave.MoneyDic = GameManager.Instance_.MoneyDic;
            gameSave.Useless_Level = new List<int>();
            gameSave.HB_Coefficient = new DataUseDyn { rate = 0, maxRed = 0, minRed = 0 };
            gameSave.RMB_Coefficient = new DataUseDyn { rate = 0, maxRed = 0, minRed = 0 };
            gameSave.Pig_Coefficient = new DataUseDyn { rate = 0, maxRed = 0, minRed = 0 };
            // Integer Random.Range excludes its upper bound, so the ID is an eight-digit number
            // from 10000000 to 99999999.
            gameSave.UserID = UnityEngine.Random.Range(10000000,100000000);
            // Only map 0 starts unlocked; maps 1 to 4 start locked.
            gameSave.Map_Is_Open = new Dictionary<int, bool>
            {
                { 0, true },
                { 1, false },
                { 2, false },
                { 3, false },
                { 4, false }
            };
            gameSave.IsFirstDouble = true;
            gameSave.IsFistAuto = true;
            gameSave.record_Cash = new Dictionary<string, Dictionary<string, float>>();
        }
        else
        {
            gameSave = data;
            string s = JsonConvert.SerializeObject(gameSave);
            try
            {
                // The loaded record is logged as JSON. If that serialization throws, a short
                // message is logged and the exception propagates out of Init.
                Debug.LogError("赋值存档" + JsonConvert.SerializeObject(gameSave));
            }
            catch (Exception)
            {
                Debug.LogError("赋值存档失败");
                throw;
            }
        }
    }

    /// <summary>
    /// 本地数据存储
    /// </summary>
    public static void SaveLocalData_LL()
    {
        // The time is stamped on every save, just before writing, so the stored value is the time
        // of the last save.
        gameSave.LastLoginTimes = DateTime.Now;
        Debug.Log("数据保存");
        // Uses the same slot name that Init loads from. Scene data is saved right after through
        // GameSceneData.
        SaveGame.Save("GameSaveFish.dat", gameSave);
        GameSceneData.SaveLocalData_LL();
    }
}
