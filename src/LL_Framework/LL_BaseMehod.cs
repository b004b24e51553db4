namespace LL_Framework
{
    /// <summary>
    /// Base of the UIManager panels; Show/Hide and the helpers come from UIBase.
    /// </summary>
    public class LL_BaseMehod : UIBase
    {
    }
}
