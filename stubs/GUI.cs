// Plain stand-in for Unity's immediate-mode GUI and GL (Event, GL, Material, GUIStyle): events come
// from the host, and GL records what is drawn instead of drawing. Lets the game's scripts run under
// .NET.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType
    {
        MouseDown,
        MouseUp,
        MouseDrag,
        KeyDown,
        KeyUp,
        Repaint,
        Layout,
    }

    public class Event
    {
        public static Event current { get; set; }

        public EventType type;
        public Vector2 mousePosition;
        public int button;
        public KeyCode keyCode;
        public char character;
        public bool alt;
        public bool control;

        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; } }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
    }

    public static class GL
    {
        public const int LINES = 1;
        public const int QUADS = 7;

        static int mode;
        static UnityEngine.Color color = UnityEngine.Color.white;

        /// <summary>
        /// Every vertex drawn between Begin and End, with its mode and colour, for the host to read.
        /// </summary>
        public static readonly List<(int mode, Vector3 vertex, UnityEngine.Color color)> drawn = new List<(int, Vector3, UnityEngine.Color)>();

        public static Matrix4x4 modelview { get; set; }

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadProjectionMatrix(Matrix4x4 matrix) { }
        public static void Viewport(Rect pixelRect) { }
        public static void Begin(int drawMode) { mode = drawMode; }
        public static void End() { mode = 0; }
        public static void Color(UnityEngine.Color c) { color = c; }
        public static void Vertex3(float x, float y, float z) { drawn.Add((mode, new Vector3(x, y, z), color)); }
    }

    public class Material : Object
    {
        public bool SetPass(int pass) { return true; }
    }

    public class GUIStyle
    {
    }
}
