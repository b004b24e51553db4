// Stand-in for the Unity engine (UnityEngine): the raycast filter interface a UI mask implements.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
