/*
 * Offers doubled income through Main_ui.Active_Double. The first claim is free and later ones need
 * a rewarded ad; both paths also add Calculate_Money() through Add_HB, fly an effect and close the
 * panel. While open, the countdown mirrors Main_ui's double timer label, and the close button
 * shows only after a three-second delay held in tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Double_Auto : LL_Framework.LL_BaseMehod
{
    public Button Add_Btn;
    public Text TimeTemp;
    public Text Add_Time_TXT;
    public Text Free_TXT;
    public Button CloseBtn;
    public Transform Video_Img;
    // Start is called before the first frame update
    void Start()
    {
        Add_Btn.onClick.AddListener(() =>
        {
            // A free first claim; the return keeps the ad below from also showing.
            if (GameManagerData.gameSave.IsFirstDouble)
            {
                GameManagerData.gameSave.Double_Get_Num++;
                AdControl.Instance.TimesPoint("double_income_get", GameManagerData.gameSave.Double_Get_Num.ToString("0"));
                GameManager.Instance_.Main_ui.Active_Double();
                // Cleared here so later shows switch to the video label and the ad path.
                GameManagerData.gameSave.IsFirstDouble = false;
                GameManager.Instance_.Add_HB(GameManager.Instance_.Calculate_Money(), true);
                GameManager.Instance_.Fly_Pop(Fly_Type.HB, Vector2.zero, Vector2.zero);
                Hide();
                return;
            }



            // The grant happens only in the reward callback.
            AdControl.Instance.ShowRwAd("jb_double_video", callback: () =>
            {
                GameManagerData.gameSave.Double_Get_Num++;
                AdControl.Instance.TimesPoint("double_income_get", GameManagerData.gameSave.Double_Get_Num.ToString("0"));
                GameManager.Instance_.Main_ui.Active_Double();
                GameManagerData.gameSave.IsFirstDouble = false;
                GameManager.Instance_.Add_HB(GameManager.Instance_.Calculate_Money(), true);
                GameManager.Instance_.Fly_Pop(Fly_Type.HB, Vector2.zero, Vector2.zero);
                Hide();
            });
        });
        CloseBtn.onClick.AddListener(() => Hide());
    }



    public override void Hide()
    {
        // Killing without completing keeps OnComplete from re-showing the close button after the
        // panel hides; Show assigns tween through Close_Btn.
        tween.Kill(false);
        AdControl.Instance.HideMessageAd();
        base.Hide();
        GameManager.Instance_.POP_Show_Num--;
    }

    public override void Show()
    {
        GameManager.Instance_.POP_Show_Num++;

        CloseBtn.gameObject.SetActive(false);
        Close_Btn();
        GameManagerData.gameSave.Double_Show_Num++;
        AdControl.Instance.TimesPoint("double_income_show", GameManagerData.gameSave.Double_Show_Num.ToString("0"));
        AdControl.Instance.ShowMessageAdWithDP("jb_double_msg");

        if (GameManagerData.gameSave.IsFirstDouble)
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


        // Shows 00:00 while Main_ui's double timer label is hidden; Update mirrors it only while
        // that label is active.
        if (!GameManager.Instance_.Main_ui.Double_Times_TXT.gameObject.activeInHierarchy)
        {
            TimeTemp.text = "00:00";
        }

        base.Show();

    }

    private void Update()
    {
        if (GameManager.Instance_.Main_ui.Double_Times_TXT.gameObject.activeInHierarchy)
        {
            TimeTemp.text = GameManager.Instance_.Main_ui.Double_Times_TXT.text;
        }
    }
    // 倒计时
    Tween tween;
    public void Close_Btn()
    {
        // Scaling to 1 over 3 s serves as the delay before the close button appears.
        tween = CloseBtn.transform.DOScale(1, 3f).OnComplete(() =>
        {
            CloseBtn.gameObject.SetActive(true);
        });
    }
}
