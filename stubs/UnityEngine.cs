/*
 * A stand-in for the Unity engine (UnityEngine), not the engine itself: only the members that the
 * game's scripts and its start call. Objects wake, start and run coroutines as in Unity, and
 * Player.Frame is the frame step that the host calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public static GameObject Instantiate(GameObject original, Transform parent) {
            return original.Copy(parent);
        }

        public static T FindObjectOfType<T>() {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Does nothing in this stub. In Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
        }
    }

    public class GameObject : Object {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            all.Add(this);
            transform = Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) {
                Attach((Component)Activator.CreateInstance(t));
            }
        }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only Awake is run here. Unity also calls OnEnable and OnDisable when an object is
        /// activated or deactivated.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component, new() {
            return Attach(new T());
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// This stub also searches inactive objects. Unity's GetComponentInChildren() returns only
        /// components on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children) {
                if (found == null) {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public static GameObject Find(string name) {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        private T Attach<T>(T component) where T : Component {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour) {
                Wake();
            }
            return component;
        }

        // Awake runs once for each behaviour whose object is active in the hierarchy.
        internal void Wake() {
            if (!activeInHierarchy) {
                return;
            }
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray()) {
                b.awoken = true;
                b.Call("Awake");
            }
            foreach (Transform child in transform.children.ToArray()) {
                child.gameObject.Wake();
            }
        }

        internal GameObject Copy(Transform parent) {
            GameObject g = new GameObject(name + "(Clone)");
            g.activeSelf = activeSelf;
            // The cloned behaviours keep the original's awoken and started marks. Unity runs Awake
            // and Start afresh on each active clone.
            g.components = components.Select(c => c.CopyTo(g)).ToList();
            g.transform = g.GetComponent<Transform>();
            g.transform.parent = parent;
            foreach (Transform child in transform.children) {
                child.gameObject.Copy(g.transform);
            }
            return g;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject owner) {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component {
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;

        internal void Call(string method) {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Returns nothing here, whereas Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            Player.Run(this, routine);
        }

        public void StopAllCoroutines() {
            Player.routines.RemoveAll(r => r.owner == this);
        }
    }

    /// <summary>
    /// The host's side of the engine: Frame is one frame of the player loop, Restart a new start
    /// of the program with an empty scene.
    /// </summary>
    public static class Player {
        internal class Routine {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal double resumeAt;
        }

        internal static List<Routine> routines = new List<Routine>();
        private static double time;

        public static void Restart() {
            GameObject.all.Clear();
            routines.Clear();
            time = 0;
            Screen.SetResolution(1920, 1080, true);
            Application.isQuitting = false;
        }

        // Pending Starts run first, then the coroutines whose wait is over.
        public static void Frame(float deltaTime) {
            // Only Start and coroutines run each frame. Unity also calls Update on every active
            // behaviour, which this stub never does.
            foreach (GameObject g in GameObject.all.ToArray()) {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) {
                    if (b.awoken && !b.started && g.activeInHierarchy) {
                        b.started = true;
                        b.Call("Start");
                    }
                }
            }
            time += deltaTime;
            // Coroutines keep running when their owner's object is inactive. Unity stops them when
            // the object is deactivated.
            foreach (Routine r in routines.ToArray()) {
                if (routines.Contains(r) && time >= r.resumeAt) {
                    Next(r);
                }
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps) {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Next(r);
        }

        private static void Next(Routine r) {
            if (r.steps.MoveNext()) {
                r.resumeAt = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
            } else {
                routines.Remove(r);
            }
        }
    }

    public class Transform : Component {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 position;

        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                gameObject.Wake();
            }
        }

        internal override Component CopyTo(GameObject owner) {
            Transform t = (Transform)base.CopyTo(owner);
            t.parentTransform = null;
            t.children = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        public Rect rect { get { return new Rect(sizeDelta.x, sizeDelta.y); } }
    }

    public record struct Rect(float width, float height);

    public record struct Vector2(float x, float y) {
        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a = 1) {
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
    }

    // Maps screen pixels one to one onto world units at the camera's depth.
    public class Camera : Behaviour {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        /// <summary>
        /// A fixed mapping that ignores the camera's projection and the screen size, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            return new Vector3(p.x, p.y, transform.position.z + p.z);
        }
    }

    public static class Screen {
        public static int width;
        public static int height;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application {
        public static bool isQuitting;

        /// <summary>
        /// Only sets a flag, whereas Unity ends the player.
        /// </summary>
        public static void Quit() {
            isQuitting = true;
        }

        // No browser here: the url that would go to the system is printed.
        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL " + url);
        }
    }

    /// <summary>
    /// Keeps each key as a line "key=value" in the file at path, so values survive a restart.
    /// </summary>
    public static class PlayerPrefs {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "PlayerPrefs.txt");

        private static Dictionary<string, string> Load() {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) {
            return Load().ContainsKey(key);
        }

        public static int GetInt(string key) {
            return Load().TryGetValue(key, out string value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value) {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value) {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class TextAsset : Object {
        public string text;
    }

    public static class Resources {
        // Reads Resources/name.* beside the program.
        public static Object Load(string name) {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random {
        private static System.Random generator = new System.Random();

        public static int Range(int min, int max) {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max) {
            return min + (float)(generator.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
        }
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }
}
