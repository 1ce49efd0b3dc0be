// Stand-in for the game engine's player loop, input, time, log, application and scene loading:
// what src/ calls, plus the calls a host makes to lay out a level, step frames and press keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: one scene at a time, stepped a frame per call.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> coroutines =
            new List<(MonoBehaviour, IEnumerator, double)>();
        internal static double now;
        internal static int? sceneToLoad;

        /// <summary>Told the build index of each scene loaded, so the host can lay out its level.</summary>
        public static event Action<int> SceneLoaded;

        internal static IEnumerable<GameObject> Live => scene.Where(o => o);

        /// <summary>Empties the scene and starts again at time zero in scene 0.</summary>
        public static void Reset()
        {
            Unload();
            destroys.Clear();
            now = 0;
            sceneToLoad = null;
            SceneManager.active = 0;
            SceneLoaded = null;
            Input.held.Clear();
            Input.down.Clear();
        }

        /// <summary>Takes an object out of the scene so it serves only as a prefab for Instantiate.</summary>
        public static GameObject Prefab(GameObject template)
        {
            scene.Remove(template);
            return template;
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key) => Input.held.Remove(key);

        public static void Step(float deltaTime = 0.1f)
        {
            Time.deltaTime = deltaTime;
            var behaviours = Live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours.Where(b => b.enabled)) b.Call("Update");
            foreach (var c in coroutines.ToList())
                if (c.at <= now && coroutines.Remove(c)) Resume(c.owner, c.routine);
            foreach (var body in Live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.transform.position += (Vector3)(body.velocity * deltaTime);
            now += deltaTime;
            foreach (var d in destroys.Where(d => d.at <= now).ToList())
            {
                destroys.Remove(d);
                Kill(d.target);
            }
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                Unload();
                SceneManager.active = index;
                SceneLoaded?.Invoke(index);
            }
            Input.down.Clear();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Guard(() => more = owner.gameObject && routine.MoveNext());
            if (more) coroutines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
        }

        /// <summary>An exception thrown by a script is written out and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e.InnerException ?? e); }
        }

        static void Kill(Object target)
        {
            target.destroyed = true;
            if (target is GameObject o)
            {
                o.components.ForEach(c => c.destroyed = true);
                scene.Remove(o);
            }
        }

        static void Unload()
        {
            scene.ToList().ForEach(Kill);
            coroutines.Clear();
        }
    }

    public enum KeyCode { None, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D, Alpha1, Alpha2, Alpha3 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Tells the host that the game asked to quit.</summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Carried out at the end of the frame: the current objects are unloaded.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
