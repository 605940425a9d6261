using System;
using UnityEngine;

/// <summary>
/// A prefab the level editor may place; only active ones are picked.
/// </summary>
[Serializable]
public class Spawnable
{
    public bool active = true;
    public GameObject gameObject;
}
