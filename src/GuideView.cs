/*
 * Drives a tutorial highlight made of two parts: a full-screen image whose material receives a
 * hole center and size, and a pulsing frame. SetTargetRect converts a target RectTransform's
 * position to canvas coordinates and sets both parts from it. Raycasts inside the target are
 * ignored by this image, so they reach the target, while the rest of the screen stays covered.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class GuideView : MonoBehaviour, ICanvasRaycastFilter
{
    public Image im;
    public RectTransform rect;
    public Image flash;
    public void Awake()
    {
        im = GetComponent<Image>();
        // Fades the frame to transparent and back forever: -1 loops with Yoyo.
        flash.DOColor(new Color(1, 1, 1, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }
    public void SetPos(Vector2 center)
    {
        im.material.SetVector("_Center", center);
        flash.transform.localPosition = center;
    }
    public void SetSize(Vector2 size)
    {
        // The hole starts at full screen size and shrinks to half the target size over 0.5 s.
        // SetUpdate(true) keeps it animating while Time.timeScale is 0.
        im.material.SetVector("_RectangleSize", new Vector4(Screen.width, Screen.height, 0, 0));
        im.material.DOVector(new Vector4(size.x / 2, size.y / 2, 0, 0), "_RectangleSize", 0.5f).SetUpdate(true).OnComplete(() =>
        {
        });
        // The frame is 34 units larger than the target, 17 on each side.
        flash.rectTransform.sizeDelta = new Vector2(size.x + 34, size.y + 34);
    }
    public Text miaoSu;
    public void SetTargetRect(RectTransform rect)
    {
        this.rect = rect;
        SetPos(UIWorldToUGUI(rect.transform.position));
        SetSize(rect.sizeDelta);
    }
    /// <summary>
    /// ui坐标转换成ugui坐标
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector2 UIWorldToUGUI(Vector3 pos)
    {
        Vector2 canvasSize = GameManager.Instance_.iRoot.GetComponent<RectTransform>().sizeDelta;
        Vector2 screenPos = GameManager.Instance_.iRoot.uiCamera.WorldToScreenPoint(pos);
        Vector2 screenSize;
        // The screen point is made relative to the screen center, then scaled by the
        // canvas-to-screen ratio. For example, a 2160-wide screen with a 1080-wide canvas maps
        // screen x 2160 to canvas x 540.
        screenSize.x = screenPos.x - Screen.width / 2;
        screenSize.y = screenPos.y - Screen.height / 2;
        Vector2 ugui = new Vector2();
        ugui.x = screenSize.x / Screen.width * canvasSize.x;
        ugui.y = screenSize.y / Screen.height * canvasSize.y;
        return ugui;
    }

    /// <summary>
    /// 2D世界坐标转换成UGUI坐标
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector2 WorldToUGUI(Vector3 pos)
    {
        // Treats pos as already being a screen point and drops z; otherwise it does the same math
        // as UIWorldToUGUI.
        Vector2 screenPos = pos;
        Vector2 ugui = new Vector2();

        Vector2 canvasSize = GameManager.Instance_.iRoot.GetComponent<RectTransform>().sizeDelta;
        Vector2 screenSize;
        screenSize.x = screenPos.x - Screen.width / 2;
        screenSize.y = screenPos.y - Screen.height / 2;
        ugui.x = screenSize.x * (canvasSize.x / Screen.width);
        ugui.y = screenSize.y * (canvasSize.y / Screen.height);
        return ugui;
    }
    
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // With no target the whole image is hit; otherwise it is hit everywhere except inside the
        // target rect.
        if (null == rect) return true;
        return !RectTransformUtility.RectangleContainsScreenPoint(rect, sp, eventCamera);
    }
}
