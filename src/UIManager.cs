using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Opens the panels: each "UI/<name>" prefab is loaded once under the root of its UIType and kept
/// in allUIs by name.
/// </summary>
public class UIManager : Util.Singleton<UIManager>
{
    public Dictionary<string, UIBase> allUIs = new Dictionary<string, UIBase>();

    /// <summary>
    /// The last argument is the panel name; those before it go to Show (none, one, or one and an int).
    /// </summary>
    public T ShowPopUp<T>(UIType type, params object[] args) where T : UIBase
    {
        string uiName = args[args.Length - 1].ToString();
        T ui = Load<T>(type, uiName);
        if (ui == null)
        {
            return null;
        }
        ui.transform.SetAsLastSibling();
        if (args.Length == 1)
        {
            ui.Show();
        }
        else if (args.Length == 2)
        {
            ui.Show(args[0]);
        }
        else
        {
            ui.Show(args[0], (int)args[1]);
        }
        return ui;
    }

    public void Hide<T>() where T : UIBase
    {
        RemoveDestroyed();
        foreach (UIBase ui in allUIs.Values.ToList())
        {
            if (ui is T)
            {
                ui.Hide();
            }
        }
    }

    /// <summary>
    /// Queues the panel in GameManager's priority queue (name first, then its argument).
    /// </summary>
    public void ShowPopip_Queue_LL<T>(UIType type, string uiName, string str = null) where T : UIBase
    {
        GameManager.Instance_.Panel_Queue_Control<T>(type, uiName, str);
    }

    T Load<T>(UIType type, string uiName) where T : UIBase
    {
        RemoveDestroyed();
        UIBase ui;
        if (allUIs.TryGetValue(uiName, out ui))
        {
            return ui as T;
        }
        GameObject prefab = Resources.Load<GameObject>("UI/" + uiName);
        if (prefab == null)
        {
            Debug.LogError("UI prefab not found: UI/" + uiName);
            return null;
        }
        UIRoot root = GameManager.Instance_.iRoot;
        GameObject go = Object.Instantiate(prefab, type == UIType.Fixed ? root.fixedRoot : root.popupRoot);
        go.name = uiName;
        ui = go.GetComponent<T>();
        allUIs[uiName] = ui;
        return ui as T;
    }

    // Panels of an unloaded scene are destroyed (== null).
    void RemoveDestroyed()
    {
        foreach (string key in allUIs.Where(p => p.Value == null).Select(p => p.Key).ToList())
        {
            allUIs.Remove(key);
        }
    }
}
