/*
 * Offers timed auto-merge. The first claim is free and later ones need a rewarded ad; either path
 * calls Active_AutoCom(600), adds Calculate_Money() through Add_HB, flies an effect and closes.
 * While open, the countdown mirrors the knapsack's timer label, and the close button appears only
 * after a three-second delay. Show and Hide keep the shared pop-up count and the message ad
 * paired.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Auto_Compound : LL_Framework.LL_BaseMehod
{
    public Button Add_Btn;
    public Text TimeTemp;
    public Text Add_Time_TXT;
    public Text Free_TXT;
    public Button CloseBtn;

    public Transform Video_Img;
    // 倒计时
    Tween tween;
    // Start is called before the first frame update
    void Start()
    {
        Add_Btn.onClick.AddListener(() =>
        {
            // A free first claim skips the ad; the return keeps the ad path below from also
            // running.
            if (GameManagerData.gameSave.IsFistAuto)
            {
                GameManagerData.gameSave.Auto_Get_Num++;
                AdControl.Instance.TimesPoint("auto_compose_get", GameManagerData.gameSave.Auto_Get_Num.ToString("0"));
                GameManager.Instance_.knapsack.Active_AutoCom(600);
                GameManager.Instance_.Add_HB(GameManager.Instance_.Calculate_Money(), true);
                GameManager.Instance_.Fly_Pop(Fly_Type.HB, Vector2.zero, Vector2.zero);
                // Clearing the flag makes later shows display the video label and send claims
                // through the ad.
                GameManagerData.gameSave.IsFistAuto = false;
                Hide();
                return;
            }
            // The reward is granted only inside the ad callback.
            AdControl.Instance.ShowRwAd("auto_hc_video", callback: () =>
            {
                GameManagerData.gameSave.Auto_Get_Num++;
                AdControl.Instance.TimesPoint("auto_compose_get", GameManagerData.gameSave.Auto_Get_Num.ToString("0"));
                GameManager.Instance_.knapsack.Active_AutoCom(600);
                GameManager.Instance_.Add_HB(GameManager.Instance_.Calculate_Money(), true);
                GameManager.Instance_.Fly_Pop(Fly_Type.HB, Vector2.zero, Vector2.zero);
                GameManagerData.gameSave.IsFistAuto = false;
                Hide();
            });
        });
        CloseBtn.onClick.AddListener(() => Hide());
    }


    public void Close_Btn()
    {
        // Scaling to 1 over 3 s acts as a timer, and its completion reveals the close button that
        // Show has just hidden.
        tween = CloseBtn.transform.DOScale(1, 3f).OnComplete(() =>
              {
                  CloseBtn.gameObject.SetActive(true);
              });
    }
    public override void Hide()
    {
        // Killing without completing skips OnComplete, so a hidden panel does not re-enable its
        // close button.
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
        GameManagerData.gameSave.Auto_Show_Num++;
        AdControl.Instance.TimesPoint("auto_compose_show", GameManagerData.gameSave.Auto_Show_Num.ToString("0"));
        AdControl.Instance.ShowMessageAdWithDP("zdhc_msg");
        if (GameManagerData.gameSave.IsFistAuto)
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



        // The countdown reads 00:00 while the knapsack timer label is hidden; Update copies the
        // text only while that label is active.
        if (!GameManager.Instance_.knapsack.Auto_Time_TXT.gameObject.activeInHierarchy)
        {
            TimeTemp.text = "00:00";
        }

        base.Show();

    }

    private void Update()
    {
        if (GameManager.Instance_.knapsack.Auto_Time_TXT.gameObject.activeInHierarchy)
        {
            TimeTemp.text = GameManager.Instance_.knapsack.Auto_Time_TXT.text;
        }


    }
}
