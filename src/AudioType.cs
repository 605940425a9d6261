/// <summary>
/// Two audio categories, music and sound effects, kept apart.
/// </summary>
public enum AudioType
{
    Music,
    SFX,
}
