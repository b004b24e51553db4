// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene loads handed to the host's Engine.SceneLoader.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            if (Engine.SceneLoader != null)
                Engine.SceneLoader(sceneName);
        }

        // Progress climbs to 0.9 over three frames, then waits for allowSceneActivation; the load
        // runs from the Tick event after this handler has unsubscribed.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Action tick = null;
            tick = () =>
            {
                if (op.progress < 0.9f)
                {
                    op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                    return;
                }
                if (!op.allowSceneActivation)
                    return;
                Engine.Tick -= tick;
                LoadScene(sceneName);
                op.progress = 1f;
                op.isDone = true;
            };
            Engine.Tick += tick;
            return op;
        }
    }
}
