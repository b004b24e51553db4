/*
 * Pop-up for the next locked character. Show fills the portrait and a hint built from its argument
 * and the highest reached fish level. A rewarded ad then unlocks the character through
 * Fish_Manager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Get_NewPeople : LL_Framework.LL_BaseMehod
{
    public Image LockPeople;
    public Text Content;
    public Button Close_Btn;
    public Button Get_People_Btn;

    // 倒计时
    Tween tween;


    public override void Show(object obj)
    {
        GameManager.Instance_.POP_Show_Num++;
        Close_Btn_M();
        AdControl.Instance.ShowMessageAdWithDP("people_unlock_msg");

        LockPeople.sprite = LoadTex2D("Images/人物立绘/" + GameManagerData.gameSave.lock_People.ToString());
        // Reads config Current_Level_Max - 1, so a maximum of 5 names the fish at index 4.
        Content.text = "将" + obj.ToString() + "鱼合成到" + GameManager.Instance_.all_Fish_Configs[GameManagerData.gameSave.Current_Level_Max - 1].F_Name + "，并升级员工即可解锁该新员工";
        base.Show();
    }
    public override void Hide()
    {
        // Killing without completing keeps OnComplete from re-showing the close button; the
        // buttons hide the message ad, not this method.
        tween.Kill(false);


        base.Hide();
        GameManager.Instance_.POP_Show_Num--;
    }

    public void Close_Btn_M()
    {
        Close_Btn.gameObject.SetActive(false);
         tween = Close_Btn.transform.DOScale(1, 3f).OnComplete(() =>
        {
            Close_Btn.gameObject.SetActive(true);
        });

    }
    public void Start()
    {
        Get_People_Btn.onClick.AddListener(() =>
        {
            AdControl.Instance.HideMessageAd();
            AdControl.Instance.ShowRwAd("people_video", callback: () =>
            {
                Fish_Manager.Instance_.Unlock_Next_People();
                Hide();


            });

        });
        Close_Btn.onClick.AddListener(() =>
        {
            AdControl.Instance.HideMessageAd();
            Hide();
        });
    }
}
