/// <summary>
/// Kind of server coefficient asked for with WeChatContral.ToRate.
/// </summary>
public enum RewDynType
{
    Red,
    RedAdvanced,
    Large,
    Pig,
    EverDayIncome
}
