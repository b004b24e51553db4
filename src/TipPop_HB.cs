/*
 * Shows a reward tip with one of four icons, then lets it rise and hide itself. Show picks the
 * icon and canvas order, sets the text and restarts the rise tween, and Hide resets the position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipPop_HB : UIBase
{
    public Text tipText;
    public Button closeBtn;

    public RectTransform Content;

    public Transform HB_IMG;
    public Transform RMB_IMG;
    public Transform GameIcon_IMG;
    public Transform Pig_Img;

    Tween tween = null;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// iconType picks the icon: 0 RMB, 1 HB, 2 game icon, 3 pig. Other values leave the icons as they
    /// were.
    /// </summary>
    public override void Show(object obj, int iconType)
    {
        // The sorting order is 88 for every case except iconType 0, which drops it to 50.
        GetComponent<Canvas>().sortingOrder = 88;

        if (iconType == 0)
        {
            GetComponent<Canvas>().sortingOrder = 50;
            HB_IMG.gameObject.SetActive(false);
            RMB_IMG.gameObject.SetActive(true);
            GameIcon_IMG.gameObject.SetActive(false);
            Pig_Img.gameObject.SetActive(false);
        }
        else if (iconType == 1)
        {
            HB_IMG.gameObject.SetActive(true);
            RMB_IMG.gameObject.SetActive(false);
            GameIcon_IMG.gameObject.SetActive(false);
            Pig_Img.gameObject.SetActive(false);
        }
        else if (iconType == 2)
        {
            HB_IMG.gameObject.SetActive(false);
            RMB_IMG.gameObject.SetActive(false);
            GameIcon_IMG.gameObject.SetActive(true);
            Pig_Img.gameObject.SetActive(false);
        }
        else if (iconType == 3)
        {
            HB_IMG.gameObject.SetActive(false);
            RMB_IMG.gameObject.SetActive(false);
            GameIcon_IMG.gameObject.SetActive(false);
            Pig_Img.gameObject.SetActive(true);
        }

        base.Show();
        // The text is set after base.Show, from obj.ToString().
        tipText.text = obj.ToString();

        // Each tip starts at y 200 and rises to 300 over 1.5 seconds; the start is set here rather
        // than left to Hide, which parks the box at -50.
        tipText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 200);
        // Killing the previous tween first keeps its OnComplete from hiding a tip that replaced it
        // mid-rise.
        tween.Kill();
        tween = tipText.transform.parent.GetComponent<RectTransform>().DOAnchorPosY(300, 1.5f).OnComplete(() =>
        {
            Hide();
        });
    }

    public override void Hide()
    {
        // Returns the box to y -50, the same rest position TipPop uses.
        tipText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -50);
        base.Hide();
    }
}
