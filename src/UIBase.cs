using UnityEngine;

/// <summary>
/// A panel: visible while active with its CanvasGroup alpha at 1 (GameManager reads the alpha).
/// </summary>
public class UIBase : LL_Framework.LL_MethodManager
{
    public virtual void Show()
    {
        gameObject.SetActive(true);
        CanvasGroup group = GetComponent<CanvasGroup>();
        if (group == null)
        {
            group = gameObject.AddComponent<CanvasGroup>();
        }
        group.alpha = 1;
    }

    public virtual void Show(object obj)
    {
        Show();
    }

    public virtual void Show(object obj, int num)
    {
        Show();
    }

    public virtual void Hide()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        if (group != null)
        {
            group.alpha = 0;
        }
        gameObject.SetActive(false);
    }

    public virtual void Refresh()
    {
    }
}
