// Config row classes, one per table in data/configs.json (columns as the game reads them).
namespace EasyExcelGenerated
{
    // eCPM band [EcpmMin, EcpmMax) -> red-packet factor
    public class Config_MainS_RewardNum
    {
        public float EcpmMin;
        public float EcpmMax;
        public float RewNum;
    }

    // videos-watched band [VedioMin, VedioMax) -> factor
    public class Config_MainS_VideoNum
    {
        public float VedioMin;
        public float VedioMax;
        public float GetNum;
    }

    // red-packet balance band [WxMin, WxMax) -> factor
    public class Config_MainS_RedNum
    {
        public float WxMin;
        public float WxMax;
        public float GetNum;
    }

    public class All_Fish_Config
    {
        public string F_Name;
        public string F_Prefab_Name;
        public string spine_Name;
        public string Describe;
        public int F_Type;
        public float RMB_fish;
        public float RMB_Award;
        public double F_OffRev;
    }

    public class Map_Config
    {
        public int[] Aquarium_Type;
        public int[] F_Type;
        public int M_Con;
        public float Award;
    }

    public class Fish_Level_Reward
    {
        public float[] ProL;
        public float[] GetL;
    }

    public class HB_Task_Config
    {
        public string Describe;
        public int Type;
        public int Number;
        public float[] ProL;
        public float[] GetL;
        public float[] LittleL;
    }

    public class CashSign_Config
    {
        public int Type;
        public string DayDes;
        public float Num;
    }

    public class Level_EXP_Config
    {
        public float Exp;
    }

    // No column is read (the list is loaded, never used).
    public class Pig_Coefficient_Config
    {
    }

    public class RMB_Config
    {
        public float GetMoney;
    }

    public class FishRod_Pay
    {
        public double Level_Mult;
        public double Level_Pay;
    }

    public class Fishing_rod_Config
    {
        public double Rod_Money;
    }

    public class Player_Config
    {
        public string Name;
    }

    public class Fish_Talk_Config
    {
        public string Name;
    }

    // No column is read (the list is loaded, never used).
    public class Fish_Left_Config
    {
    }

    public class Indent_Reward_Config
    {
        public int[] Fish_Name;
        public int[] Fish_Num;
        public float Reward_Num;
        public float[] ProL;
        public float[] LittleL;
    }

    public class Dummy_Name_Config
    {
        public string Name;
    }
}
