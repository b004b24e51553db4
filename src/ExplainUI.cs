/*
 * A dialog that lists explanation lines. EnterPanelUpdate fills Content's Text children with one
 * string each, and the confirm button hides the dialog through UIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ExplainUI : UIBase
{
    public Button btnSure;
    public Transform Content;
    protected void Start()
    {
        btnSure.onClick.AddListener(OnClose);
    }
    private void OnClose()
    {
        UIManager.Instance.Hide<ExplainUI>();
    }

    public void EnterPanelUpdate(List<string> mlist)
    {
        int count = Content.childCount;
        // Hides every existing row first, so rows past mlist's length stay hidden.
        for (int i = 0; i < count; i++)
        {
            Content.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < mlist.Count; i++)
        {
            if (i < count)
            {
                Content.GetChild(i).gameObject.SetActive(true);
                Content.GetChild(i).GetComponent<Text>().text = mlist[i];
            }
            else
            {
                // Extra rows are cloned from the first child, so Content needs at least one child
                // when mlist has more entries than rows.
                GameObject item = Instantiate(Content.GetChild(0), Content, false).gameObject;
                item.GetComponent<Text>().text = mlist[i];
            }
        }
    }
}
