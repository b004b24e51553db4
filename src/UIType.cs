public enum UIType
{
    PopUp,
    Fixed
}
