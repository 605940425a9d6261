/// <summary>
/// Handler signature for slider value changes.
/// </summary>
public delegate void OnFloatValue(float value);
