/*
 * Shows the failed-catch panel with the required rod level and the fish image. Its add button
 * closes the panel and points the guide at the bag's add button.
 */
using UnityEngine;
using UnityEngine.UI;
using LL_Framework;

public class Lose_Fish_Panel : LL_BaseMehod
{
    public Image Load_Img;
    public Text Explain;
    public Button Close_Btn;
    public Button Add_Btn;
    // Start is called before the first frame update
    void Start()
    {
        Close_Btn.onClick.AddListener(Hide);
        Add_Btn.onClick.AddListener(() => {
            Hide();
            GameManager.Instance_.pop_Up_Panel.Show_Point(GameManager.Instance_.knapsack.AddBtn.transform.position);
        });
    }

    public override void Hide()
    {
        ControlsBase<AdControl>.Instance.HideMessageAd();

        base.Hide();
    }

    public override void Show(object obj)
    {
        ControlsBase<AdControl>.Instance.ShowMessageAdWithDP("fail_msg");

        // obj must read "level*id". For example, "5*12" shows rod level 5 and the image of fish
        // config 12.
        string[] str = obj.ToString().Split('*');
        Explain.text = string.Format("需要<color=#fb6d35>{0}级鱼竿</color>才能成功钓上", str[0]);
        int id = int.Parse(str[1]);
        Texture2D tex2D = Resources.Load<Texture2D>("Images/PNG/" + GameManager.Instance_.all_Fish_Configs[id].F_Prefab_Name);

        Load_Img.sprite = LoadTex2D("Images/PNG/" + GameManager.Instance_.all_Fish_Configs[id].F_Prefab_Name);

        // Image size is computed from the texture loaded just above with 174 and 0 as arguments.
        Load_Img.rectTransform.sizeDelta = GetTex2D_Width_Height(tex2D, 174f, 0f);

        base.Show(obj);
    }
}
