using UnityEngine;

/// <summary>
/// The UI canvas: panels open under popupRoot or fixedRoot by their UIType.
/// </summary>
public class UIRoot : MonoBehaviour
{
    public Transform popupRoot;
    public Transform fixedRoot;
    public Camera uiCamera;
}
