/*
 * Shows an unopened red packet whose behaviour depends on the HB_Type_ name passed to Show. The
 * type picks the rewarded-video placement, bumps per-type show counters and decides whether the
 * close button is scheduled. While the first-play guide is unfinished, opening goes straight to
 * HB_Award_Panel; otherwise the award opens only from the rewarded-video callback. Closing without
 * opening lowers POP_Show_Num, which Show raised, and counts declined packets per type to decide
 * when to show an interstitial. refreshValue fills the progress bar from the saved cash balance
 * against the current withdraw target.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HB_Panel : LL_Framework.LL_BaseMehod
{
    public Text Name_;

    public Image YellowBar;

    public Text Percent_TXT;

    public Text Current_Aim_Money;

    public Button Cash_Btn;
    public Button Open_Btn;//开红包按钮

    public Button Close_Btn;//关闭按钮

    public Transform ketixian;
    private HB_Type_ hB_Type;
    /// <summary>
    /// Delay tween for the close button; Hide kills it so the button does not reappear after the
    /// panel closes.
    /// </summary>
    private Tween tween;

    /// <summary>
    /// Placement name for the open video; Show sets it for every type except Normal, which keeps
    /// the previous value.
    /// </summary>
    private string video_Str = "awaken_hb_video";

    public override void Show(object obj)
    {
        GameManager.Instance_.IsOpenHB = true;
        GameManager.Instance_.POP_Show_Num++;
        ControlsBase<AdControl>.Instance.CloseBanner("HideBanner");
        GameManager.Instance_.Main_ui.Reset_Qiangtan_Times();
        hB_Type = (HB_Type_)Enum.Parse(typeof(HB_Type_), obj.ToString());
        // The close button starts hidden; for Normal packets Show does not schedule it.
        Close_Btn.gameObject.SetActive(false);
        if (hB_Type!= HB_Type_.Normal)
        {
            HB_CloseBtn_Show();
        }
        Name_.text = hB_Type.ToString();
        switch (hB_Type)
        {
            case HB_Type_.Fish:
                video_Str = "fishing_hb_video";
                break;
            case HB_Type_.My_Box:
                video_Str = "box_hb_video";
                break;
            case HB_Type_.Box:
                video_Str = "kw1_hb_video";
                GameManagerData.gameSave.Compound_Show_Num++;
                ControlsBase<AdControl>.Instance.TimesPoint( "hb_compose_show" , GameManagerData.gameSave.Compound_Show_Num.ToString("0"));
                break;
            case HB_Type_.Rod_Level:
                video_Str = "fishrod_hb_video";
                break;
            case HB_Type_.Awake:
                video_Str = "awaken_hb_video";
                break;
            case HB_Type_.Bottle:
                video_Str = "float_hb_video";
                GameManagerData.gameSave.bubble_Show_Num++;
                ControlsBase<AdControl>.Instance.TimesPoint( "hb_bubble_show", GameManagerData.gameSave.bubble_Show_Num.ToString("0"));
                break;
            case HB_Type_.StrongPlay:
                video_Str = "fish_hc_video";
                GameManagerData.gameSave.HB_HC_Show_Num++;
                ControlsBase<AdControl>.Instance.TimesPoint( "fish_hc_hb_show" , GameManagerData.gameSave.HB_HC_Show_Num.ToString("0"));
                break;
            case HB_Type_.Normal:
                break;
        }
        // The message ad is shown only once the guide is finished.
        if (GameManagerData.gameSave.FinishGuide)
        {
            ControlsBase<AdControl>.Instance.ShowMessageAdWithDP("hb1_msg", null, -1, -1);
        }

        refreshValue();
        base.Show(obj);
    }

    public void HB_CloseBtn_Show()
	{
		// DOScale to 1 over 3 s acts as a delay: the button appears when the tween completes, even
		// if its scale is already 1.
		tween= Close_Btn.transform.DOScale( 1, 3 ).OnComplete( ()=> { Close_Btn.gameObject.SetActive( true ); } );
	}

	public override void Hide()
	{
		GameManager.Instance_.IsOpenHB = false;
		tween.Kill();
		Close_Btn.gameObject.SetActive(false);
		ControlsBase<AdControl>.Instance.CloseBanner("HideBanner");
		
		base.Hide();
	}


    void Start()
    {
        // Registers this panel on GameManager.
        GameManager.Instance_.hB_Panel = this;
        Cash_Btn.onClick.AddListener(()=> 
        {
            UIManager.Instance.ShowPopUp<HB_Withdraw_Panel>(UIType.PopUp, "HB_Withdraw_Panel");
        }
        );
        Open_Btn.onClick.AddListener(() =>
          {
              ControlsBase<AdControl>.Instance.HideMessageAd();
              // Before the guide is done the award opens without a video, and HB_Award_Panel's
              // GetMoney then sets FinishGuide.
              if (!GameManagerData.gameSave.FinishGuide)
              {
                  UIManager.Instance.ShowPopUp<HB_Award_Panel>(UIType.PopUp, hB_Type.ToString(), "HB_Award_Panel");
                  Hide();
              } else
              {
                  ControlsBase<AdControl>.Instance.ShowRwAd(video_Str, () => {
                      Hide();
                      UIManager.Instance.ShowPopUp<HB_Award_Panel>(UIType.PopUp, hB_Type.ToString(), "HB_Award_Panel");
                  }, null, null);
                  // Box clears the packet from the currently opened item right after the video is
                  // requested, independent of its callback.
                  switch ( hB_Type )
                  {
                      case HB_Type_.Box:
                          GameManager.Instance_.knapsack.Current_Open.Clear_Thie_HB();
                          break;
                  }
              }
              
          });
     
        Close_Btn.onClick.AddListener(() =>
        {
          Hide();
          GameManager.Instance_.POP_Show_Num--;
          ControlsBase<AdControl>.Instance.HideMessageAd();
          switch (hB_Type)
          {
              case HB_Type_.Fish:
                  // Fish closes run in a cycle, not a modulo: the counter climbs 1 to 6, and the
                  // seventh close resets it to 0 with no ad. Within a cycle, the first threshold
                  // that equals the counter wins, checked as half interstitial, full interstitial,
                  // then rewarded video. For example, with NO_Fish_IMG_Num = 2, the second close
                  // of each cycle shows the half interstitial.
                  GameManagerData.gameSave.NO_Fish_A_V_IMG_Num++;
                  if ( GameManagerData.gameSave.NO_Fish_A_V_IMG_Num > 6)
                  {
                      GameManagerData.gameSave.NO_Fish_A_V_IMG_Num = 0;
                  }
                  else if ( (GameManagerData.gameSave.NO_Fish_A_V_IMG_Num) == GameManager.Instance_.NO_Fish_IMG_Num )
                  {
                      ControlsBase<AdControl>.Instance.ShowIntAd("fishing_hb_close_half", null, null);
                  }
                  else if ( GameManagerData.gameSave.NO_Fish_A_V_IMG_Num == GameManager.Instance_.NO_Fish_ALLVideo_Num )
                  {
                      ControlsBase<AdControl>.Instance.ShowIntAd("fishing_hb_close_int", null, null);
                  }
                  else if ( ( (GameManagerData.gameSave.NO_Fish_A_V_IMG_Num) == GameManager.Instance_.NO_Fish_Video_Num ) )
                  {
                      // A completed close video still grants the packet by opening HB_Award_Panel.
                      ControlsBase<AdControl>.Instance.ShowRwAd("fishing_hb_close_video",()=> {
                          Hide();
                          UIManager.Instance.ShowPopUp<HB_Award_Panel>( UIType.PopUp , hB_Type.ToString() , "HB_Award_Panel" );
                      }, null, null);
                  }
                   break;
               case HB_Type_.My_Box:
                   GameManagerData.gameSave.NO_Box_IMG_Num++;
                   // My_Box, Rod_Level and Bottle each show an interstitial on every Nth close of
                   // that type, N coming from GameManager.
                   if ( (GameManagerData.gameSave.NO_Box_IMG_Num % GameManager.Instance_.NO_Box_IMG_Num) == 0 )
                   {
                       ControlsBase<AdControl>.Instance.ShowIntAd("box_hb_close_half", null, null);
                   }
                   break;
               case HB_Type_.Rod_Level:
                   GameManagerData.gameSave.NO_RodLevel_IMG_Num++;
                   if ( (GameManagerData.gameSave.NO_RodLevel_IMG_Num % GameManager.Instance_.NO_RodLevel_IMG_Num) == 0 )
                   {
                       ControlsBase<AdControl>.Instance.ShowIntAd("fishrod_hb_close_half", null, null);
                   }
                   break;
                case HB_Type_.Bottle:
                    GameManagerData.gameSave.NO_Bottle_IMG_Num++;
                    if ( (GameManagerData.gameSave.NO_Bottle_IMG_Num % GameManager.Instance_.NO_Bottle_IMG_Num) == 0 )
                    {
                        ControlsBase<AdControl>.Instance.ShowIntAd("float_hb_close_half", null, null);
                    }
                    break;
            }
        });
    }

    public void refreshValue()
    {
        // The target is scaled by 10000 before dividing: a balance of 50000 against an aim of 2
        // gives 50000 / 20000, above 1, so the bar is full.
        float v = GameManagerData.gameSave.HB_Cion / (GameManager.Instance_.CurrentAim_Money*10000);
        // Only a ratio strictly above 1 shows the ketixian marker; exactly 1 fills the bar and
        // reads "100.00%" with the marker hidden.
        if (v>1)
        {
            YellowBar.fillAmount = 1;
            Percent_TXT.text = "100%";
            ketixian.gameObject.SetActive(true);
        }
        else
        {
            YellowBar.fillAmount = v;
            Percent_TXT.text = (v * 100).ToString("F2") + "%";
            ketixian.gameObject.SetActive(false);
        }
    }
}
