// Stand-in for the Unity engine (UnityEngine): only what src/ calls, plus the little that the host in
// example/ needs to run it (Engine: the live objects of the level, the levels, the frame loop with a click;
// GUI.drawn: what the GUI drew). It draws and plays nothing: a GUI call is recorded in screen pixels, an
// AudioSource only says whether it plays, and rotations are not kept (the game is 2D).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity;
    }

    public struct Matrix4x4
    {
        public float m00, m11, m03, m13;
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { m00 = s.x, m11 = s.y, m03 = pos.x, m13 = pos.y };
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Object
    {
        public string name;

        public static void Destroy(Object obj) => Engine.objects.Remove((GameObject)obj);

        // Copies a prefab with copies of its scripts and their field values; the copies wake at once.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in source.components.Where(c => !(c is Transform)))
                copy.Add(component.Clone());
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            this.Add(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => this.components.OfType<Transform>().First();
        public AudioSource audio => this.components.OfType<AudioSource>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);

        public Component AddComponent(Type componentType) => this.Add((Component)Activator.CreateInstance(componentType));

        internal Component Add(Component component)
        {
            component.gameObject = this;
            this.components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => this.gameObject.transform;
        public AudioSource audio => this.gameObject.audio;
        internal Component Clone() => (Component)this.MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class MonoBehaviour : Component
    {
        internal void Send(string message) => this.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(this, null);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() => this.isPlaying = true;
        public void Stop() => this.isPlaying = false;
    }

    public class Texture : Object { }

    public class GUIStyle
    {
        public string name;
    }

    // A blank skin: each style is known by its name alone.
    public class GUISkin : Object
    {
        public GUIStyle GetStyle(string styleName) => new GUIStyle { name = styleName };
    }

    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static readonly List<string> drawn = new List<string>();
        internal static Vector2? click;
        static readonly List<Rect> groups = new List<Rect>();

        public static void BeginGroup(Rect position) => groups.Add(position);
        public static void EndGroup() => groups.RemoveAt(groups.Count - 1);
        public static void DrawTexture(Rect position, Texture image) => Draw("Texture", image.name, "", position);
        public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", style.name, text, position);

        // True when the frame's click lies inside the button; the first button to take it uses it up.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            var r = Draw("Button", style.name, text, position);
            if (!(click is Vector2 c) || c.x < r.x || c.y < r.y || c.x >= r.x + r.width || c.y >= r.y + r.height)
                return false;
            click = null;
            return true;
        }

        // Turns a rect into screen pixels through the open groups and GUI.matrix, and records it.
        static Rect Draw(string kind, string style, string text, Rect r)
        {
            var x = r.x + groups.Sum(g => g.x);
            var y = r.y + groups.Sum(g => g.y);
            r = new Rect(x * matrix.m00 + matrix.m03, y * matrix.m11 + matrix.m13, r.width * matrix.m00, r.height * matrix.m11);
            drawn.Add($"{kind} {style} \"{text}\" at ({r.x}, {r.y}) size {r.width}x{r.height}");
            return r;
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 800;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static void LoadLevel(int index) => LoadLevel(Engine.levels[index]);

        // Ends the current level's objects; the host builds the new one at once.
        public static void LoadLevel(string name)
        {
            Engine.objects.Clear();
            loadedLevelName = name;
            Engine.build(name);
        }
    }

    // What the host drives: the live objects, the levels by index and how to build one, and the frames.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string[] levels;
        public static Action<string> build;
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // Update, LateUpdate, then OnGUI: once for the click's own event, then once to repaint.
        public static void Frame(Vector2? click)
        {
            Send("Update");
            Send("LateUpdate");
            if (click != null)
            {
                GUI.click = click;
                Send("OnGUI");
                GUI.click = null;
            }
            GUI.drawn.Clear();
            Send("OnGUI");
        }

        static void Send(string message)
        {
            foreach (var o in objects.ToArray())
                foreach (var script in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!objects.Contains(o))
                        break;
                    if (started.Add(script))
                        script.Send("Start");
                    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
                    script.Send(message);
                }
        }
    }
}
