// Stand-in for the Unity player's runtime (UnityEngine): the life cycle of scripts, frames, scenes,
// Instantiate, time, input, PlayerPrefs, Debug and Resources. `Host` is the part the host program
// drives: it registers scene builders, keeps prefabs out of the scene, feeds touches, keys,
// collisions and triggers, and runs the frames. No renderer, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static bool loading;

        /// <summary>
        /// Every frame lasts exactly 1/60 s here, so deltaTime only changes with timeScale; Unity
        /// measures the real time between frames, so its deltaTime varies.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        /// <summary>Each sound that starts playing (the host prints it).</summary>
        public static event Action<AudioClip> SoundStarted;
        /// <summary>Exceptions thrown by scripts; like Unity, the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Keeps a built object out of the scene, as a prefab: no messages, only copies run.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            roots.Remove(go);
        }

        /// <summary>Every object active in the scene, depth first.</summary>
        public static IEnumerable<GameObject> Live()
        {
            IEnumerable<GameObject> Walk(GameObject go) =>
                go.active && !go.destroyed ? go.transform.children.ToList().SelectMany(c => Walk(c.gameObject)).Prepend(go) : Enumerable.Empty<GameObject>();
            return roots.ToList().SelectMany(Walk);
        }

        /// <summary>The first active object named `name`, else the first whose name starts with it.</summary>
        public static GameObject Find(string name, Func<GameObject, bool> filter = null)
        {
            var live = Live().Where(filter ?? (g => true)).ToList();
            return live.FirstOrDefault(g => g.name == name) ?? live.FirstOrDefault(g => g.name.StartsWith(name));
        }

        public static void LoadScene(string name)
        {
            foreach (var go in roots.Where(g => !g.keep).ToList()) DestroyNow(go);
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (var go in roots.ToList()) LiveChanged(go, false);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            // No FixedUpdate message is ever sent, and nothing moves Rigidbodies between frames;
            // Unity calls FixedUpdate on its own fixed physics step.
            var behaviours = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            bool Running(MonoBehaviour mb) => !mb.destroyed && mb.isActiveAndEnabled;
            foreach (var mb in behaviours.Where(mb => !mb.started && Running(mb)))
            {
                mb.started = true;
                if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
            Catch(EventSystems.EventSystem.Update);
            foreach (var mb in behaviours.Where(mb => mb.started && Running(mb))) Send(mb, "Update");
            foreach (var mb in behaviours.Where(mb => !mb.destroyed && mb.gameObject.activeInHierarchy))
                foreach (var co in mb.coroutines.ToList().Where(mb.coroutines.Contains))
                {
                    Catch(co.Step);
                    if (co.done) mb.coroutines.Remove(co);
                }
            DG.Tweening.DOTween.Step();
            foreach (var mb in behaviours.Where(mb => mb.started && Running(mb))) Send(mb, "LateUpdate");

            Input.EndFrame();
            foreach (var obj in pendingDestroy.ToList()) DestroyNow(obj);
            pendingDestroy.Clear();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            Input.touchList.RemoveAll(t => t.fingerId == fingerId);
            Input.touchList.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
        }

        public static void KeyDown(KeyCode key) => Input.keysDown.Add(key);

        /// <summary>Objects a and b start (or stop) touching with that relative speed: collision messages to both.</summary>
        public static void Collide(GameObject a, GameObject b, float speed, bool enter = true)
        {
            // The contact normal comes from the two objects' positions rather than their shapes,
            // and the relative velocity is that normal times the given speed; Unity's physics
            // computes real contact points and velocities.
            Collision Make(GameObject self, GameObject other)
            {
                var away = self.transform.position - other.transform.position;
                var normal = away.sqrMagnitude > 1e-6f ? away.normalized : Vector3.up;
                var contact = new ContactPoint { thisCollider = ColliderOf(self), normal = normal };
                return new Collision { collider = ColliderOf(other), relativeVelocity = normal * speed, contacts = new[] { contact } };
            }
            var message = enter ? "OnCollisionEnter" : "OnCollisionExit";
            SendToBody(a, message, Make(a, b));
            SendToBody(b, message, Make(b, a));
        }

        /// <summary>Object a enters trigger b: OnTriggerEnter to both.</summary>
        public static void Enter(GameObject a, GameObject trigger)
        {
            SendToBody(a, "OnTriggerEnter", ColliderOf(trigger));
            SendToBody(trigger, "OnTriggerEnter", ColliderOf(a));
        }

        /// <summary>Sends a message (OnApplicationQuit, OnApplicationPause) to every script in the scene.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var mb in Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Send(mb, message, args);
        }

        /// <summary>Starts over: every object destroyed, time, input, prefs and scenes cleared.</summary>
        public static void Reset()
        {
            foreach (var go in roots.ToList()) DestroyNow(go);
            pendingDestroy.Clear();
            pendingScene = null;
            scenes.Clear();
            Errors.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Input.touchList.Clear();
            Input.keysDown.Clear();
            EventSystems.EventSystem.clicks.Clear();
            PlayerPrefs.store.Clear();
            PlayerPrefs.file = null;
            Application.targetFrameRate = -1;
            Random.rng = new System.Random(1);
        }

        internal static void PlaySound(AudioClip clip) => SoundStarted?.Invoke(clip);

        static Collider ColliderOf(GameObject go) => go.GetComponent<Collider>() ?? go.GetComponentInChildren<Collider>();

        static void SendToBody(GameObject go, string message, object arg)
        {
            var targets = new List<GameObject> { go };
            if (go.GetComponent<Rigidbody>() == null)
            {
                var body = go.GetComponentInParent<Rigidbody>();
                if (body != null) targets.Add(body.gameObject);
            }
            foreach (var mb in targets.Where(t => t.activeInHierarchy).SelectMany(t => t.components.OfType<MonoBehaviour>()).ToList())
                Send(mb, message, arg);
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            var source = (original as GameObject) ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            roots.Add(copy);
            LiveChanged(copy, false);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            var st = (RectTransform)source.transform;
            var ct = (RectTransform)copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            ct.sizeDelta = st.sizeDelta;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
            {
                var cc = Clone(child.gameObject, map).transform;
                cc.parentTransform = ct;
                ct.children.Add(cc);
            }
            return copy;
        }

        // Copies what Unity serializes: public and [SerializeField] instance fields, not [NonSerialized];
        // references into the copied tree point at their copies.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            object Remap(object v) => v != null && map.TryGetValue(v, out var m) ? m : v;
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    // A field holding a plain class instance is shared by reference between
                    // original and copy, and only generic lists get a fresh container; for a
                    // [Serializable] class, Unity's serializer gives the copy its own instance.
                    var value = f.GetValue(from);
                    if (value is IList list && f.FieldType.IsGenericType)
                    {
                        var newList = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var item in list) newList.Add(Remap(item));
                        value = newList;
                    }
                    f.SetValue(to, Remap(value));
                }
        }

        // Awake and OnEnable for what just became active in the scene, OnDisable for what stopped being so.
        internal static void LiveChanged(GameObject go, bool wasLive)
        {
            bool live = go.activeInHierarchy;
            if (loading || live == wasLive) return;
            foreach (var c in go.components.ToList())
            {
                if (live) Wake(c);
                else if (c is MonoBehaviour mb && mb.awoken && mb.enabled)
                {
                    mb.StopAllCoroutines();
                    Send(mb, "OnDisable");
                }
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.active) LiveChanged(child.gameObject, wasLive);
        }

        internal static void Wake(Component c)
        {
            if (loading || !(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    go.active = false;
                    LiveChanged(go, true);
                }
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>Calls a message by name on the script's class or its bases, private ones included.</summary>
        internal static object Send(MonoBehaviour mb, string message, params object[] args)
        {
            var key = (mb.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message);
                messages[key] = method;
            }
            if (method == null) return null;
            object result = null;
            Catch(() => result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : args));
            return result;
        }

        static void Catch(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException ? e.InnerException : e;
                Errors.Add(inner);
                Console.Error.WriteLine(inner);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
        public static Touch[] touches => touchList.ToArray();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        // A touch that began or moved is held still next frame; an ended one is gone.
        internal static void EndFrame()
        {
            keysDown.Clear();
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
                touchList[i] = new Touch { fingerId = touchList[i].fingerId, position = touchList[i].position, phase = TouchPhase.Stationary };
        }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, whatever machine runs it; Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> store = new Dictionary<string, string>();
        internal static string file;

        /// <summary>The host's store file: loaded now, written by Save.</summary>
        public static void UseFile(string path)
        {
            file = path;
            if (File.Exists(path)) store = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
        }
        public static string GetString(string key) => store.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => store[key] = value;
        public static void DeleteAll() => store.Clear();
        public static void Save()
        {
            // Nothing is written unless UseFile named a file first; Unity writes prefs to its own
            // per-platform store without being given a path.
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(store));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// The context object is ignored; in Unity it lets the editor highlight that object when
        /// the message is selected.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Reads a file shipped under the game's Resources folder (next to the program).</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Reads loose files from disk and can only produce a TextAsset, so any other T gives
            // null; Unity loads assets of any type built into the player.
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = path } as T;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
    }
}
