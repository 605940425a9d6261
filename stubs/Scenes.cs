// Plain stand-in for Unity's UnityEngine.SceneManagement: scenes are built by code the host registers.
// Lets the game's scripts run under .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static List<AsyncOperation> operations = new List<AsyncOperation>();

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError(string.Format("Scene '{0}' couldn't be loaded because it has not been added to the build settings", sceneName));
                return null;
            }
            var op = new AsyncOperation { scene = sceneName };
            operations.Add(op);
            return op;
        }

        /// <summary>
        /// Each frame progress rises by 0.3 up to 0.9; the frame after, the old scene's objects but
        /// DontDestroyOnLoad ones go, the new scene is built and the load is done.
        /// </summary>
        internal static void Step()
        {
            if (operations.Count == 0) return;
            AsyncOperation op = operations[0];
            if (op.progress < 0.9f)
            {
                op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                return;
            }
            operations.RemoveAt(0);
            foreach (GameObject root in Host.roots.ToArray())
            {
                if (!root.keep) Host.DestroyNow(root);
            }
            Host.Guard(builders[op.scene]);
            op.progress = 1f;
            op.isDone = true;
        }
    }
}
