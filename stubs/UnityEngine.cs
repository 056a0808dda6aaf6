// Stand-in for the Unity engine (namespace UnityEngine): not Unity, only the members that the game's
// scripts call, written from those calls. What a player would see or hear prints one line as it
// happens; Host is the stand-in's own part of the Unity player, which runs the scene's frames.
// Also the namespace UnityEngine.Advertisements, which UI.cs imports and uses nothing of.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Nothing overloads == here, so a destroyed object stays non-null; Unity's Object compares
    /// equal to null once destroyed.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        public override string ToString() => name;
        internal virtual Object Clone() => (Object)MemberwiseClone();

        /// <summary>Removes a GameObject with its children (the scripts destroy nothing else).</summary>
        public static void Destroy(Object obj)
        {
            // Removes the object at once and ignores anything but a GameObject; Unity destroys
            // components too, and only after the current Update loop.
            if (obj is not GameObject go || go.destroyed) return;
            Host.Show($"destroyed {go.name}");
            go.transform.parent?.children.Remove(go.transform);
            go.Remove();
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Host.Copy((GameObject)(Object)original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.local = position;
            copy.transform.rotation = rotation;
            // Fields of the copied components that point inside the original point at the copy.
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var m))
                            f.SetValue(c, m);
            Host.Show($"made {copy.name} at {position}");
            return (T)(Object)copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, active = true;
        /// <summary>
        /// Takes any string; Unity throws when a tag is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (!destroyed) Host.Set(ref active, value, $"{name} {(value ? "shown" : "hidden")}");
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Calls the method of that name on every script of this object, as Unity does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Throws when no script has the method, where Unity only logs an error.
            if (!Send(methodName, value)) throw new MissingMethodException($"SendMessage {methodName} has no receiver!");
        }

        internal bool Send(string methodName, object value)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var script in components.OfType<MonoBehaviour>().ToList())
                    received |= Host.Call(script, methodName, value);
            return received;
        }

        internal void Remove()
        {
            destroyed = true;
            Host.objects.Remove(this);
            foreach (var child in transform.children) child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
    }

    /// <summary>Positions are kept relative to the parent; rotation does not turn the children.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; internal set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? local : parent.position + local;
            set
            {
                local = parent == null ? value : value - parent.position;
                Host.Show($"{name} at {value}");
            }
        }

        public void SetParent(Transform p)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            local = p == null ? world : world - p.position;
        }

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
        /// <summary>Moves along the world axes: the scripts move along axes their rotation leaves alone.</summary>
        public void Translate(Vector3 translation) => local = local + translation;
    }

    public class Rigidbody : Component
    {
        bool kinematic;
        public bool isKinematic { get => kinematic; set => Host.Set(ref kinematic, value, $"{name} {(value ? "waits" : "falls")}"); }
        /// <summary>
        /// Only prints; Unity adds the force to the body's velocity in the physics step.
        /// </summary>
        public void AddForce(Vector3 force) => Host.Show($"force {force} on {name}");
    }

    public class Collider : Component { }

    public class Collision
    {
        internal Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class Animator : Component
    {
        /// <summary>
        /// Only stores the flags: no state machine runs, so no clip or transition follows a
        /// SetBool.
        /// </summary>
        Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public bool GetBool(string name) => flags.GetValueOrDefault(name);
        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value || !flags.ContainsKey(name)) Host.Show($"{this.name} {name} {value}");
            flags[name] = value;
        }
        internal override Object Clone()
        {
            var copy = (Animator)base.Clone();
            copy.flags = new Dictionary<string, bool>(flags);
            return copy;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Host.Show($"sound {clip}");
    }

    public static class AudioListener
    {
        static float level = 1;
        public static float volume { get => level; set => Host.Set(ref level, value, $"volume {value}"); }
    }

    public class Camera : Component
    {
        Color background;
        public Color backgroundColor { get => background; set => Host.Set(ref background, value, $"background {value}"); }
        public static Camera main => Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault();
    }

    public class Renderer : Component
    {
        Material current;
        public Material material
        {
            // Returns the assigned Material itself, so a colour set through it also changes every
            // other user of that Material; Unity's getter first makes a copy for this renderer.
            get => current ??= new Material { name = name };
            set => Host.Set(ref current, value, $"{name} {GetType().Name} {value}");
        }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Material : Object
    {
        Color current;
        public Color color { get => current; set => Host.Set(ref current, value, $"{name} colour {value}"); }
    }

    public class Sprite : Object { }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        // Unity compares colours as vectors, equal within its epsilon of 1e-5.
        public static bool operator ==(Color x, Color y) => (x.r - y.r) * (x.r - y.r) + (x.g - y.g) * (x.g - y.g) + (x.b - y.b) * (x.b - y.b) + (x.a - y.a) * (x.a - y.a) < 1e-10f;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public static implicit operator Color32(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
        static byte Byte(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360f, s = MathF.Sin(half) / MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        /// <summary>Unity's order: z, then x, then y.</summary>
        public static Quaternion Euler(Vector3 euler) =>
            AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, new Vector3(1f, 0f, 0f)) * AngleAxis(euler.z, new Vector3(0f, 0f, 1f));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        static float scale = 1f;
        public static float timeScale { get => scale; set => Host.Set(ref scale, value, $"game speed {value:0.###}"); }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
    }

    public struct Touch
    {
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        internal static Touch? touch;
        public static int touchCount => touch == null ? 0 : 1;
        /// <summary>
        /// Ignores the index; Unity throws for an index at or past touchCount.
        /// </summary>
        public static Touch GetTouch(int index) => touch.Value;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity writes these to disk, so there they outlast the process.
        /// </summary>
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => saved.GetValueOrDefault(key) is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Save(key, value);
        public static string GetString(string key, string defaultValue = "") => saved.GetValueOrDefault(key) is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Save(key, value);
        public static void DeleteAll() => saved.Clear();

        static void Save(string key, object value)
        {
            if (!Equals(saved.GetValueOrDefault(key), value)) Host.Show($"saved {key} = {value}");
            saved[key] = value;
        }
    }

    public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

    public static class Application
    {
        /// <summary>The language of the machine's UI culture, which LANG sets.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                if (!culture.IsNeutralCulture) culture = culture.Parent;
                return Enum.TryParse(string.Concat(culture.EnglishName.Where(char.IsLetter)), out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>Clears the scene and builds scene 0, the game's one scene, again.</summary>
        public static void LoadLevel(int index) => Host.Load();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"log: {message}");
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    /// <summary>Stand-in only: the Unity player's part, which loads the scene, runs its frames and
    /// hands the scripts the player's touch and the physics' contacts.</summary>
    public static class Host
    {
        /// <summary>Builds scene 0, as the editor laid it out.</summary>
        public static Action Scene0;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static bool loading;

        /// <summary>One frame of that many seconds: Start for new scripts, then FixedUpdate, Update,
        /// the coroutines whose wait has passed in scaled time, and LateUpdate.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake and OnEnable are never sent; Unity calls them when the object loads or is
            // added, before Start.
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            // FixedUpdate runs exactly once per frame, whatever fixedDeltaTime and timeScale are;
            // Unity runs it once per fixedDeltaTime of scaled time, so not at all at timeScale 0
            // and several times in a long frame.
            Each("FixedUpdate");
            Input.touch = null;
            Each("Update");
            foreach (var c in coroutines.ToList())
                if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (Time.time >= c.resumeAt) Step(c);
            Each("LateUpdate");
        }

        /// <summary>A finger moving that far along x during the next frame.</summary>
        public static void Swipe(float x) => Input.touch = new Touch { deltaPosition = new Vector2(x, 0f) };

        /// <summary>Two colliders touch: both objects get OnCollisionEnter.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            a.Send("OnCollisionEnter", new Collision(b));
            b.Send("OnCollisionEnter", new Collision(a));
        }

        /// <summary>An object enters a trigger: both get OnTriggerEnter with the other's collider.</summary>
        public static void Enter(GameObject trigger, GameObject other)
        {
            trigger.Send("OnTriggerEnter", other.GetComponent<Collider>());
            other.Send("OnTriggerEnter", trigger.GetComponent<Collider>());
        }

        internal static void Show(FormattableString line)
        {
            if (!loading) Console.WriteLine(FormattableString.Invariant(line));
        }

        internal static void Set<T>(ref T field, T value, FormattableString line)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            Show(line);
        }

        internal static void Load()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            loading = true;
            Scene0();
            loading = false;
            Show($"scene 0 loaded");
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.routine.MoveNext()) c.resumeAt = Time.time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0f);
            else coroutines.Remove(c);
        }

        internal static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.local = original.transform.local;
            copy.transform.rotation = original.transform.rotation;
            foreach (var c in original.components.Where(c => c is not Transform))
            {
                var clone = (Component)c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in original.transform.children)
            {
                var childCopy = Copy(child.gameObject, map).transform;
                childCopy.parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (var script in Scripts().Where(s => s.started)) Call(script, message);
        }

        /// <summary>Calls the script's method of that name, if it has one, with the value if it takes one.</summary>
        internal static bool Call(MonoBehaviour script, string message, object value = null)
        {
            var m = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from the script propagates out of Frame or Send; Unity logs it and goes
            // on with the other scripts.
            m?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            return m != null;
        }
    }
}

namespace UnityEngine.Advertisements { }
