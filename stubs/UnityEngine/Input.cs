// Stand-in for the Unity engine (UnityEngine.Input): the mouse-up state left by the host's clicks.
namespace UnityEngine
{
    public static class Input
    {
        private static int upFrame = -1;

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && Time.frameCount == upFrame;
        }

        // The host's click or drag releases the button: true during the next frame.
        internal static void Release()
        {
            upFrame = Time.frameCount + 1;
        }
    }
}
