// Stand-in for the Unity engine: the player loop that a host drives frame by frame, input, time and
// scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: loads the one scene, runs frames and lists the scene's objects.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<GameObject> doomed = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static Action scene;
        private static bool reload;

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>
        /// Clears the engine and builds the scene of build index 0 with the given code.
        /// </summary>
        public static void Load(Action build)
        {
            objects.Clear();
            doomed.Clear();
            Physics2D.Clear();
            scene = build;
            build();
        }

        internal static void Reload()
        {
            reload = true;
        }

        /// <summary>
        /// Takes an object and its children out of the scene, as a prefab that only Instantiate uses.
        /// </summary>
        public static void KeepOutOfScene(GameObject prefab)
        {
            foreach (GameObject obj in Hierarchy(prefab))
            {
                obj.inScene = false;
                objects.Remove(obj);
            }
        }

        internal static void Join(GameObject root, bool awake)
        {
            foreach (GameObject obj in Hierarchy(root))
            {
                obj.inScene = true;
                objects.Add(obj);
            }
            if (awake)
            {
                Awake(Scripts(Hierarchy(root)));
            }
        }

        internal static void Destroy(GameObject obj)
        {
            doomed.Add(obj);
        }

        /// <summary>
        /// One frame: the held keys (down when pressed is set) and a click on a named object.
        /// </summary>
        public static void Frame(IEnumerable<KeyCode> held, bool pressed, string click)
        {
            Input.Set(held, pressed, click != null);
            List<MonoBehaviour> scripts = Scripts(objects);
            Awake(scripts);
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Runs(s)))
            {
                script.started = true;
                Send(script, "Start");
            }
            scripts.RemoveAll(s => !s.started);
            Send(scripts, "FixedUpdate");
            Physics2D.Step();
            GameObject clicked = click == null ? null : GameObject.Find(click);
            if (clicked != null)
            {
                Send(clicked, "OnMouseDown");
            }
            Send(scripts, "Update");
            foreach (GameObject obj in doomed.SelectMany(Hierarchy).ToList())
            {
                obj.destroyed = true;
                obj.components.ForEach(c => c.destroyed = true);
                objects.Remove(obj);
            }
            doomed.ForEach(obj => obj.transform.parent = null);
            doomed.Clear();
            if (reload)
            {
                reload = false;
                Load(scene);
            }
        }

        private static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(c => Hierarchy(c.gameObject)));
        }

        private static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objs)
        {
            return objs.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Awake(IEnumerable<MonoBehaviour> scripts)
        {
            foreach (MonoBehaviour script in scripts.Where(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        private static bool Runs(MonoBehaviour script)
        {
            return script.enabled && !script.destroyed && script.gameObject.inScene && script.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Sends the message to each script that still runs when its turn comes.
        /// </summary>
        private static void Send(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts)
            {
                if (Runs(script))
                {
                    Send(script, message);
                }
            }
        }

        /// <summary>
        /// Sends a message to every script of the object, unless the object is destroyed.
        /// </summary>
        internal static void Send(GameObject obj, string message, params object[] args)
        {
            if (!obj.destroyed)
            {
                foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToList())
                {
                    Send(script, message, args);
                }
            }
        }

        /// <summary>
        /// Calls the script's method of that name, private or not, declared on its class or the
        /// nearest base class; an exception is printed as Unity's console would and the frame goes on.
        /// </summary>
        private static void Send(MonoBehaviour script, string message, params object[] args)
        {
            if (!messages.TryGetValue((script.GetType(), message), out MethodInfo method))
            {
                for (Type type = script.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                }
                messages[(script.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public enum KeyCode
    {
        Space, Escape, A, D, I, S, W
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static bool pressed;
        private static bool clicked;

        internal static void Set(IEnumerable<KeyCode> keys, bool down, bool click)
        {
            held = new HashSet<KeyCode>(keys);
            pressed = down;
            clicked = click;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed && held.Contains(key);
        }

        /// <summary>
        /// "Horizontal" from D and A, "Vertical" from W and S, each -1, 0 or 1.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            KeyCode plus = axisName == "Horizontal" ? KeyCode.D : KeyCode.W;
            KeyCode minus = axisName == "Horizontal" ? KeyCode.A : KeyCode.S;
            return (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);
        }

        public static bool anyKeyDown => pressed && held.Count > 0 || clicked;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex => 0;
    }

    /// <summary>
    /// The build holds one scene, index 0, the one the host loaded.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex == 0)
            {
                Host.Reload();
            }
            else
            {
                Console.WriteLine("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                Console.WriteLine("To add a scene to the build settings use the menu File->Build Settings...");
            }
        }
    }
}
