using UnityEngine;

/// <summary>
/// Editor tabs in display order.
/// </summary>
public enum Tab
{
    Paint,
    Objects,
    Grid,
    Settings,
}
