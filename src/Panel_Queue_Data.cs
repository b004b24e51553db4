/*
 * Holds one queued panel request: its UIType, panel name, optional string and the name of the
 * UIBase type passed to Init.
 */
using UnityEngine;
using UnityEngine.UI;


public class Panel_Queue_Data
{
    public UIType uIType;
    public string Panel_Name;
    public string str;
    public string uiName;

    public void Init<T>(UIType uIType, string Panel_Name, string str = null) where T : UIBase
    {
        this.uIType = uIType;
        this.Panel_Name = Panel_Name;
        this.str = str;
        uiName = typeof(T).ToString();
    }
}
