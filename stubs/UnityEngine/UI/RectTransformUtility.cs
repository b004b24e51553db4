// Stand-in for the Unity engine (UnityEngine): RectTransformUtility, an axis-aligned test against a rect's world box.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 center = rect.position;
            Vector3 scale = rect.lossyScale;
            float halfW = Mathf.Abs(rect.sizeDelta.x * scale.x) / 2f;
            float halfH = Mathf.Abs(rect.sizeDelta.y * scale.y) / 2f;
            return Mathf.Abs(screenPoint.x - center.x) <= halfW && Mathf.Abs(screenPoint.y - center.y) <= halfH;
        }
    }
}
