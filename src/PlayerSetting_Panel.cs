/*
 * Settings popup that shows the avatar, name, ID, level and EXP bar, and switches the music and
 * sound flags in the save. Show raises GameManager's POP_Show_Num and redraws the player data, and
 * Hide lowers it after hiding, so each opening and closing are paired. Start attaches the buttons
 * and applies the saved switch states once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSetting_Panel : LL_Framework.LL_BaseMehod
{
    public Image head_Image;
    public Text Player_Name;
    public Text Player_ID;
    public Text Player_Level;
    public Image Empirivca_Bar;


    public Button UpGrade_Guide_Btn;   //升级引导按钮
    public Transform A_Open;         //音乐开
    public Transform A_Close;         //音乐关


    public Transform B_Open;         //音效开
    public Transform B_Close;        //音效关
    public Button Close_Btn;


    public Button Music_Btn;                //音乐开关按钮
    public Button Sound_Btn;                //音效开关按钮

    public Transform Guide;                 //引导界面
    public Button Guide_Close_Btn;





    public override void Show()
    {
        GameManager.Instance_.POP_Show_Num++;
        Init_Value();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
        GameManager.Instance_.POP_Show_Num--;
    }

    private void Start()
    {
        // The ID is written once in Start, while the fields in Init_Value are redrawn on every
        // Show.
        Player_ID.text = GameManagerData.gameSave.UserID.ToString("0");


        Guide_Close_Btn.onClick.AddListener(() =>
        {
            Guide.gameObject.SetActive(false);
        });



        Close_Btn.onClick.AddListener(() =>
        {
            // Closing also hides the guide, so the next opening starts without it.
            Guide.gameObject.SetActive(false);
            Hide();
        });

        UpGrade_Guide_Btn.onClick.AddListener(() =>
        {
            Guide.gameObject.SetActive(true);
        });


        Music_Btn.onClick.AddListener(() =>
        {
            // The saved flag is flipped first and then applied. Init_M_set also starts or stops
            // the background music.
            GameManagerData.gameSave.Music_On_Off = !GameManagerData.gameSave.Music_On_Off;
            Init_M_set();
        });

        Sound_Btn.onClick.AddListener(() =>
        {
            GameManagerData.gameSave.Sound_On_Off = !GameManagerData.gameSave.Sound_On_Off;
            Init_S_set();
        });

        Init_M_set();
        Init_S_set();
    }

    /// <summary>
    /// 显示等级、经验、头像和名字
    /// </summary>
    public void Init_Value()
    {
        Player_Level.text = "Lv." + (GameManagerData.gameSave.Player_Level + 1);
        // The bar is EXP divided by the EXP needed at the current level. Player_Level counts from
        // zero, so it indexes the config directly; 50 of 200 fills to 0.25.
        Empirivca_Bar.fillAmount = GameManagerData.gameSave.EXP / GameManager.Instance_.level_EXP_Configs[GameManagerData.gameSave.Player_Level].Exp;
        // The avatar and name come from Main_ui, which fills them from the WeChat streams.
        head_Image.sprite = GameManager.Instance_.Main_ui.Head.sprite;
        if (GameManager.Instance_.Main_ui.User_Name == "")
        {
            Player_Name.text = "钓鱼精英";
        }
        else
        {
            Player_Name.text = GameManager.Instance_.Main_ui.User_Name;
        }
    }


    public void Init_M_set()
    {
        if (GameManagerData.gameSave.Music_On_Off)
        {
            A_Open.gameObject.SetActive(true);
            A_Close.gameObject.SetActive(false);
            // Turning music on starts background track 5, and turning it off stops playback.
            // Because Start calls this, opening the panel with music on also calls StartBGM(5).
            GameManager.Instance_.StartBGM(5);
        }
        else
        {
            A_Open.gameObject.SetActive(false);
            A_Close.gameObject.SetActive(true);
            GameManager.Instance_.audioManager.StopBGMPlay();
        }
    }

    public void Init_S_set()
    {
        // The sound switch only swaps the on and off icons; this class makes no audio call for it.
        if (GameManagerData.gameSave.Sound_On_Off)
        {
            B_Open.gameObject.SetActive(true);
            B_Close.gameObject.SetActive(false);
        }
        else
        {
            B_Open.gameObject.SetActive(false);
            B_Close.gameObject.SetActive(true);
        }
    }
}
