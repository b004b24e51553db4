// Which root a panel opens under (UIRoot.popupRoot or fixedRoot).
public enum UIType
{
    PopUp,
    Fixed
}
