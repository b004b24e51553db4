using UnityEngine;

public class MainGame : MonoBehaviour
{
    /// <summary>
    /// 获取
    /// </summary>
    public static MainGame m_this;
    /// <summary>
    /// Stores the last MainGame to awaken as the static instance.
    /// </summary>
    private void Awake()
    {
        m_this = this;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
