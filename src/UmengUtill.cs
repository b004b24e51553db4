/*
 * Counts events locally, either per key or per key-and-label pair. It saves the counts with
 * SaveGame after every increment and prints them to the Unity log as JSON. ForChu loads the saved
 * counts into the static umengSave and logs them. Both SaveUmeng overloads change that shared
 * object and write it back at once, so each call costs a full save. Print_Key and printJson read
 * the same state and split the key-label map into groups by enumeration position, so it is logged
 * over several lines.
 */
using System.Collections.Generic;
using UnityEngine;
using GameTool 	;
using UnityEngine.UI;
using DG.Tweening;
using System.Security.Cryptography;
using BayatGames.SaveGamePro;
using Newtonsoft.Json;
public class UmengUtill : Util.Singleton<UmengUtill> 
{
    /// <summary>
    /// Shared by every static method and starts empty. Counts made before ForChu are replaced by
    /// the loaded data whenever the load returns an object.
    /// </summary>
    public static UmengSave umengSave = new UmengSave();
	public void  ForChu  ()
	{
        Debug.Log("友盟统计日志初始化");
        // Uses the same file name as SaveUmengLocalData, so the two strings must stay equal or
        // saved counts will not be found.
        UmengSave loaded = SaveGame.Load<UmengSave>("UmengSave_GuessSong.dat");
        // When nothing is loaded, the empty default instance is kept.
        if (loaded != null) {
            umengSave = loaded;
            Debug.Log("友盟");
        }
        //展示过值输出
        printJson();

    }

    /// <summary>
    /// Writes the whole UmengSave object, both maps, in one call.
    /// </summary>
    public static void SaveUmengLocalData() {
        SaveGame.Save<UmengSave>("UmengSave_GuessSong.dat", umengSave);
    }
    //key、key+label
    /// <summary>
    /// 只传key
    /// </summary>
    /// <param name="key"></param>
    public static void SaveUmeng(string key)
    {

        // A first sighting stores 1 and later ones increment. For example, three calls with "win"
        // leave umengKey["win"] at 3.
        if (!umengSave.umengKey.ContainsKey(key)) {
            umengSave.umengKey.Add(key,1);
        } else {
            umengSave.umengKey[key]++;
        }
        // Saved on every call, so counts survive even if the app stops without a later save.
        SaveUmengLocalData();
    }
    //打印出来日志
    public static void Print_Key() { 
        //key
        string keyjson = JsonConvert.SerializeObject(umengSave.umengKey);
        Debug.Log("key:" + keyjson);
        // Splits umengKeyLabel into four groups using Count/4 and Count/2, which are integer
        // divisions, and Count*0.75f, which is a float. With 10 keys, positions 0-1 go to group 1
        // (10/4=2), positions 2-4 to group 2 (10/2=5), positions 5-7 to group 3 (i<7.5) and
        // positions 8-9 to group 4. With 3 keys, Count/4 is 0, so group 1 stays empty.
        Dictionary<string,Dictionary<string,int>> levelData1 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string,Dictionary<string,int>> levelData2 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string,Dictionary<string,int>> levelData3 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string,Dictionary<string,int>> levelData4 = new Dictionary<string, Dictionary<string, int>>();
        int i = 0;
        // Position follows the dictionary's enumeration order, not the meaning of the keys.
        foreach (var item in umengSave.umengKeyLabel) {
            if (i < umengSave.umengKeyLabel.Count/4) {
                levelData1.Add(item.Key,item.Value);
            } else if (i >= umengSave.umengKeyLabel.Count / 4 && i < umengSave.umengKeyLabel.Count / 2) {
                levelData2.Add(item.Key, item.Value);
            } else if (i>= umengSave.umengKeyLabel.Count / 2 && i < umengSave.umengKeyLabel.Count * 0.75f) {
                levelData3.Add(item.Key, item.Value);
            } else {
                levelData4.Add(item.Key, item.Value);
            }
            i++;
        }
        // Unlike printJson, empty groups are still logged here, as "{}".
        string keylabeljson = JsonConvert.SerializeObject(levelData1);
        string keylabeljson2 = JsonConvert.SerializeObject(levelData2);
        string keylabeljson3 = JsonConvert.SerializeObject(levelData3);
        string keylabeljson4 = JsonConvert.SerializeObject(levelData4);
        Debug.Log("keylabel1:" + keylabeljson);
        Debug.Log("keylabel2:" + keylabeljson2);
        Debug.Log("keylabel3:" + keylabeljson3);
        Debug.Log("keylabel4:" + keylabeljson4);
    }

    /// <summary>
    /// 传key和label
    /// </summary>
    /// <param name="key"></param>
    /// <param name="label"></param>
    public static void SaveUmeng(string key,string label)
    {
        // The outer key maps to an inner map of label counts. A new key gets a fresh inner map
        // whose label starts at 1.
        if (!umengSave.umengKeyLabel.ContainsKey(key)) {
            Dictionary<string, int> tmp = new Dictionary<string, int>();
            tmp.Add(label, 1);
            umengSave.umengKeyLabel.Add(key, tmp);
        } else{
            // For a known key, the label is incremented if present and otherwise added at 1. For
            // example, ("level","3") twice gives umengKeyLabel["level"]["3"] == 2.
            if (umengSave.umengKeyLabel[key].ContainsKey(label)) {
                umengSave.umengKeyLabel[key][label]++;
            } else {
                umengSave.umengKeyLabel[key].Add(label,1);
            }
        }
        Debug.Log("SaveUmengkey:" + key +"_"+label);
        // Saved on every call, like the key-only overload.
        SaveUmengLocalData();
    }
    //打印出来日志
    public static void printJson()
    {
        //key
        string keyjson = JsonConvert.SerializeObject(umengSave.umengKey);
        Debug.Log("key:" + keyjson);
        Dictionary<string, Dictionary<string, int>> levelData1 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, Dictionary<string, int>> levelData2 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, Dictionary<string, int>> levelData3 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, Dictionary<string, int>> levelData4 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, Dictionary<string, int>> levelData5 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, Dictionary<string, int>> levelData6 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, Dictionary<string, int>> levelData7 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, Dictionary<string, int>> levelData8 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, Dictionary<string, int>> levelData9 = new Dictionary<string, Dictionary<string, int>>();
        Dictionary<string, Dictionary<string, int>> levelData10 = new Dictionary<string, Dictionary<string, int>>();
        // Places two outer keys per group by position: positions 0-1 go to group 1, positions 2-3
        // to group 2, and so on up to positions 16-17 in group 9. Every position from 18 on goes
        // into group 10, so with 25 keys group 10 holds 7.
        int i = 0;
        foreach (var item in umengSave.umengKeyLabel)
        {
            if (i < 2)
            {
                levelData1.Add(item.Key, item.Value);
            }
            else if (i < 4)
            {
                levelData2.Add(item.Key, item.Value);
            }
            else if (i < 6)
            {
                levelData3.Add(item.Key, item.Value);
            }
            else if (i < 8)
            {
                levelData4.Add(item.Key, item.Value);
            }
            else if (i < 10)
            {
                levelData5.Add(item.Key, item.Value);
            }
            else if (i < 12)
            {
                levelData6.Add(item.Key, item.Value);
            }
            else if (i < 14)
            {
                levelData7.Add(item.Key, item.Value);
            }
            else if (i < 16)
            {
                levelData8.Add(item.Key, item.Value);
            }
            else if (i < 18)
            {
                levelData9.Add(item.Key, item.Value);
            }
            else
            {
                levelData10.Add(item.Key, item.Value);
            }
            i++;
        }
        // The inner label maps are serialized in full with their outer key, so one busy key can
        // still make a long line.
        string keylabeljson = JsonConvert.SerializeObject(levelData1);
        string keylabeljson2 = JsonConvert.SerializeObject(levelData2);
        string keylabeljson3 = JsonConvert.SerializeObject(levelData3);
        string keylabeljson4 = JsonConvert.SerializeObject(levelData4);
        string keylabeljson5 = JsonConvert.SerializeObject(levelData5);
        string keylabeljson6 = JsonConvert.SerializeObject(levelData6);
        string keylabeljson7 = JsonConvert.SerializeObject(levelData7);
        string keylabeljson8 = JsonConvert.SerializeObject(levelData8);
        string keylabeljson9 = JsonConvert.SerializeObject(levelData9);
        string keylabeljson10 = JsonConvert.SerializeObject(levelData10);
        // An empty group serializes as "{}" and is skipped. With 3 keys, only the first two groups
        // are printed.
        if (keylabeljson != "{}") {
            Debug.Log("keylabel1:" + keylabeljson);
        }
        if (keylabeljson2 != "{}") { 
            Debug.Log("keylabel2:" + keylabeljson2);
        }
        if (keylabeljson3 != "{}")
        {
            Debug.Log("keylabel3:" + keylabeljson3);
        }
        if (keylabeljson4 != "{}")
        {
            Debug.Log("keylabel4:" + keylabeljson4);
        }
        if (keylabeljson5 != "{}")
        {
            Debug.Log("keylabel5:" + keylabeljson5);
        }
        if (keylabeljson6 != "{}")
        {
            Debug.Log("keylabel6:" + keylabeljson6);
        }
        if (keylabeljson7 != "{}")
        {
            Debug.Log("keylabel7:" + keylabeljson7);
        }
        if (keylabeljson8 != "{}")
        {
            Debug.Log("keylabel8:" + keylabeljson8);
        }
        if (keylabeljson9 != "{}")
        {
            Debug.Log("keylabel9:" + keylabeljson9);
        }
        if (keylabeljson10 != "{}")
        {
            Debug.Log("keylabe20:" + keylabeljson10);
        }
    }
}
/// <summary>
/// Holds both count maps. It is saved and loaded as a whole by SaveGame and read as JSON by the
/// print methods.
/// </summary>
public class UmengSave {
    /// <summary>
    /// Outer key, then label, then count. The inner maps are created by the two-argument SaveUmeng
    /// on first use.
    /// </summary>
    public Dictionary<string, Dictionary<string,int>> umengKeyLabel = new Dictionary<string, Dictionary<string, int>>();
    public Dictionary<string, int> umengKey = new Dictionary<string, int>();
}
