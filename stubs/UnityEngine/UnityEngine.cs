// Stand-in for the Unity engine (UnityEngine.dll), which is not on these machines: only the members
// that src/ and the example call, doing the engine's work plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        public string name;

        // As in Unity, a destroyed object compares equal to null.
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o._destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => this == o as Object;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction takes effect at once here, while Unity defers Destroy until the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            o._destroyed = true;
            if (o is GameObject g)
            {
                GameObject._all.Remove(g);
                g.transform.SetParent(null, false);
                g._components.ForEach(c => c._destroyed = true);
                foreach (var child in g.transform._children.ToArray())
                    Destroy(child.gameObject);
            }
        }

        public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject)._kept = true;

        /// <summary>
        /// Unity names the copy with a "(Clone)" suffix and remaps references inside the copied
        /// hierarchy to the copy. Here the name is kept, and the components are shallow copies
        /// whose references still point into the original.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            foreach (var c in original._components)
                copy.Attach((Component)c.MemberwiseClone());
            foreach (var child in original.transform._children)
                Instantiate(child.gameObject).transform.SetParent(copy.transform, false);
            return copy;
        }

        // Active objects of the loaded scene and the kept ones.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject._all.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<T>()).ToArray();

        // Sets a serialized field, as the engine does when it reads a scene file.
        public void Set(string field, object value) =>
            GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(this, value);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> _all = new List<GameObject>();
        internal readonly List<Component> _components = new List<Component>();
        internal bool _kept;
        public string tag = "Untagged";
        // A prefab is an asset, out of the scene: never active in the hierarchy.
        public bool isPrefab;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            _all.Add(this);
        }

        public bool activeInHierarchy =>
            !_destroyed && activeSelf && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            _components.Add(c);
            if (c is MonoBehaviour b)
            {
                MonoBehaviour._starting.Add(b);
                // Awake is sent even when the object is inactive or a prefab root, whereas Unity
                // waits until the object becomes active.
                b.Send("Awake");
            }
            return c;
        }

        // This object first, then its children, active ones only.
        public T[] GetComponentsInChildren<T>() =>
            Active().SelectMany(g => g._components.OfType<T>()).ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        IEnumerable<GameObject> Active() =>
            activeInHierarchy ? transform._children.SelectMany(t => t.gameObject.Active()).Prepend(this) : Enumerable.Empty<GameObject>();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            _all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform p, bool worldPositionStays)
        {
            parent?._children.Remove(this);
            parent = p;
            p?._children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        // Behaviours added since the scene load began; they get Start when it ends.
        internal static readonly List<MonoBehaviour> _starting = new List<MonoBehaviour>();

        public bool isActiveAndEnabled => gameObject.activeInHierarchy;

        // Runs the routine to its end; a WaitForSeconds passes at once.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }

        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object { }

    public class AudioSource : Component { }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public static class Application
    {
        // A per-user folder outside the checkout; a test may point it elsewhere.
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CatQuiz")).FullName;
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();
        public static int Range(int min, int max) => _random.Next(min, max);
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Component
    {
        public VideoClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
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
        // Stands in for the scene files of Build Settings: the host registers one builder a scene name.
        public static readonly Dictionary<string, Action> buildSettings = new Dictionary<string, Action>();
        static Scene _active;

        public static Scene GetActiveScene() => _active;

        /// <summary>
        /// Unity finishes LoadScene in the next frame, but here the new scene is built and started
        /// before this returns.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var g in GameObject._all.ToArray())
                if (!g._kept && g.transform.parent == null)
                    Object.Destroy(g);
            _active = new Scene { name = sceneName };
            MonoBehaviour._starting.Clear();
            buildSettings[sceneName]();
            foreach (var b in MonoBehaviour._starting.ToArray())
                if (b.isActiveAndEnabled)
                    b.Send("Start");
        }
    }
}
