/*
 * Shows the result of an opened red packet. Show parses the packet type, pays cash and piggy coins
 * through GetMoney, then counts the pickup by type for telemetry. Either button flies the reward
 * icons, shows the "+amount" text, lowers POP_Show_Num and hides the panel; Cash_Btn also opens
 * the withdraw panel. Hide counts Fish and Bottle closes and shows an interstitial on every Nth
 * one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LL_Framework;

public class HB_Award_Panel : LL_Framework.LL_BaseMehod
{
	public Image YellowBar;
	public Image GreenBar;


	public Text Percent_TXT;


	public Button Cash_Btn;


	public Button Get_Btn;

	public Button Close_Btn;

	public Text HB_Num;

	public Text Pig_Num;

	public Transform ketixian;

	public Transform HB_Img;

	/// <summary>
	/// Parsed from Show's argument; Hide reads it to choose which close counter to advance.
	/// </summary>
	private HB_Type_ hB_Type;
	private string chaping_Str="awaken_hb_video";
	/// <summary>
	/// Cash paid by the last GetMoney, reused by both buttons for the "+amount" text.
	/// </summary>
	float GetM;


	public override void Hide()
	{
		ControlsBase<AdControl>.Instance.HideMessageAd();
		base.Hide();
		switch ( hB_Type )
		{
			case HB_Type_.Fish:
				GameManagerData.gameSave.Fish_IMG_Num++;
				// N is GameManager's Fish_IMG_Num: with N = 3, the 3rd, 6th and 9th closes show an
				// interstitial.
				if ( (GameManagerData.gameSave.Fish_IMG_Num % GameManager.Instance_.Fish_IMG_Num) == 0 )
				{
					ControlsBase<AdControl>.Instance.ShowIntAd("fishing_hb_half", null, null);
				}
				break;
			case HB_Type_.Bottle:
				GameManagerData.gameSave.Bottle_IMG_Num++;
				if ( (GameManagerData.gameSave.Bottle_IMG_Num % GameManager.Instance_.Bottle_IMG_Num) == 0 )
				{
					ControlsBase<AdControl>.Instance.ShowIntAd("float_hb_half", null, null);
				}
				break;
		}
		GameManager.Instance_.Main_ui.Reset_Qiangtan_Times();
	}


	public override void Show(object obj)
	{
		// Enum.Parse throws if the argument is not an HB_Type_ name.
		hB_Type = (HB_Type_) Enum.Parse(typeof(HB_Type_), obj.ToString());
		base.Show();
		ControlsBase<AdControl>.Instance.ShowMessageAdWithDP("hb2_msg", null, -1, -1);
		GetMoney();
		switch ( hB_Type )
		{
			case HB_Type_.Box:
				GameManagerData.gameSave.Compound_Get_Num++;
				ControlsBase<AdControl>.Instance.TimesPoint( "hb_compose_get" , GameManagerData.gameSave.Compound_Get_Num.ToString( "0" ) );
				break;
			case HB_Type_.Rod_Level:
				// Only Rod_Level raises POP_Show_Num here; both buttons lower it when the panel is
				// closed.
				GameManager.Instance_.POP_Show_Num++;
				break;
			case HB_Type_.StrongPlay:
				GameManagerData.gameSave.HB_HC_Get_Num++;
				ControlsBase<AdControl>.Instance.TimesPoint( "fish_hc_hb_get" , GameManagerData.gameSave.HB_HC_Get_Num.ToString("0"));
				break;
			case HB_Type_.Bottle:
				GameManagerData.gameSave.bubble_Get_Num++;
				ControlsBase<AdControl>.Instance.TimesPoint( "hb_bubble_get" , GameManagerData.gameSave.bubble_Get_Num.ToString( "0" ) );
				break;
		}
	}


	public void Start()
	{
		Cash_Btn.onClick.AddListener(  () =>
		{
			GameManager.Instance_.Fly_Pop( Fly_Type.HB , Vector2.zero , Vector2.zero );
			GameManager.Instance_.Fly_Pop( Fly_Type.Pig, Vector2.zero , Vector2.zero );
			UIManager.Instance.ShowPopUp<HB_Withdraw_Panel>(UIType.PopUp, "HB_Withdraw_Panel");
			// Format "0" rounds to a whole number, so 12.6 shows as "+13".
			GameManager.Instance_.Img_ShowTXT( "+" + GetM.ToString( "0" ) , 1 );
			GameManager.Instance_.POP_Show_Num--;
			Hide();
		});
		Get_Btn.onClick.AddListener(() =>
		{
			GameManager.Instance_.Fly_Pop(Fly_Type.HB, Vector2.zero, Vector2.zero);
			GameManager.Instance_.Fly_Pop(Fly_Type.Pig, Vector2.zero, Vector2.zero);
			GameManager.Instance_.Img_ShowTXT("+" + GetM.ToString("0"), 1);
			Hide();
			GameManager.Instance_.POP_Show_Num--;
		});
	}



	public void GetMoney()
	{
		GameManager.Instance_.dynUseData( RewDynType.Red );
		GetM = 0;
		int PigNum=0;
		// The first packet, while the guide is unfinished, pays fixed amounts, marks FinishGuide
		// and restarts the player's throwing. Later packets use Calculate_Money and the piggy bank
		// value cast to int.
		if (!GameManagerData.gameSave.FinishGuide)
		{
			GetM = 888;
			ControlsBase<AdControl>.Instance.NumberPoint("new_hb_get", null);
			GameManagerData.gameSave.FinishGuide = true;
			Fish_Manager.Instance_.playerControl.ThrowingStart();
			GameManager.Instance_.Guide_Times = 10;
			PigNum = 1888;
		}
		else
		{
			GetM = GameManager.Instance_.Calculate_Money();
			PigNum =(int) PiggyBankData.Instance.GetPigIcon();
		}
		HB_Num.text = GetM.ToString( "0" );
		// The balance read before Add_HB lets BarProcess animate the bars from the old total to
		// the new one.
		float before = GameManagerData.gameSave.HB_Cion;
		GameManager.Instance_.Add_HB( GetM , false );

		GameManager.Instance_.BarProcess( before , GameManagerData.gameSave.HB_Cion , YellowBar , GreenBar , Percent_TXT , ketixian );
		Pig_Num.text = PigNum.ToString();
		GameManager.Instance_.Add_Pig(PigNum);
	}

}
