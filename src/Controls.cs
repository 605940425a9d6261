/// <summary>
/// Input scheme choice between standalone controls and mobile controls.
/// </summary>
public enum Controls
{
    Standalone,
    Mobile,
}
