/// <summary>
/// Handler signature for argument-free button events.
/// </summary>
public delegate void OnClick();
