// The start: Unity's part for the game's scripts. Builds and registers the scenes, loads the one named
// by the first argument ("Menu" when there is none), then reads commands from standard input, one a line:
//   wait S | click NAME | hold NAME S | slide NAME V | drag NAME X Y | release NAME | state
//   key C | mouse down X Y [control] | mouse drag X Y [control]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    static readonly HashSet<Joystick> held = new HashSet<Joystick>();

    public static void Main(string[] args)
    {
        Scenes.Register();
        Scenes.Load(args.Length > 0 ? args[0] : "Menu");
        Console.WriteLine(State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine(Run(line.Trim()));
            }
        }
    }

    /// <summary>
    /// Runs one command and says what came of it.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ');
        string verb = words[0];
        float Number(int fromEnd) { return float.Parse(words[words.Length - fromEnd], CultureInfo.InvariantCulture); }
        string Name(int numbers) { return string.Join(" ", words.Skip(1).Take(words.Length - 1 - numbers)); }

        switch (verb)
        {
            case "wait":
                Wait(Number(1));
                return "waited " + words[1] + " s";
            case "state":
                return State();
            case "click":
            case "hold":
                ButtonUI button = Find<ButtonUI>(Name(verb == "hold" ? 1 : 0));
                if (button == null) return "no active button " + Name(verb == "hold" ? 1 : 0);
                button.OnPointerDown(Pointer(Vector3.zero));
                if (verb == "hold") Wait(Number(1));
                Host.Click(button.component);
                button.OnPointerUp(Pointer(Vector3.zero));
                return verb + "ed " + button.name + (button.interactable ? string.Empty : " (not interactable)");
            case "slide":
                Slider slider = Find<Slider>(Name(1));
                if (slider == null) return "no active slider " + Name(1);
                slider.value = Number(1);
                return "slid " + slider.name + " to " + slider.value;
            case "drag":
                Joystick stick = Find<Joystick>(Name(2));
                if (stick == null) return "no active joystick " + Name(2);
                PointerEventData data = Pointer(new Vector3(Number(2), Number(1), 0f));
                if (held.Add(stick)) stick.OnPointerDown(data);
                stick.OnDrag(data);
                return "dragged " + stick.name + " to " + data.position + ", axis " + stick.axis;
            case "release":
                stick = Find<Joystick>(Name(0));
                if (stick == null) return "no active joystick " + Name(0);
                held.Remove(stick);
                stick.OnPointerUp(Pointer(Vector3.zero));
                return "released " + stick.name;
            case "key":
                KeyCode key = words[1].Length > 1 ? Enum.Parse<KeyCode>(words[1]) : KeyCode.None;
                Send(new Event { type = EventType.KeyDown, keyCode = key, character = key == KeyCode.None ? words[1][0] : '\0' });
                return "pressed " + words[1];
            case "mouse":
                bool control = words.Last() == "control";
                if (control) words = words.SkipLast(1).ToArray();
                // GUI events count y from the top, screen points from the bottom.
                var mouse = new Vector2(Number(2), 600f - Number(1));
                Send(new Event { type = words[1] == "drag" ? EventType.MouseDrag : EventType.MouseDown, mousePosition = mouse, control = control });
                return "mouse " + words[1] + " at " + words[2] + ", " + words[3];
        }
        return "unknown command " + verb;
    }

    static T Find<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.GetComponent<T>();
    }

    /// <summary>
    /// A GUI event, then a repaint at the same point, in one frame as Unity sends them.
    /// </summary>
    static void Send(Event e)
    {
        Host.SendEvent(e);
        GL.drawn.Clear();
        Host.SendEvent(new Event { type = EventType.Repaint, mousePosition = e.mousePosition });
        Host.Frame();
    }

    static PointerEventData Pointer(Vector3 position)
    {
        return new PointerEventData { position = position };
    }

    /// <summary>
    /// S seconds of frames at 60 a second.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Mathf.Round(seconds * 60f); i++)
        {
            Host.Frame();
        }
    }

    /// <summary>
    /// The scene, the open panels, pause, the texts shown, the sounds playing and open sliders; in the
    /// editor its modes, layer, chunks and drawing; in a level the keys left, the player and the monster.
    /// </summary>
    public static string State()
    {
        var panels = UnityEngine.Object.FindObjectsOfType<Panel>().Select(p => p.name).ToList();
        string state = string.Format("scene {0}; panels [{1}]; {2}", Game.activeLevel, string.Join(", ", panels), Game.pause ? "paused" : "running");
        var texts = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => string.Format("{0}: \"{1}\"", t.name, t.text));
        // The pool's points loop what they Play; the rest are one-shots.
        var sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => string.Format("{0} {1:F2}", a.loop ? a.clip.name : "one-shot", a.volume));
        state += string.Format("; texts [{0}]; sounds [{1}]", string.Join(", ", texts), string.Join(", ", sounds));
        var sliders = UnityEngine.Object.FindObjectsOfType<Slider>().Select(s => string.Format("{0} {1:F2}", s.name, s.value)).ToList();
        if (sliders.Count > 0)
        {
            state += string.Format("; sliders [{0}]", string.Join(", ", sliders));
        }
        LevelEditor editor = UnityEngine.Object.FindObjectsOfType<LevelEditor>().FirstOrDefault();
        if (editor != null)
        {
            var chunks = UnityEngine.Object.FindObjectsOfType<LevelEditorChunk>().Select(c => c.center + " " + c.cellCount);
            return state + string.Format("; click {0}; paint {1}; edit {2}; {3}; layer {4}; chunks [{5}]; drew {6} lines, {7} quads",
                Host.Get(editor, "_clickAction"), Host.Get(editor, "_paintMode"), Host.Get(editor, "_editMode"), (bool)Host.Get(editor, "_active") ? "active" : "inactive",
                Host.Get(editor, "_layer"), string.Join(", ", chunks), GL.drawn.Count(d => d.mode == GL.LINES) / 2, GL.drawn.Count(d => d.mode == GL.QUADS) / 4);
        }
        MainPanel main = Game.Get<MainPanel>();
        Player player = Game.Get<Player>();
        if (main == null || player == null)
        {
            return state;
        }
        state += string.Format("; hud {0}; keys {1}; player {2}; hud alpha {3:F2}", main.activeSelf ? "shown" : "hidden", main.objectKey.text, player.position, main.hud.color.a);
        MonsterManager monsters = Game.Get<MonsterManager>();
        if (monsters != null && monsters.monster != null)
        {
            state += "; monster " + monsters.monster.position;
        }
        return state;
    }
}
