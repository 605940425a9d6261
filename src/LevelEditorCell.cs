/*
 * A serializable pair of a grid position and the GameObject placed there; the empty constructor
 * leaves both fields at their defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelEditorCell
{
    public Vector3 position;
    public GameObject gameObject;

    public LevelEditorCell()
    {

    }

    public LevelEditorCell(Vector3 position, GameObject gameObject)
    {
        this.position = position;
        this.gameObject = gameObject;
    }
}
