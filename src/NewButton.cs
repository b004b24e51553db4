using UnityEngine.UI;

// The game's own button type: a plain Button.
public class NewButton : Button
{
}
