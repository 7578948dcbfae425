// Stand-in for the Unity engine, not the engine: the frame loop, scene loading and resources.
// The host registers a builder for each scene name and runs frames; there is no window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scene builders by name and the frame loop.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static string activeScene;
        internal static string nextScene;
        private static List<Component> building;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Starts anew: every object goes, kept ones too, and the scene is built.</summary>
        public static void Open(string scene)
        {
            objects.Clear();
            destroyed.Clear();
            nextScene = null;
            Load(scene);
        }

        /// <summary>Start where not yet started, OnTriggerStay2D on overlapping pairs, Update, then
        /// the destroys and a scene change that the frame asked for.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            CircleCollider2D[] colliders = Object.FindObjectsOfType<CircleCollider2D>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    // Here any two overlapping circle colliders get OnTriggerStay2D both ways each
                    // frame, with no trigger flag, Rigidbody2D or layer check; Unity needs a
                    // Rigidbody2D and a trigger collider on the pair.
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        SendAll(colliders[i].gameObject, "OnTriggerStay2D", colliders[j]);
                        SendAll(colliders[j].gameObject, "OnTriggerStay2D", colliders[i]);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                Send(behaviour, "Update");
            }
            Remove(destroyed.SelectMany(Tree));
            destroyed.Clear();
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                Remove(objects.Where(o => !Kept(o)).ToList());
                Load(scene);
            }
        }

        private static void Load(string scene)
        {
            activeScene = scene;
            building = new List<Component>();
            scenes[scene]();
            List<Component> built = building;
            building = null;
            foreach (Component component in built)
            {
                Send(component, "Awake");
            }
        }

        internal static void Awake(Component component)
        {
            if (building != null)
            {
                building.Add(component);
            }
            else
            {
                Send(component, "Awake");
            }
        }

        internal static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            // Only the object's own components are copied, field by field, sharing referenced
            // objects, and no children are copied; Unity's Instantiate clones the whole hierarchy.
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component twin = (Component)Activator.CreateInstance(component.GetType());
                for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(twin, field.GetValue(component));
                    }
                }
                copy.Attach(twin);
            }
            foreach (Component component in copy.components)
            {
                Send(component, "Awake");
            }
            return copy;
        }

        private static bool Kept(GameObject o)
        {
            for (Transform t = o.transform; t != null; t = t.parent)
            {
                if (t.gameObject.kept) return true;
            }
            return false;
        }

        private static IEnumerable<GameObject> Tree(GameObject o)
        {
            return new[] { o }.Concat(o.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        private static void Remove(IEnumerable<GameObject> gone)
        {
            HashSet<GameObject> set = new HashSet<GameObject>(gone);
            foreach (GameObject o in set)
            {
                if (o.transform.parent != null && !set.Contains(o.transform.parent.gameObject)) o.transform.parent = null;
            }
            objects.RemoveAll(set.Contains);
        }

        private static void SendAll(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, message, argument);
            }
        }

        private static void Send(Component target, string message, params object[] arguments)
        {
            (Type, string) key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            // An exception from a message leaves the frame unfinished here; Unity logs it and goes
            // on with the other scripts.
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public static class Application
    {
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.nextScene = name;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host registers an asset such as a prefab; a GameObject leaves the scene.</summary>
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            Engine.objects.Remove(asset as GameObject);
        }

        /// <summary>A registered asset, else the TextAsset of Resources/path.csv beside the program.</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
            // Only registered assets and .csv files under Resources beside the program are found;
            // Unity loads any asset type from its Resources folders.
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }

        /// <summary>
        /// Does nothing here; Unity unloads assets that are no longer referenced and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}
