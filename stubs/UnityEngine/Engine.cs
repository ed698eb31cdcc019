// Stand-in for the 3D engine's player loop: scenes built by the host, the frame loop that calls the
// scripts' Awake, Start, FixedUpdate, Update and OnGUI by reflection, and the input of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        public static bool quitRequested;
        public static string loadedScene;

        // Input of the next frame, set by the host.
        public static Vector2? tap;
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static float tiltX;
        public static float swipeY;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string levelToLoad;
        private static bool building;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Drops the current scene's objects and builds the named one; Awake follows the build.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.inScene = false;
            }
            objects.Clear();
            Physics.touching.Clear();
            building = true;
            sceneBuilders[sceneName]();
            building = false;
            loadedScene = sceneName;
            foreach (GameObject gameObject in objects.ToList())
            {
                Awaken(gameObject);
            }
        }

        /// <summary>Takes a host-built object out of the scene: only its clones run.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            prefab.inScene = false;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                MakePrefab(child.gameObject);
            }
        }

        internal static void Awaken(GameObject gameObject)
        {
            if (building || !gameObject.inScene || !gameObject.activeInHierarchy) return;
            foreach (Component component in gameObject.components.ToList())
            {
                component.OnAwaken();
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        internal static IEnumerable<T> Active<T>() where T : class
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        internal static void Call(Component target, string methodName, params object[] arguments)
        {
            string key = target.GetType().FullName + "." + methodName;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            if (method != null)
            {
                try
                {
                    method.Invoke(target, method.GetParameters().Length == 0 ? null : arguments);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.inScene && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// One frame: Start for new behaviours, one fixed step and physics while time runs, Update,
        /// particles, OnGUI; then the input is used up and a requested level is loaded.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Runs(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Each frame runs exactly one FixedUpdate pass and one OnGUI pass, with deltaTime
            // fixed at 0.02 times timeScale. Unity instead runs FixedUpdate zero or more times a
            // frame by its fixed timestep, calls OnGUI at least twice a frame (layout and
            // repaint), and measures deltaTime.
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Runs(b)))
                {
                    Call(behaviour, "FixedUpdate");
                }
                Physics.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Runs(b)))
            {
                Call(behaviour, "Update");
            }
            foreach (ParticleSystem particles in Active<ParticleSystem>())
            {
                particles.Emit(Time.deltaTime);
            }
            GUI.BeginFrame();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Runs(b)))
            {
                Call(behaviour, "OnGUI");
            }
            Time.time += Time.deltaTime;
            tap = null;
            keysHeld.Clear();
            swipeY = 0;
            if (levelToLoad != null)
            {
                string sceneName = levelToLoad;
                levelToLoad = null;
                LoadScene(sceneName);
            }
        }
    }
}
