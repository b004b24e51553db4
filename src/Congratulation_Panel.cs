/*
 * Shows a pop-up whose image path is passed to Show and sizes it natively; Show and Hide raise and
 * lower the shared pop-up count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Congratulation_Panel : LL_Framework.LL_BaseMehod
{
    public Button Close_Btn;
    public Image Loading_Img;
    public override void Show(object obj)
    {
        GameManager.Instance_.POP_Show_Num++;
        AdControl.Instance.ShowMessageAdWithDP("people_get_msg");
        // obj must be non-null.
        Show_Loading_Img(obj.ToString());
        base.Show(obj);
    }
    #region 生命周期
    void Start()
    {
        Close_Btn.onClick.AddListener(() => Hide());
    }

    public override void Hide()
    {
        base.Hide();
        GameManager.Instance_.POP_Show_Num--;
    }
    #endregion

    #region 通用

    public void Show_Loading_Img(string Path)
    {
        Loading_Img.sprite = LoadTex2D(Path);
        Loading_Img.SetNativeSize();
    }
    #endregion
}
