/// <summary>
/// Three actions a click can perform: create, rotate or delete.
/// </summary>
public enum ClickAction
{
    Create,
    Rotation,
    Delete,
}
