// Stand-in for the WeChat sign-in and withdraw-server wrapper: local guest sign-in, no server.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;

public class WeChatContral : ControlsBase<WeChatContral>
{
    public class DynRow
    {
        public int coefficientType;
        public string ecpmInterval;
        public float coefficientValue;
        public double maxValue;
        public float minValue;
    }

    public class WithdrawRecord
    {
        public string waKey;
        public float fee;
        public int count;
        public int status;
        public string createdAt;
        public string updatedAt;
    }

    class WithdrawRecords
    {
        public List<WithdrawRecord> data;
    }

    public ReactiveProperty<bool> mWexinIsLogin = new ReactiveProperty<bool>();
    public ReactiveProperty<string> UserName = new ReactiveProperty<string>();
    public ReactiveProperty<Sprite> UserUrl_sprite = new ReactiveProperty<Sprite>();
    public List<DynRow> dynRows = new List<DynRow>();
    public List<WithdrawRecord> records = new List<WithdrawRecord>();

    public void Init()
    {
    }

    public void Login()
    {
        UserName.Value = "Guest";
        UserUrl_sprite.Value = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        mWexinIsLogin.Value = true;
    }

    public void GetDynString(string json)
    {
        dynRows = JsonConvert.DeserializeObject<List<DynRow>>(json) ?? new List<DynRow>();
    }

    public void GetHirstoryV2(string json)
    {
        WithdrawRecords parsed = JsonConvert.DeserializeObject<WithdrawRecords>(json);
        records = parsed == null || parsed.data == null ? new List<WithdrawRecord>() : parsed.data;
    }

    // coefficientType counts the RewDynType values from 1 (Red = 1, RedAdvanced = 2, ...);
    // ecpmInterval "min,max" holds eCPMs with min <= eCPM < max.
    public DataUseDyn ToRate(RewDynType type)
    {
        double ecpm = GameManagerData.gameSave.Ecmp_value;
        foreach (DynRow row in dynRows)
        {
            if (row.coefficientType != (int)type + 1 || row.ecpmInterval == null)
                continue;
            string[] ends = row.ecpmInterval.Split(',', '-');
            if (ends.Length == 2 && ecpm >= double.Parse(ends[0]) && ecpm < double.Parse(ends[1]))
                return new DataUseDyn { rate = row.coefficientValue, maxRed = row.maxValue, minRed = row.minValue };
        }
        return new DataUseDyn { rate = 0, maxRed = 0, minRed = 0 };
    }

    public void HB_Coefficient(Action<string> PushState)
    {
        Debug.Log("[WeChat] HB_Coefficient: no server");
        PushState("0");
    }

    public void V2_Hostory(Action<string> PushState)
    {
        Debug.Log("[WeChat] V2_Hostory: no server");
        PushState("0");
    }

    public void Withdraw(string waKey, Action<string> PushState)
    {
        Debug.Log("[WeChat] Withdraw " + waKey + ": no server");
        PushState("0");
    }
}
