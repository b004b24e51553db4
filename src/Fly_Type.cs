/// <summary>
/// What a flying reward icon carries (Pop_Up_Panel.HB_Move, GameManager.MoneyAdd).
/// </summary>
public enum Fly_Type
{
    HB,
    RMB,
    Game,
    Pig,
    Aquarium_Game,
    Aquarium_Game_02
}
