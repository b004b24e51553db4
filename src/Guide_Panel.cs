/*
 * Runs the first-play tutorial as a step counter. Each ShowGuide call acts on Index: it shows
 * text, highlights a target and mostly advances Index after a short timer. Next_Btn is hidden at
 * the start of every step and re-enabled only by timers, so taps cannot skip ahead mid-step.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class Guide_Panel : LL_Framework.LL_BaseMehod
{
    public GuideView guideView;
    public Transform Lead_UI;
    public NewButton Next_Btn;
    public Text Talk_Content;
    [HideInInspector] string[] Talk_String = new string[] { "欢迎来到《渔场大亨》，接下来我会一步步的教导您如何进行游戏！",
        "点击购买鱼的按钮，可购买新的鱼，鱼会出现在你的鱼塘中。",
        "拖动鱼到同等级的鱼上，可合成更高级的鱼哟！",
        "这是钓鱼任务红包和现金奖励，完成任务和获得大量，还请多多注意呢！"};

    public Image Black_Bg;
    public int Index = 0;
    void Start()
    {
        GameManager.Instance_.guide_Panel = this;
        Next_Btn.onClick.AddListener(ShowGuide);
        // Start shows step 0 at once; this timer re-enables Next_Btn, which step 0 itself does
        // not.
        Observable.Timer(System.TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
        {
            Next_Btn.gameObject.SetActive(true);
        }).AddTo(this);
        ShowGuide();
    }
    public void ShowGuide()
    {
        Next_Btn.gameObject.SetActive(false);
        switch (Index)
        {
            case 0:
                Talk_Content.text = Talk_String[Index];
                Observable.Timer(System.TimeSpan.FromSeconds(0.2f)).Subscribe(_ =>
                {

                    Index++;
                }).AddTo(this);
                break;
            case 1:
                GameManager.Instance_.pop_Up_Panel.Show_Point(GameManager.Instance_.knapsack.AddBtn.transform.position);
                Talk_Content.text = Talk_String[Index];
                Lead_UI.gameObject.SetActive(true);
                Black_Bg.color = new Color(0, 0, 0, 0);
                guideView.SetTargetRect(GameManager.Instance_.knapsack.AddBtn.GetComponent<RectTransform>());
                Observable.Timer(System.TimeSpan.FromSeconds(0.2f)).Subscribe(_ =>
                {
                    Index++;
                    Next_Btn.gameObject.SetActive(true);
                }).AddTo(this);

                break;
            case 2:
                Talk_Content.text = Talk_String[Index];
                guideView.SetTargetRect(GameManager.Instance_.Main_ui.index_3);
                // Triggers the knapsack add-button action itself, then 0.2 s later advances and
                // calls ShowGuide to enter step 3 with no tap.
                GameManager.Instance_.knapsack.Addbtn_Method();




                Observable.Timer(System.TimeSpan.FromSeconds(0.2f)).Subscribe(_ =>
                {
                    Index++;
                    ShowGuide();
                }).AddTo(this);
                break;
            case 3:
                // Stops this panel and its backdrop catching raycasts so touches reach the game.
                // Index stays at 3 and Next_Btn stays hidden, so case 4 runs only after the public
                // Index is raised elsewhere.
                gameObject.GetComponent<Image>().raycastTarget = false;
                Black_Bg.raycastTarget = false;
                GameManager.Instance_.Main_ui.index_3.gameObject.SetActive(true);
                break;
            case 4:
                GameManager.Instance_.Main_ui.index_3.gameObject.SetActive(false);
                // Ends the tutorial by opening HB_Panel with argument "0" and restoring the pop-up
                // root's scale.
                UIManager.Instance.ShowPopUp<HB_Panel>(UIType.PopUp, "0", "HB_Panel");
                GameManager.Instance_.iRoot.popupRoot.localScale = Vector3.one;
                AdControl.Instance.NumberPoint("new_hb_show");
                Hide();
                GameManager.Instance_.Main_ui.Reset_Qiangtan_Times();
                break;
            default:
                break;
        }
        // Reports Index as it is now; steps 0–2 advance it only after their timers, so the value
        // sent is the step just shown.
        AdControl.Instance.NumberPoint("new_guide", Index.ToString());
    }
}
