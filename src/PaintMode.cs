using UnityEngine;

/// <summary>
/// Whether painting affects one cell or a brush area.
/// </summary>
public enum PaintMode
{
    Simple,
    Brush,
}
