/*
 * A singleton that passes scene names straight to Unity's SceneManagement loaders, both
 * synchronous and async, and keeps a read-only scene tag that Init sets to zero.
 */
using UnityEngine;

public class SceneManager : Util.Singleton<SceneManager>
{
    private int m_SceneTag;
    public int SceneTag {
        get {
            return m_SceneTag;
        }
    }
    protected override void Init()
    {
        m_SceneTag = 0;
    }
    public AsyncOperation LoadSceneAsync(string sceneName)
    {
        return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
    }
    public void LoadScene(string sceneName) {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }
}
