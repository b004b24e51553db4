using LL_Framework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A fish in the bag (Knapsack.BoxPrefabs, tag "goods"). Dragged onto a fish of the same level it
/// merges into it one level higher; onto another fish the two swap; onto an empty slot it moves
/// there; anywhere else it goes back to its slot.
/// </summary>
public class DragScript : LL_MethodManager, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public int Level;
    public int Box_id;
    public Text Level_TXT;
    public Transform Light_Img;

    bool dragging;

    // IsNew is false at every call site.
    public void Init_Value(int index, bool IsNew, int level)
    {
        Box_id = index;
        Set_Level(level);
        Show_Light(false);
        // A fish that comes into the bag while auto-merge runs starts a pass if none is running.
        Knapsack knapsack = GameManager.Instance_.knapsack;
        if (knapsack.IsAutoCompound)
        {
            knapsack.Active_Auto_Compound();
        }
    }

    void Set_Level(int level)
    {
        Level = level;
        GameManagerData.gameSave.BoxList[Box_id] = level;
        // Levels above 30 reuse the first 30 images, as Main_UI.Refresh_MidUI does.
        GetComponent<Image>().sprite = LoadTex2D("Images/鱼大小/" + (level > 30 ? level - 30 : level));
        Level_TXT.text = "LV." + level;
    }

    public void Show_Light(bool IsShow)
    {
        Light_Img.gameObject.SetActive(IsShow);
    }

    /// <summary>
    /// Raised to the bag's new minimum level (GameManager.Auto_Level_TheMin).
    /// </summary>
    public void Auto_LevelUp()
    {
        Set_Level(GameManagerData.gameSave.Current_Level_Min);
    }

    // An item mid auto-merge (off its slot, or the anchor with its raycast off) takes no drag.
    bool In_Slot()
    {
        return GetComponent<Image>().raycastTarget &&
               transform.parent == GameManager.Instance_.knapsack.Box_List[Box_id];
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragging = In_Slot();
        if (!dragging) return;
        GameManager.Instance_.Is_Moving = true;
        GameManager.Instance_.Show_SameLevel_Light(Level, true);
        GetComponent<Canvas>().sortingOrder = 27;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!dragging) return;
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!dragging) return;
        dragging = false;
        GameManager gm = GameManager.Instance_;
        gm.Is_Moving = false;
        gm.Show_SameLevel_Light(Level, false);
        GetComponent<Canvas>().sortingOrder = 23;

        // From the object under the pointer up to the first bag item or slot.
        GameObject hit = eventData.pointerCurrentRaycast.gameObject;
        Transform t = hit == null ? null : hit.transform;
        while (t != null && t != transform && t.GetComponent<DragScript>() == null && !gm.knapsack.Box_List.Contains(t))
        {
            t = t.parent;
        }
        DragScript other = null;
        int slot = -1;
        if (t != null && t != transform)
        {
            other = t.GetComponent<DragScript>();
            if (other == null)
            {
                if (t.childCount > 0)
                    other = t.GetChild(0).GetComponent<DragScript>();
                else
                    slot = gm.knapsack.Box_List.IndexOf(t);
            }
        }

        if (other != null && other != this && other.In_Slot())
        {
            if (other.Level == Level)
            {
                Level_Up(other, false);
            }
            else
            {
                int mine = Box_id;
                Place(other.Box_id);
                other.Place(mine);
            }
        }
        else if (slot >= 0 && GameManagerData.gameSave.BoxList[slot] == 0)
        {
            GameManagerData.gameSave.BoxList[Box_id] = 0;
            Place(slot);
        }
        else
        {
            Place(Box_id);
        }

        // The auto-merge scan stops while an item is dragged; start it again.
        if (gm.knapsack.IsAutoCompound && !gm.IsCompounding)
        {
            gm.Auto_Init();
        }
    }

    void Place(int slot)
    {
        Box_id = slot;
        GameManagerData.gameSave.BoxList[slot] = Level;
        transform.SetParent(GameManager.Instance_.knapsack.Box_List[slot]);
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Merges this item into target (same level) one level higher. Auto_Compound calls it after
    /// its tween (auto), the drag with auto false.
    /// </summary>
    public void Level_Up(DragScript target, bool auto = true)
    {
        GameManager gm = GameManager.Instance_;
        int level = target.Level + 1;
        GameManagerData.gameSave.BoxList[Box_id] = 0;
        gm.knapsack.Box_pool.Despawn(transform);
        target.Set_Level(level);
        gm.Add_Task_FishNum(level - 1); //合成出的鱼计入订单

        if (level > GameManagerData.gameSave.Current_Level_Max)
        {
            GameManagerData.gameSave.Current_Level_Max = level;
            // The strip's amount for this level is what the panel pays, taken before the strip moves on.
            string award = gm.Main_ui.New_Money.text;
            gm.Main_ui.Refresh_MidUI(level + 1);
            UIManager.Instance.ShowPopip_Queue_LL<UnlockFish_UI>(UIType.PopUp, "UnlockFish_UI", level + "*" + award);
        }

        gm.Random_HB();

        // Guide step 3 waits for the first merge; step 4 opens the first red packet.
        if (!GameManagerData.gameSave.FinishGuide && gm.guide_Panel != null && gm.guide_Panel.Index == 3)
        {
            gm.guide_Panel.Index = 4;
            gm.guide_Panel.ShowGuide();
        }

        if (auto)
        {
            gm.Auto_Init();
        }
    }
}
