/*
 * Holds global state in static members: a registry of live Unity objects, the current and next
 * level names, the loading screen and the pause flag. Components join the registry in Awake and
 * leave it in OnDestroy. Lookups scan it in insertion order, so the first registered object of a
 * type is the one returned.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Game
{
    public delegate void OnPaused(bool value);
    public static OnPaused onPaused;

    static List<Object> _objects = new List<Object>();
    public static List<Object> Objects { get { return _objects; } }

    public static string activeLevel;
    public static string nextLevel;
    public static Loading loading;

    public static bool pause
    {
        get { return Time.timeScale == 0.0f; }
        set {
            // Unpausing restores a time scale of 1, and listeners are told the new state after it
            // is applied.
            Time.timeScale = value ? 0 : 1;
            if (onPaused != null)
            {
                onPaused(Time.timeScale == 0.0f);
            }
        }
    }

    public static void Add(Object value)
    {
        _objects.Add(value);
    }
    public static void Remove(Object value)
    {
        _objects.Remove(value);
    }

    public static T Get<T>() where T : Object
    {
        T value = null;
        for (int i = 0; i < _objects.Count; i++)
        {
            // Unlike GetAll, this match uses the is operator rather than Unity's bool test, so a
            // destroyed object still in the list can be returned.
            value = _objects[i] as T;
            if (value is T)
            {
                return value;
            }
        }
        return null;
    }
    public static T[] GetAll<T>() where T : Object
    {
        List<T> values = new List<T>();
        T value = null;
        for (int i = 0; i < _objects.Count; i++)
        {
            value = _objects[i] as T;
            if (value)
            {
                values.Add(value);
            }
        }
        return values.ToArray();
    }
    public static bool Exists<T>() where T : Object
    {
        for (int i = 0; i < _objects.Count; i++)
        {
            if (_objects[i] is T)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each load goes through the Loading component that GameScene.Awake stores in loading.
    /// </summary>
    public static void Load(string scene)
    {
        loading.StartLoading(scene);
    }
    public static void ReloadLevel()
    {
        loading.StartLoading(activeLevel);
    }
    public static void NextLevel()
    {
        loading.StartLoading(nextLevel);
    }
}
