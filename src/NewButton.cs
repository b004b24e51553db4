using UnityEngine.UI;

public class NewButton : Button
{
}
