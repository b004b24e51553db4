using System;

namespace GameTime
{
    public enum GameUseTime
    {
        ServerTime
    }

    /// <summary>
    /// The game's day clock. Called at start-up while the save still holds the last login time:
    /// on the first start of a new day it counts The_Days up and restores the daily values.
    /// </summary>
    public static class GameClock
    {
        public static void Init(GameUseTime useTime)
        {
            // No time server here, so the local clock is read.
            MyGameSave save = GameManagerData.gameSave;
            if (save.LastLoginTimes.Date >= DateTime.Now.Date)
            {
                return;
            }
            // A new save's last login is DateTime.MinValue, so its first start is day 1.
            save.The_Days++;
            save.IsGetSignReward = false;
            save.Get_Free_Times = 20;
            save.Tiems_List = (int[])GameManager.Instance_.Toggle_Cash_Times.Clone();
            save.Accumulate_HB_Today = 0;
            save.Accumulate_Ecpm_Today = 0;
            save.The_Day_GetRMB = 0;
        }
    }
}
