/*
 * Shows a text tip that rises and then hides itself, and a new tip cancels the previous one's
 * tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipPop : UIBase
{
    public Text tipText;
    public Button closeBtn;
    public RectTransform Content;
    Tween tween = null;
    // Start is called before the first frame update
    void Start()
    {

    }

    public override void Show(object obj)
    {
        base.Show();
        tipText.text = obj.ToString();

        // Under 19 characters the box is 65 high, otherwise 120.
        if (obj.ToString().Length < 19)
        {
            Content.sizeDelta = new Vector2(481f, 65f);
        }
        else if (obj.ToString().Length >= 19)
        {
            Content.sizeDelta = new Vector2(481f, 120f);
        }
        else
        {
            Content.sizeDelta = new Vector2(481f, 180f);
        }

        tipText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -50);
        // Killing the old tween stops its OnComplete from hiding this newer tip early; the box
        // starts at y -50 and rises to 50 over 1.5 seconds.
        tween.Kill();
        tween = tipText.transform.parent.GetComponent<RectTransform>().DOAnchorPosY(50,1.5f).OnComplete(() =>
        {
            Hide();
        });
    }

    public override void Hide()
    {
        tipText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -50);
        base.Hide();
    }
}
