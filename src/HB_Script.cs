using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A red packet in the bag (-1 in BoxList): a click opens HB_Panel as a Box packet; opening it
/// there clears the slot through Clear_Thie_HB.
/// </summary>
public class HB_Script : MonoBehaviour
{
    public int Box_id;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(Open_HB);
    }

    void Open_HB()
    {
        GameManager.Instance_.knapsack.Current_Open = this;
        // A tapped packet opens at once, as the bubbles and the submarine do.
        GameManager.Instance_.POP_Show_Num = 0;
        UIManager.Instance.ShowPopip_Queue_LL<HB_Panel>(UIType.PopUp, "HB_Panel", ((int)HB_Type_.Box).ToString());
    }

    public void Clear_Thie_HB()
    {
        Knapsack knapsack = GameManager.Instance_.knapsack;
        GameManagerData.gameSave.BoxList[Box_id] = 0;
        GameManager.Instance_.BackBag_HB_Num--;
        knapsack.Current_Open = null;
        knapsack.Box_pool.Despawn(transform);
    }
}
