/*
 * Grants a fish supply refill: each grant adds currency from Calculate_Money, lowers the daily
 * free count and raises CanAdd_Fish_Num by 20. The first grant is given at once; later grants only
 * happen inside the success callback of a rewarded ad. Show and Hide bracket a message ad and keep
 * GameManager.POP_Show_Num balanced, so every Show needs a matching Hide.
 */
using LL_Framework;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 刷鱼界面
/// </summary>
public class Add_FishNum : LL_BaseMehod
{
    public Text Times_TXT;
    public Button Add_Btn;
    public Button Close_Btn;
    public Transform Free_TXT;
    public Transform Add_Time_TXT;
    public Transform Video_Img;
    void Start()
    {
        Add_Btn.onClick.AddListener(() =>
        {
            // Refuses when the remaining count is zero or below, before any flag or counter
            // changes.
            if (GameManagerData.gameSave.Get_Free_Times<=0)
            {
                GameManager.Instance_.TxT_Show("今日次数已用尽");
                return;
            }
            // The flag is cleared before granting, so this free path runs at most once per save.
            if (GameManagerData.gameSave.IsFirstAddNum)
            {
                
                GameManagerData.gameSave.IsFirstAddNum = false;
                GameManager.Instance_.Add_HB(GameManager.Instance_.Calculate_Money());
                GameManager.Instance_.Fly_Pop(Fly_Type.HB, Vector2.zero, Vector2.zero);
                GameManagerData.gameSave.Get_Free_Times--;
                GameManagerData.gameSave.CanAdd_Fish_Num += 20;
                GameManager.Instance_.pop_Up_Panel.Light_Show(Vector2.zero, GameManager.Instance_.knapsack.AddBtn.transform.position);
                Hide();
            }
            else
            {
                // The reward lines run only in this callback, so an ad that never calls it grants
                // nothing.
                ControlsBase<AdControl>.Instance.ShowRwAd("fish_supply_video", () =>
                {
                    GameManager.Instance_.Add_HB(GameManager.Instance_.Calculate_Money());
                    GameManager.Instance_.Fly_Pop(Fly_Type.HB, Vector2.zero, Vector2.zero);
                    GameManagerData.gameSave.Get_Free_Times--;

                    GameManagerData.gameSave.CanAdd_Fish_Num += 20;
                    GameManager.Instance_.pop_Up_Panel.Light_Show(Vector2.zero, GameManager.Instance_.knapsack.AddBtn.transform.position);
                    Hide();
                }, null, null);
            }
            // This sits outside the callback, so it counts every click that passes the limit
            // check, including ad attempts that never pay out.
            GameManagerData.gameSave.AddFishGet_Num++;
            ControlsBase<AdControl>.Instance.TimesPoint("fish_supply_get", GameManagerData.gameSave.AddFishGet_Num.ToString("0"));
        });
        Close_Btn.onClick.AddListener(Hide);
    }
    public override void Hide()
    {
        ControlsBase<AdControl>.Instance.HideMessageAd();
        base.Hide();
        // Pairs with the increment in Show; Hide is reached from Close_Btn and from both grant
        // paths.
        GameManager.Instance_.POP_Show_Num--;
    }
    public override void Show()
    {
        GameManagerData.gameSave.AddFishBtn_Num++;
        ControlsBase<AdControl>.Instance.TimesPoint("fish_supply_show", GameManagerData.gameSave.AddFishBtn_Num.ToString("0"));
        ControlsBase<AdControl>.Instance.ShowMessageAdWithDP("fish_supply_msg");
        GameManager.Instance_.POP_Show_Num++;
        Times_TXT.text = GameManagerData.gameSave.Get_Free_Times.ToString();
        // Shows the free label or the ad label to match the path the button will take.
        if (GameManagerData.gameSave.IsFirstAddNum)
        {
            Free_TXT.gameObject.SetActive(true);
            Add_Time_TXT.gameObject.SetActive(false);
            Video_Img.gameObject.SetActive(false);

        }
        else
        {
            Free_TXT.gameObject.SetActive(false);
            Add_Time_TXT.gameObject.SetActive(true);
            Video_Img.gameObject.SetActive(true);
        }
        base.Show();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
