// Stand-in for the Unity engine (UnityEngine.EventSystems): pointer and drag handler interfaces and their event data.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// Unity's PointerEventData also has button, delta, clickCount and other members absent here.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position;
        public RaycastResult pointerCurrentRaycast;
        public GameObject pointerEnter;
    }
}
