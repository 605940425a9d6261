using System;
using System.IO;
using UnityEngine;

// The stand-in keeps static state, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty host with the example's scenes registered.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Game.Objects.Clear();
        Game.onPaused = null;
        Scenes.Register();
    }

    protected static void Wait(float seconds)
    {
        Program.Wait(seconds);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// What the action logged to the console.
    /// </summary>
    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    protected static void Click(string button)
    {
        Host.Click(Find<ButtonUI>(button).component);
    }

    /// <summary>
    /// From the menu through map selection into a level, as a player would.
    /// </summary>
    protected static void StartLevel(string map)
    {
        Scenes.Load("Menu");
        Click("Play");
        Wait(0.2f);
        Click(map);
        Wait(0.2f);
    }
}
