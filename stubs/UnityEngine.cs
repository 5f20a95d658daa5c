// Stand-in for the Unity engine: the members the game's scripts call, run as a plain .NET library.
// Engine is the host's side: it registers scene builders by name and runs frames of a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object's GameObject with its children and components; references inside the
        /// copy point at the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Clone(source.transform, map);
            foreach (Object copy in map.Values)
            {
                for (Type type = copy.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(copy, Remap(field.GetValue(copy), map));
                    }
                }
            }
            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.dontDestroy = false;
            root.transform.parentTransform = null;
            Engine.all.AddRange(map.Values.OfType<GameObject>());
            foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>())
            {
                behaviour.started = false;
                // Awake and OnEnable run even when the copied object is inactive; Unity waits
                // until the object is activated.
                Engine.Awaken(behaviour);
            }
            return (T)map[original];
        }

        static void Clone(Transform transform, Dictionary<Object, Object> map)
        {
            map[transform.gameObject] = (Object)transform.gameObject.MemberwiseClone();
            foreach (Component component in transform.gameObject.components)
            {
                map[component] = (Object)component.MemberwiseClone();
            }
            foreach (Transform child in transform.children)
            {
                Clone(child, map);
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : value;
            }
            // Only generic lists of Object are rebuilt; arrays and other containers keep pointing
            // at the originals, whereas Unity remaps references inside arrays too.
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Destroys at once, takes only a GameObject and calls no OnDestroy; Unity destroys at the
        /// end of the frame, accepts components and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            foreach (Component component in gameObject.components)
            {
                if (component is MonoBehaviour behaviour && gameObject.activeInHierarchy)
                {
                    Engine.Call(behaviour, "OnDisable");
                }
                component.destroyed = true;
            }
            gameObject.transform.parent = null;
            gameObject.destroyed = true;
            Engine.all.Remove(gameObject);
        }

        /// <summary>
        /// Only a GameObject is accepted here; Unity also takes a component and keeps that
        /// component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).dontDestroy = true;

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) => Engine.objects.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool dontDestroy;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.all.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes, and no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>Awake and OnEnable run at once, Start before the next frame.</summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Awaken(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name);

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= Engine.Method(behaviour.GetType(), methodName) != null;
                Engine.Call(behaviour, methodName);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        private Vector3 worldPosition;

        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Moving a transform moves its children with it.</summary>
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                foreach (Transform child in children)
                {
                    child.position += value - worldPosition;
                }
                worldPosition = value;
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine; in both, the first step runs at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, enumerator = routine });

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public struct Quaternion
    {
        /// <summary>
        /// Unity's identity is the rotation (0, 0, 0, 1); here it is the struct's default value.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of 0.02 s per frame; in Unity, deltaTime is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get; } = 0.02f;

        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        /// <summary>Destroys every object but those kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void LoadLevel(string name)
        {
            Action build = Engine.scenes[name];
            foreach (GameObject go in Engine.all.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy)
                {
                    Object.Destroy(go);
                }
            }
            loadedLevelName = name;
            build();
        }

        public static void Quit() => Engine.quit = true;

        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
    }

    /// <summary>Kept in memory and written by Save, as JSON, to PlayerPrefs.json in the working directory.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.json";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        /// <summary>
        /// Ints are kept as strings, so GetString on an int key gives its digits and GetInt on text
        /// throws; Unity keeps the types apart and returns the default on a mismatch.
        /// </summary>
        public static int GetInt(string key) => Prefs.TryGetValue(key, out string value) ? int.Parse(value) : 0;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value) => Prefs[key] = value;

        public static void Save() => File.WriteAllText(file, JsonConvert.SerializeObject(Prefs));

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(file);
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.txt beside the program; null when it is missing.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    /// <summary>A real HTTP request, done by the time the coroutine that yields it resumes; a failure leaves it empty.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly byte[] bytes = new byte[0];

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            try
            {
                // .Result blocks the calling script until the response arrives; Unity's WWW
                // downloads in the background and reports progress through isDone.
                HttpResponseMessage response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                bytes = response.Content.ReadAsByteArrayAsync().Result;
            }
            catch (Exception e)
            {
                Debug.Log("[WWW] " + url + ": " + e.GetBaseException().Message);
            }
        }

        public string text => Encoding.UTF8.GetString(bytes);

        public Texture2D texture => new Texture2D(bytes);

        /// <summary>Unity releases the native request here; this stand-in holds none.</summary>
        public void Dispose()
        {
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        readonly byte[] data;

        /// <summary>
        /// The bytes are kept as downloaded; Unity decodes PNG or JPG data into pixels.
        /// </summary>
        public Texture2D(byte[] data) => this.data = data;

        public byte[] GetRawTextureData() => data;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>The sound device: playing prints the clip's name.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("[audio] " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Debug.Log("[audio] " + clip.name);
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The host's side: scenes by name, frames of Time.deltaTime, the scripts' messages and
    /// coroutines. A script's exception is printed, as Unity's console would, and play goes on.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator enumerator;
            internal float until;
            internal int frame;
        }

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frame;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        /// <summary>Every active object of the scene, in the order made.</summary>
        public static GameObject[] objects => all.Where(go => go.activeInHierarchy).ToArray();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes a built object out of the scene, as a prefab asset to copy from.</summary>
        public static void Prefab(GameObject go)
        {
            all.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                frame++;
                Time.time = frame * Time.deltaTime;
                // Each script's Start runs right before its own Update, and there is no LateUpdate
                // or FixedUpdate; Unity runs every pending Start before the frame's Updates.
                foreach (MonoBehaviour behaviour in objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray())
                {
                    if (!behaviour.destroyed && !behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                    if (!behaviour.destroyed)
                    {
                        Call(behaviour, "Update");
                    }
                }
                foreach (Routine routine in routines.ToArray())
                {
                    // Routines end only when their owner is destroyed; Unity also stops them when
                    // the owner's object is deactivated.
                    if (routine.owner.destroyed)
                    {
                        routines.Remove(routine);
                    }
                    else if (routine.frame < frame && Time.time >= routine.until - 0.0001f)
                    {
                        Step(routine);
                    }
                }
            }
        }

        /// <summary>Destroys every object, kept ones too, and starts the clock again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in all.ToArray())
            {
                if (!go.destroyed)
                {
                    Object.Destroy(go);
                }
            }
            routines.Clear();
            frame = 0;
            Time.time = 0;
            quit = false;
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            try
            {
                if (!routine.enumerator.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            routine.frame = frame;
            // Any yield other than WaitForSeconds, a nested IEnumerator included, waits one frame;
            // Unity runs a yielded IEnumerator to its end first.
            routine.until = routine.enumerator.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routines.Add(routine);
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            Call(behaviour, "Awake");
            Call(behaviour, "OnEnable");
        }

        /// <summary>The script's own method without parameters, looked up on the most derived type first.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
                }
                methods[key] = method;
            }
            return method;
        }

        internal static object Call(MonoBehaviour behaviour, string name)
        {
            try
            {
                return Method(behaviour.GetType(), name)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }
    }
}
