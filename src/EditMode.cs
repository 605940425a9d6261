/// <summary>
/// Two editing modes, one grid-based and one raycast-based.
/// </summary>
public enum EditMode
{
    Grid,
    Raycast,
}
