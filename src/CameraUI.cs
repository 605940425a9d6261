/*
 * Registers the interface camera with Game so it can be looked up by type while it exists.
 */
using UnityEngine;

public class CameraUI : EntityTransform
{
    [SerializeField] Camera _component; public Camera component { get { return _component; } }

    void Awake()
    {
        Game.Add(this);
    }
    void OnDestroy()
    {
        Game.Remove(this);
    }
}
