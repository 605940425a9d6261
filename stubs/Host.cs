// Plain stand-in for the Unity player's side: the frame loop, messages sent by name, scene fields set as
// a scene file would, scene builders, GUI events and clicks. Lets the game's scripts run under .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> pending = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<IEnumerator> tweens = new List<IEnumerator>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static int frameCount;

        /// <summary>
        /// One frame: pending scene loads, Start, Update, tweens, coroutines, then the frame's
        /// destroys.
        /// </summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            Time.time += Time.deltaTime;

            SceneManager.Step();

            List<MonoBehaviour> scripts = Live();
            foreach (MonoBehaviour m in scripts)
            {
                if (m.live && !m.started)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }
            foreach (MonoBehaviour m in scripts)
            {
                if (m.live && m.started) Send(m, "Update");
            }
            foreach (IEnumerator tween in tweens.ToArray())
            {
                if (!tween.MoveNext()) tweens.Remove(tween);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && frameCount > c.frame && Time.time >= c.resumeAt) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            Input.keysDown.Clear();
            while (pending.Count > 0)
            {
                Object o = pending[0];
                pending.RemoveAt(0);
                DestroyNow(o);
            }
        }

        /// <summary>
        /// Sets a serialized field by name on a scene object: pairs of name and value.
        /// </summary>
        public static T Set<T>(T target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                Field(target, (string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
            }
            return target;
        }

        /// <summary>
        /// Reads a serialized field by name, as the inspector shows it.
        /// </summary>
        public static object Get(object target, string name)
        {
            return Field(target, name).GetValue(target);
        }

        static FieldInfo Field(object target, string name)
        {
            FieldInfo field = null;
            for (Type type = target.GetType(); field == null && type != null; type = type.BaseType)
            {
                field = type.GetField(name, Fields);
            }
            if (field == null) throw new ArgumentException(target.GetType().Name + " has no field " + name);
            return field;
        }

        /// <summary>
        /// Registers the code that builds a scene, run when the scene is loaded by that name.
        /// </summary>
        public static void Register(string scene, Action build)
        {
            SceneManager.builders[scene] = build;
        }

        /// <summary>
        /// Sends a GUI event to every live script's OnGUI.
        /// </summary>
        public static void SendEvent(Event e)
        {
            Event.current = e;
            foreach (MonoBehaviour m in Live())
            {
                if (m.live) Send(m, "OnGUI");
            }
        }

        /// <summary>
        /// A click: raises onClick only while the button is interactable, enabled and active.
        /// </summary>
        public static void Click(Button button)
        {
            if (button.interactable && button.isActiveAndEnabled)
            {
                Guard(button.onClick.Invoke);
            }
        }

        /// <summary>
        /// Destroys every object at once and clears time, prefs, loads, events and drawing.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            pending.Clear();
            coroutines.Clear();
            tweens.Clear();
            SceneManager.builders.Clear();
            SceneManager.operations.Clear();
            PlayerPrefs.values.Clear();
            Input.axes.Clear();
            Input.keysDown.Clear();
            GL.drawn.Clear();
            Event.current = null;
            Random.random = new System.Random(0);
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = Time.unscaledDeltaTime = 0f;
            frameCount = 0;
        }

        static List<MonoBehaviour> Live()
        {
            return new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>()).FindAll(m => m.live);
        }

        /// <summary>
        /// Exceptions in the game's code are logged and the frame goes on, as in Unity.
        /// </summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError(e);
            }
        }

        internal static void Send(MonoBehaviour m, string message)
        {
            Type type = m.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, Fields, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(m, null));
            }
        }

        internal static void Step(Coroutine c)
        {
            c.frame = frameCount;
            Guard(() => c.done = !c.routine.MoveNext());
            if (c.done) return;
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        /// <summary>
        /// Awake once, then OnEnable when enabled, for a script whose object is active.
        /// </summary>
        internal static void Wake(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            if (m.enabled && !m.live && m.gameObject.activeInHierarchy)
            {
                m.live = true;
                Send(m, "OnEnable");
            }
        }

        internal static void Sleep(MonoBehaviour m)
        {
            if (!m.live) return;
            m.live = false;
            Send(m, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m && go.activeInHierarchy) Wake(m);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour m)) continue;
                coroutines.ForEach(r => r.done |= r.owner == m);
                Sleep(m);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                go.destroyed = true;
                return;
            }
            if (o is MonoBehaviour m)
            {
                coroutines.ForEach(r => r.done |= r.owner == m);
                Sleep(m);
                if (m.awoken) Send(m, "OnDestroy");
            }
            if (o is Component component) component.gameObject.components.Remove(component);
            o.destroyed = true;
        }
    }
}
