/// <summary>
/// Where the tutorial hand points from its anchor.
/// </summary>
public enum TutorialHandDirection
{
    NorthWest,
    NorthEast,
    SouthWest,
    SouthEast
}
