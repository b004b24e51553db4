using System;
using System.Collections.Generic;

/// <summary>
/// The player's save (GameSaveFish.dat). New-save values are set in GameManagerData.Init;
/// collections default to empty so a fresh object never throws.
/// </summary>
public class MyGameSave
{
    // Progress
    public int Current_Level_Min;
    public int Current_Level_Max;
    public int Player_Level;
    public float EXP;
    public int Pay_Nums;
    public int lock_People;
    public int CanAdd_Fish_Num;
    public int Get_Free_Times;
    public float Minute_Time_Auto;
    public int FishBoom_Number;
    public bool Limit_Level;
    public Dictionary<int, int> BoxList = new Dictionary<int, int>();
    public List<int> WaterFish = new List<int>();
    public List<int> Useless_Level = new List<int>();
    public Dictionary<int, bool> Map_Is_Open = new Dictionary<int, bool>();
    public int UserID;

    // Flags
    public bool FinishGuide;
    public bool FirstEnterGame;
    public bool FirstEnterGame_Self;
    public bool FirstFishComing;
    public bool IsFirstAddNum;
    public bool IsFirstDouble;
    public bool IsFirstStruggle;
    public bool IsFistAuto;
    public bool IsGetEcpm;
    public bool IsOpenMyStertiousBox;
    public bool Sound_On_Off;
    public bool Music_On_Off;

    // Money: HB_Cion red-packet coins and RMB_Cion cash, 10000 = 1 yuan
    public float HB_Cion;
    public double RMB_Cion;
    public float HB_Score;
    public int HB_Score_Times;
    public int PickHB_Sqoon;
    public int FreeHB;
    public float Ecmp_value;
    public int See_VideoNum;
    public DataUseDyn HB_Coefficient = new DataUseDyn();
    public DataUseDyn RMB_Coefficient = new DataUseDyn();
    public DataUseDyn Pig_Coefficient = new DataUseDyn();
    public float Accumulate_Cash;
    public int Accumulate_Cash_Num;
    public string Accumlate_Cash_TxT = "";
    public Dictionary<string, Dictionary<string, float>> record_Cash = new Dictionary<string, Dictionary<string, float>>();
    public Dictionary<int, int> MoneyDic = new Dictionary<int, int>();
    public int RMB_Config_ID;

    // Daily values (reset by GameTime.GameClock on a new day)
    public DateTime LastLoginTimes;
    public int The_Days;
    public bool IsGetSignReward;
    public int Sign_Day;
    public int[] Tiems_List = new int[0];
    public float Accumulate_HB_Today;
    public float Accumulate_Ecpm_Today;
    public float IndentGet_Accumulate_HB;
    public double The_Day_GetRMB;

    // Tasks and orders
    public Dictionary<int, Task_DIC_State> Task_Fish_DIC = new Dictionary<int, Task_DIC_State>();
    public Dictionary<int, Task_DIC_State> Task_Rod_DIC = new Dictionary<int, Task_DIC_State>();
    public Dictionary<int, Task_DIC_State> Task_RodLevel_DIC = new Dictionary<int, Task_DIC_State>();
    public Dictionary<int, Task_DIC_State> Task_PigAward_DIC = new Dictionary<int, Task_DIC_State>();
    public Dictionary<int, Task_DIC_State> Ident_DIC = new Dictionary<int, Task_DIC_State>();
    public int Task_PigAward_Num;
    public int Current_Task_ID;
    public int GetAward_Tips;
    public Dictionary<int, bool> SendEventSign = new Dictionary<int, bool>();

    // Counters for analytics and ad pacing
    public int AddFishBtn_Num, AddFishGet_Num, Aquarium_Show_Num, Auto_Get_Num, Auto_Show_Num;
    public int Bottle_IMG_Num, Cash_Num, Cash_Show_Num, Close_HBCash_IMG_Num, Close_RMBCash_IMG_Num;
    public int Close_Sign_IMG_Num, Close_Task_IMG_Num, Coin_Submarine, HB_Submarine, Compound_Get_Num;
    public int Compound_Show_Num, Double_Get_Num, Double_Show_Num, Fish_IMG_Num, HB_HC_Get_Num;
    public int HB_HC_Show_Num, Map_Show_Num, NO_Bottle_IMG_Num, NO_Box_IMG_Num, NO_Fish_A_V_IMG_Num;
    public int NO_RodLevel_IMG_Num, PigTask_Get_Num, Sign_Show_Num, Task_Show_Num, Time_Temp_Num;
    public int bubble_Get_Num, bubble_Show_Num;
}

/// <summary>
/// One task or order: its target, progress and reward.
/// </summary>
public class Task_DIC_State
{
    public int Task_Id;
    public string Describe;
    public int Task_Type;
    public int Task_Num;
    public int Ident_Num;
    public int[] Fish_ID;
    public float[] Ident_Nums;
    public bool[] Fish_state;
    public Task_Type task_Type;
    public CurrentReAward currentReAward = new CurrentReAward();
}

public enum Task_Type
{
    Doing,
    CanReceive
}

/// <summary>
/// A computed reward: ReAward_Type 0 red packet, 1 cash, -1 not computed yet.
/// </summary>
public class CurrentReAward
{
    public int ReAward_Type = -1;
    public float ReAward_Num;
}

/// <summary>
/// Server red-packet coefficient: rate scales the amount, which is kept within [minRed, maxRed].
/// </summary>
public class DataUseDyn
{
    public float rate;
    public double maxRed;
    public float minRed;
}
