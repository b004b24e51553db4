/// <summary>
/// Source of a red packet; callers pass the numbers as strings to Enum.Parse.
/// </summary>
public enum HB_Type_
{
    Normal = 0,
    Fish = 1,
    My_Box = 2,
    Box = 3,
    Rod_Level = 4,
    Awake = 5,
    Bottle = 6,
    StrongPlay = 7
}
