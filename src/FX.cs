/*
 * Stays registered through Game.Add and Game.Remove for the component's lifetime. It emits a
 * requested number of dust particles at any point by first moving the particle system there.
 */
using System.Collections.Generic;
using UnityEngine;

public class FX : MonoBehaviour
{
    [SerializeField] private ParticleSystem _dust;

    private void Awake()
    {
        Game.Add(this);
    }

    private void OnDestroy()
    {
        Game.Remove(this);
    }

    public void Dust(Vector3 position, int count)
    {
        _dust.transform.position = position;
        _dust.Emit(count);
    }
}
