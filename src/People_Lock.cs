/*
 * Controls one character slot by comparing its Lock_Num with the saved lock_People progress. Lower
 * slots show as unlocked, the slot equal to the progress is the current one, and higher slots stay
 * locked. Start sets up the display and makes the button open a Get_NewPeople popup. Update
 * periodically shows a finger hint on the current slot. Unlock advances the progress and reveals
 * the next slot's marker.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LL_Framework;
public class People_Lock : MonoBehaviour
{
    public Button Lock_Btn;
    public int Level_Unlock;
    public Transform New_People;
    public Transform The_Next_Lock;
    public int Lock_Num;
    public Text Content;
    public Transform Figer_Dontmove;
    public float Time_Points=40;
    void Update()
    {
        if (Time_Points > 0)
        {
            Time_Points -= Time.deltaTime;
            if (Time_Points<=0)
            {
                
                // Slots that are already unlocked skip this block, so Time_Points stays at or
                // below zero and their hint never runs again.
                if(Lock_Num >= GameManagerData.gameSave.lock_People)
                {
                    if (GameManagerData.gameSave.lock_People==Lock_Num)
                    {
                        Figer_Dontmove.gameObject.SetActive(true);
                        // The timer restarts only after the 3 second tween ends, so hints never
                        // overlap.
                        Figer_Dontmove.DOScale(1, 3).OnComplete(() =>
                        {
                            Figer_Dontmove.gameObject.SetActive(false);
                            ResetPoint_Times();
                        });
                    }
                    else
                    {
                        ResetPoint_Times();
                    }

                }
            }
            
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (Lock_Num< GameManagerData.gameSave.lock_People)
        {
            Lock_Btn.gameObject.SetActive(false);
            New_People.gameObject.SetActive(true);
        }
        Lock_Btn.onClick.AddListener(() =>
        {
               UIManager.Instance.ShowPopUp<Get_NewPeople>(UIType.PopUp,Level_Unlock.ToString(), "Get_NewPeople");
        });
        if (GameManagerData.gameSave.lock_People == Lock_Num)
        {
            Lock_Btn.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    #region Functions
    /// <summary>
    /// 解锁，有角色解锁，闯关解锁
    /// </summary>
    
     public void Unlock()
    {
        GameManager.Instance_.Show_Congratulation_UI("Images/人物立绘/" + Lock_Num);
        // Incrementing the progress makes the next slot the current one, matching the marker
        // enabled below.
        GameManagerData.gameSave.lock_People++;
        gameObject.SetActive(false);
        New_People.gameObject.SetActive(true);
        if (The_Next_Lock != null)
        {
            The_Next_Lock.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        
    }
    public void ResetPoint_Times()
    {
        // The integer range gives 30 to 39 seconds until the next hint.
        Time_Points = Random.Range(30, 40);
    }
    #endregion
}
