// Stand-in for the Unity engine (UnityEngine): objects, the scene's hierarchy, components and their
// lifecycle, PlayerPrefs, Resources and blank placeholder assets. Only what the scripts call, plus what
// example/ and tests need to play the engine's part. The frame loop is in EngineLoop.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null and is false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, parent, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            copy.AwakeTree();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            copy.SetActiveQuiet(source.activeSelf);
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component != source.transform)
                    map[component] = copy.Attach(component.GetType());
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Copies the component's fields as the engine serializes them: references into the original
        // point at the clone's copies, others stay.
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                // Private fields are copied too, which Unity copies only when marked
                // SerializeField; a list or other non-Object value ends up as one shared instance,
                // where Unity gives the copy its own serialized list.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute)))
                        continue;
                    object value = field.GetValue(source);
                    if (value is Object && map.TryGetValue((Object)value, out Object mapped))
                        value = mapped;
                    field.SetValue(copy, value);
                }
            }
        }

        public static void Destroy(Object obj)
        {
            EngineLoop.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                go.transform.SetParent(null);
                go.DestroyTree();
            }
            else if (obj is Component)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.scene)
            {
                if (!go.activeInHierarchy)
                    continue;
                T found = go.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        bool _active = true;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            scene.Add(this);
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
            }
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        public bool activeInHierarchy
        {
            get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            _active = value;
            AwakeTree();
        }

        internal void SetActiveQuiet(bool value)
        {
            _active = value;
        }

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (activeInHierarchy)
                EngineLoop.Awake(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                    return (T)(object)component;
            }
            return default(T);
        }

        // Awake runs once for each component of an object when it first becomes active in the hierarchy.
        internal void AwakeTree()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component component in components.ToArray())
                EngineLoop.Awake(component);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.AwakeTree();
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyTree();
            foreach (Component component in components)
                component.destroyed = true;
            destroyed = true;
            scene.Remove(this);
        }

        /// <summary>
        /// A name containing '/' is compared whole here, where Unity reads it as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in scene)
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
            internal set { _gameObject = value; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        // Calls the named method on every behaviour of the object, as the engine calls Awake or Start.
        public void SendMessage(string methodName)
        {
            foreach (Component component in _gameObject.components.ToArray())
            {
                if (component is MonoBehaviour)
                    EngineLoop.Call((MonoBehaviour)component, methodName);
            }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        /// <summary>
        /// Writes to standard output, where Unity's print goes through Debug.Log.
        /// </summary>
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        [NonSerialized] Transform _parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
        }

        public void SetParent(Transform newParent)
        {
            if (!ReferenceEquals(_parent, null))
                _parent.children.Remove(this);
            _parent = newParent;
            if (!ReferenceEquals(newParent, null))
                newParent.children.Add(this);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Finds a child by name, or by a "a/b" path; inactive children are found too.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.Find(child => child.gameObject.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;
        public Vector2 sizeDelta;

        public Rect rect
        {
            // x and y are always 0 here; in Unity they are minus the pivot times the size, so a
            // centred pivot puts them at half the size below zero.
            get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _prefs.TryGetValue(key, out object value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _prefs.TryGetValue(key, out object value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            _prefs[key] = value;
        }

        public static void DeleteAll()
        {
            _prefs.Clear();
        }
    }

    // Reads the files of the Resources folder beside the program, found by name without extension.
    public static class Resources
    {
        /// <summary>
        /// Only TextAsset is ever made, so any other T gives null, where Unity loads sprites,
        /// textures and other asset types by path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0)
                return null;
            return new TextAsset(File.ReadAllBytes(files[0])) { name = Path.GetFileName(path) } as T;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }
    }

    // Blank placeholder assets that keep what is set.
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public void SetTexture(string propertyName, Texture value)
        {
            _textures[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            return _textures.TryGetValue(propertyName, out Texture value) ? value : null;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing here, unlike Unity.
        /// </summary>
        public void Play()
        {
        }
    }

    /// <summary>
    /// Only MiddleRight is defined, and as the first member its value is 0, while Unity's
    /// TextAnchor has nine members with MiddleRight at 5.
    /// </summary>
    public enum TextAnchor
    {
        MiddleRight
    }

    public enum PlayMode
    {
        StopAll
    }

    public class AnimationState
    {
        public float length;
        public float normalizedTime;
        internal bool playing;
    }

    // Clips are named with a length; a playing clip's normalizedTime moves towards 1 with the frames.
    public class Animation : MonoBehaviour
    {
        Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// Takes a bare name and a length in seconds, where Unity's AddClip takes an AnimationClip
        /// and a name.
        /// </summary>
        public void AddClip(string name, float length)
        {
            _states[name] = new AnimationState { length = length };
        }

        public AnimationState this[string name]
        {
            get { return _states.TryGetValue(name, out AnimationState state) ? state : null; }
        }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null)
                return false;
            foreach (AnimationState other in _states.Values)
                other.playing = false;
            state.normalizedTime = 0;
            state.playing = true;
            return true;
        }

        void Update()
        {
            foreach (AnimationState state in _states.Values)
            {
                if (!state.playing)
                    continue;
                state.normalizedTime = Math.Min(1, state.normalizedTime + EngineLoop.frameTime / state.length);
                state.playing = state.normalizedTime < 1;
            }
        }
    }
}
