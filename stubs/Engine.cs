// Stand-in for the Unity player (its loop, not a public Unity class) and the services the scripts
// call: Time, Debug, PlayerPrefs (in memory) and Application. Engine loads the scenes of the build
// list and calls the scripts' private lifecycle methods by name, one frame per Frame call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Firebase.Firestore;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // Objects at the top of the scene's hierarchy; a prefab is in no scene
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public float resumeAt;
        }

        // An object kept out of the scene, for Instantiate to copy
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            roots.Remove(prefab);
            return prefab;
        }

        // Each component T on an active object of the scene, in hierarchy order
        public static List<T> Components<T>()
        {
            return roots.Where(o => o.activeSelf).ToList().SelectMany(Tree).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        // One frame: a pending scene load, Start where due, each Update, the coroutines, then Destroy
        public static void Frame(float deltaTime)
        {
            if (SceneManager.pending >= 0)
            {
                Load(SceneManager.pending);
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var scripts = Scripts(roots.Where(o => o.activeSelf));
            foreach (var script in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeInHierarchy))
            {
                Call(script, "Update");
            }
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (Time.time >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
            foreach (var obj in doomed.ToList())
            {
                if (obj.activeInHierarchy)
                {
                    Disable(new[] { obj });
                }
                obj.activeSelf = false;
                obj.transform.parent?.children.Remove(obj.transform);
                roots.Remove(obj);
            }
            doomed.Clear();
        }

        // Ends the scene and clears time, stored prefs and the Firestore stand-in
        public static void Reset()
        {
            Unload();
            SceneManager.pending = -1;
            Time.time = 0;
            PlayerPrefs.values.Clear();
            FirebaseFirestore.DefaultInstance = new FirebaseFirestore();
        }

        static void Load(int index)
        {
            Unload();
            SceneManager.pending = -1;
            SceneManager.active = index;
            SceneManager.buildList[index]();
            Enable(roots.Where(o => o.activeSelf).ToList());
        }

        static void Unload()
        {
            Disable(roots.Where(o => o.activeSelf).ToList());
            roots.Clear();
            routines.Clear();
            doomed.Clear();
        }

        // Awake (the first time) then OnEnable on each script of the objects and their active children
        internal static void Enable(IEnumerable<GameObject> objects)
        {
            foreach (var script in Scripts(objects))
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
                Call(script, "OnEnable");
            }
        }

        internal static void Disable(IEnumerable<GameObject> objects)
        {
            foreach (var script in Scripts(objects).Where(s => s.awoken))
            {
                Call(script, "OnDisable");
            }
        }

        // The object and its active descendants
        static IEnumerable<GameObject> Tree(GameObject obj)
        {
            return new[] { obj }.Concat(obj.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject)));
        }

        static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(Tree).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .OrderBy(s => s.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList();
        }

        // Calls a script's method by name; as the engine does, an exception is logged and play goes on
        internal static object Call(MonoBehaviour script, string method)
        {
            var info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return info?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return null;
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, name = name, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(routine => routine.owner == owner && routine.name == name);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    // Kept in memory for the life of the program
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        // The host stops when this is raised
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
