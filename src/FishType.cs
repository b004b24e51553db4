/// <summary>
/// A fish's kind (small or reward "pig" fish) and the rod's pick states.
/// </summary>
public enum FishType
{
    Normal,
    small,
    pig,
    Get_Fish_Stand,
    Get_Fish_Sit,
    NoFish
}
