/*
 * Presents the step from the current rod level, gameSave.Current_Level_Min, to the next one, with
 * both levels' images and the next level's cost. Show reports the target level, opens a message ad
 * and fills the view, and Hide closes that ad.
 */
using DG.Tweening;
using LL_Framework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static LL_Common;

public class Rod_Level_Panel : LL_BaseMehod
{
    public Button CloseBtn;
    public Image Start_Img;
    public Text Start_TxT;
    public Image Eng_Img;
    public Text End_TxT;
    public Button Level_Up_Btn;
    public Text Add_Time_TXT;
    double Pays;
    // Start is called before the first frame update
    void Start()
    {
        CloseBtn.onClick.AddListener(() =>
        {

            Hide();
        });

        Level_Up_Btn.onClick.AddListener(() => {

            // The upgrade button only sets Pay_Nums to 1 and closes; no money is charged in this
            // panel.
            GameManagerData.gameSave.Pay_Nums = 1;
            Hide();

        });


    }

    public override void Hide()
    {
        ControlsBase<AdControl>.Instance.HideMessageAd();
        base.Hide();
    }

    public override void Show()
    {
        ControlsBase<AdControl>.Instance.NumberPoint("rod_upgrade_show", (GameManagerData.gameSave.Current_Level_Min + 1).ToString("0"));
        ControlsBase<AdControl>.Instance.ShowMessageAdWithDP("fishrod_msg");

        InitValue();
        // The cost label reads fishing_Rod_Configs at Current_Level_Min + 1, the same target level
        // reported above.
        Add_Time_TXT.text = GameUnit.Unit(GameManager.Instance_.fishing_Rod_Configs[GameManagerData.gameSave.Current_Level_Min + 1].Rod_Money) + "升级";
        base.Show();
    }
    public void InitValue()
    {
        int ID = GameManagerData.gameSave.Current_Level_Min;
        // Texture and sprite come from the same Resources path named by the level number; the
        // texture is used only for sizing, fitted against 100 and 80.
        Texture2D tex = Resources.Load<Texture2D>("Images/鱼大小/" + ID);
        Start_Img.sprite = LoadTex2D("Images/鱼大小/" + ID);
        Start_Img.rectTransform.sizeDelta = GetTex2D_Width_Height(tex, 100, 80);
        Start_TxT.text = $"LV.{ID}";




        Texture2D tex_2 = Resources.Load<Texture2D>("Images/鱼大小/" + (ID + 1));
        Eng_Img.sprite = LoadTex2D("Images/鱼大小/" + (ID + 1));
        Eng_Img.rectTransform.sizeDelta = GetTex2D_Width_Height(tex_2, 100, 80);
        End_TxT.text = $"LV.{ID + 1}";
    }
}
