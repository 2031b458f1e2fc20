// Stand-in for the Unity engine: the camera's mapping, and renderers, animators and audio that keep
// what the scripts set, for the host to read. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        float WorldHeight => orthographicSize * 2;
        float WorldWidth => WorldHeight * Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / WorldWidth + 0.5f) * Screen.width, ((p.y - c.y) / WorldHeight + 0.5f) * Screen.height, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x / Screen.width - 0.5f) * WorldWidth, c.y + (s.y / Screen.height - 0.5f) * WorldHeight, c.z + s.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount => positions.Length;
        public float startWidth, endWidth;

        public void SetVertexCount(int count) => System.Array.Resize(ref positions, System.Math.Max(0, count));
        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class ParticleSystem : Component { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>The state last asked for by Play.</summary>
        public string state { get; private set; }

        /// <summary>
        /// Animation events that the scene sets: each method is sent to this object once it has been
        /// active that many seconds since it was last switched on.
        /// </summary>
        public readonly List<(float time, string methodName)> events = new List<(float, string)>();
        internal float activeTime;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>Every clip started on this source, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public static class Gizmos
    {
        internal static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
    }
}
