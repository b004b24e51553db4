/*
 * Keeps the scene save in a static MyGameSaveScene that is loaded from and written back to
 * "GameSaveFishScene.dat". Call Init before reading gameSave: it adopts the loaded data, or sets
 * Scene_ID to 0 when there is none, then writes the file.
 */
using BayatGames.SaveGamePro;
using Newtonsoft.Json;
using System;
using UnityEngine;

/// <summary>
/// 数据保存相关
/// </summary>
public class GameSceneData : MonoBehaviour
{
    public static MyGameSaveScene gameSave = new MyGameSaveScene();

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        // 读取存档数据
        var data = SaveGame.Load<MyGameSaveScene>("GameSaveFishScene.dat");
        // 存档数据不存在 则初始化存档
        if (data == null)
        {
            Debug.Log("创建Scene新存档");
            gameSave.Scene_ID = 0;
        }
        else
        {
            gameSave = data;
            try
            {
                Debug.Log("赋值Scene存档" + JsonConvert.SerializeObject(gameSave));
            }
            catch (Exception)
            {
                Debug.Log("赋值Scene存档失败");
                // Rethrowing lets a logging failure stop Init before the save is written.
                throw;
            }
        }
        SaveLocalData_LL();
    }

    /// <summary>
    /// 本地数据存储
    /// </summary>
    public static void SaveLocalData_LL()
    {
        SaveGame.Save("GameSaveFishScene.dat", gameSave);
    }
}
