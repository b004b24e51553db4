/*
 * Runs two step-by-step tutorials on one shared overlay. Guide A shows two dialogue lines, each
 * with a highlighted target, and then ends. Guide B shows two lines, opens the map popup, points
 * at one of its entries and then ends. Show picks the guide, and after that each press of Next_Btn
 * or Next_Btn_2 re-enters A_Method_Guide or B_Method_Guide, which act on the current Index or
 * Index_2. Every step hides its Next button and shows it again half a second later, together with
 * the index increment, so a press always lands on the step after the one whose setup has run.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
public class Guide_Two : LL_Framework.LL_BaseMehod
{
	public GuideView guideView;

	[HideInInspector]
	private string[] Talk_String = new string[2]
	{
		"鱼潮来咯，人物每次钓上鱼时，都会增加鱼潮的进度哦！",
		"鱼潮来临的时候，人物会加速钓鱼，更快的获得现金奖励！"
	};

	/// <summary>
	/// Dialogue for guide B, read at Index_2 0 and 1; step 2 reads a third entry only if one
	/// exists.
	/// </summary>
	private string[] Talk_String_Two = new string[2]
	{
		"1！",
		"22现金奖励！"
	};

	public Transform Lead_UI;

	public RectTransform GUIDE_GoFish;

	public RectTransform GUIDE_GoFish_2;
	public RectTransform GUIDE_GoFish_3;

	public RectTransform GUIDE_GoFish_4;

	public NewButton Next_Btn;

	public Text Talk_Content;

	public Image Black_Bg;

	/// <summary>
	/// Step counter for guide A, advanced only inside the delayed timer callbacks.
	/// </summary>
	public int Index;

	public int Index_2 = 0;

	public Transform Finger;
	public Transform Finger_2;
	public NewButton Next_Btn_2;

	/// <summary>
	/// An argument whose string is "A" starts guide A. Any other value starts guide B, first
	/// placing the overlay's first child at local (0, 200), and raises play_Guide_B, which step 3
	/// clears.
	/// </summary>
	public override void Show(object obj)//注意区分引导方式
	{
		if (obj.ToString() == "A")
		{
			A_Method_Guide();
		}
		else
		{
			Black_Bg.transform.GetChild(0).transform.localPosition = new Vector3(0, 200);
			B_Method_Guide();
			GameManager.Instance_.play_Guide_B = true;
		}

		base.Show(obj);
	}
	/// <summary>
	/// Each Next button re-enters its guide method, which reads the already advanced index to
	/// choose the next step.
	/// </summary>
	void Start()
	{
		Next_Btn.onClick.AddListener(A_Method_Guide);
		Next_Btn_2.onClick.AddListener(B_Method_Guide);
	}

	public void A_Method_Guide()
	{
		ControlsBase<AdControl>.Instance.HideMessageAd();
		ControlsBase<AdControl>.Instance.CloseBanner("HideBanner");
		Next_Btn.gameObject.SetActive(false);
		// Parks the other guide's finger at local (800, 400), out of the way.
		Finger_2.localPosition = new Vector3(800, 400);

		if (Index == 0)
		{
			Lead_UI.gameObject.SetActive(true);
			Black_Bg.color = Color.clear;
			Talk_Content.text = Talk_String[0];
			guideView.SetTargetRect(GUIDE_GoFish);
			Finger_Point(GUIDE_GoFish_3.transform.position);

			// AddTo(this) ties the timer to this component, so it is disposed if the GameObject is
			// destroyed before it fires.
			Observable.Timer( TimeSpan.FromSeconds( 0.5f ) ).Subscribe( _ => { Next_Btn.gameObject.SetActive( true ); Index++; } ).AddTo( this );
		} else if ( Index == 1 )
		{
			Talk_Content.text = Talk_String[1];
			guideView.SetTargetRect(GUIDE_GoFish_2);
			Finger_Point(Fish_Manager.Instance_.playerControl.transform.position);

			Observable.Timer( TimeSpan.FromSeconds( 0.5f ) ).Subscribe( _ => { Next_Btn.gameObject.SetActive( true ); Index++; } ).AddTo(this);
		} else if ( Index == 2 )
		{
			// Final step of guide A: drops the highlight, restores the dim overlay, clears
			// Play_Guide and IsFirstStruggle, and resets the popup root scale.
			Lead_UI.gameObject.SetActive( false );
			Next_Btn.gameObject.SetActive( false );
			Black_Bg.color = new Color( 0, 0, 0, 0.7058824f );
			GameManager.Instance_.Play_Guide = false;
			Hide();
			GameManager.Instance_.iRoot.popupRoot.localScale = Vector3.one;
			GameManagerData.gameSave.IsFirstStruggle = false;
			GameManager.Instance_.Main_ui.Reset_Qiangtan_Times();
		}
	}

	public override void Hide()
	{
		base.Hide();
	}
	/// <summary>
	/// Tweens in world space over 0.3 s; the Vector2 argument converts to a Vector3 with z set to
	/// 0.
	/// </summary>
	public void Finger_Point(Vector2 pos)
	{
		Finger.gameObject.SetActive( true );
		Finger.transform.DOMove( pos, 0.3f );
	}
	public void Finger2_Point(Vector2 pos)
	{
		Finger_2.gameObject.SetActive( true );
		Finger_2.transform.DOMove( pos, 0.3f );
	}



	public void B_Method_Guide()
	{
		ControlsBase<AdControl>.Instance.HideMessageAd();
		ControlsBase<AdControl>.Instance.CloseBanner("HideBanner");
		Finger.gameObject.SetActive(false);
		Next_Btn_2.gameObject.SetActive(false);
		Finger.localPosition = new Vector3(800, 400);
		if (Index_2 == 0)
		{
			Talk_Content.text = Talk_String_Two[0];
			Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ => { Index_2++;Next_Btn_2.gameObject.SetActive(true); } ).AddTo(this);

		}
		else if (Index_2 == 1)
		{
			Talk_Content.text = Talk_String_Two[1];
			Lead_UI.gameObject.SetActive(true);
			Black_Bg.color = Color.clear;
			// Step 1 highlights the main UI's map button and points the finger at it.
			guideView.SetTargetRect(GameManager.Instance_.Main_ui.Map_Btn.GetComponent<RectTransform>());
			Finger_Point(GameManager.Instance_.Main_ui.Map_Btn.transform.position);
			Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ => { Index_2++;Next_Btn_2.gameObject.SetActive(true); }).AddTo(this);

		}
		else if (Index_2 == 2)
		{
			if (Talk_String_Two.Length > 2)
			{
				Talk_Content.text = Talk_String_Two[2];
			}
			Lead_UI.gameObject.SetActive(false);
			Black_Bg.color = new Color(0, 0, 0, 0.7058824f);
			Finger.gameObject.SetActive(false);
			Finger.localPosition = new Vector3(800, 400);
			// Slides the overlay's first child down to local y -266 over one second; the map entry
			// is highlighted and the overlay cleared only when the slide completes.
			Black_Bg.transform.GetChild( 0 ).transform.DOLocalMoveY( -266, 1 ).OnComplete( () =>
			  {
				  // Next may end the guide before the slide finishes; a hidden guide stays as it is.
				  if (!gameObject.activeSelf) return;
				  guideView.SetTargetRect( GameManager.Instance_.map_Panel.Content.GetChild(1).GetComponent<RectTransform>() );
				  Finger_Point( GameManager.Instance_.map_Panel.Content.GetChild( 1 ).position );
				  Black_Bg.color = Color.clear;
				  Lead_UI.gameObject.SetActive( true );
			  } );
			GameManager.Instance_.iRoot.popupRoot.localScale = Vector3.one;
			UIManager.Instance.ShowPopUp<Map_Panel>( UIType.PopUp, "Map_Panel" );
			// Moves this guide to the last sibling slot so it renders after its siblings while the
			// map popup is open.
			transform.SetAsLastSibling();
			Observable.Timer( TimeSpan.FromSeconds( 0.5f ) ).Subscribe( _ => { Index_2++; Next_Btn_2.gameObject.SetActive( true ); } ).AddTo( this );

		}
		else if (Index_2 == 3)
		{
			// Final step of guide B: hides the guide, clears play_Guide_B and hands over to the
			// map prefab's skip routine.
			Next_Btn_2.gameObject.SetActive(false);
			Black_Bg.color = new Color(0,0,0, 0.7058824f);
			Hide();
			GameManager.Instance_.play_Guide_B = false;
			GameManager.Instance_.Main_ui.Reset_Qiangtan_Times();
			GameManager.Instance_.map_Panel.map_Prefab.Guide_Skip_NewSence();

		}
	}
}
