// Stand-in for the rest of the Unity engine that the scripts use: Vector3, Color, Time, Random, Input,
// Camera, WaitForSeconds, Resources, audio, Animator, colliders and sprites. No renderer, physics or sound
// output: the host reads what the game set.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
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
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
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

        public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
        public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
    }

    public static class Time
    {
        /// <summary>
        /// The frame time is fixed at 0.02 seconds, so every Engine.Frame has the same length,
        /// while Unity's deltaTime is the measured time of the last frame.
        /// </summary>
        public static readonly float deltaTime = 0.02f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Input
    {
        // Set by the host, in screen pixels.
        public static Vector3 mousePosition;
    }

    // One world unit is one pixel.
    public class Camera : Component
    {
        public static Camera main = new Camera();

        /// <summary>
        /// Both conversions return the point unchanged, where Unity's camera applies its projection
        /// and transform.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // The host registers the prefabs; a registered GameObject leaves the scene.
        public static void Register(string path, GameObject asset)
        {
            asset.transform.Detach();
            assets[path] = asset;
        }

        // A registered asset, else Resources/<path>.wav beside the build as an AudioClip, else null.
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset))
                return asset;
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".wav");
            if (!File.Exists(file))
                return null;
            byte[] wav = File.ReadAllBytes(file);
            return new AudioClip { name = Path.GetFileName(path), length = (float)System.BitConverter.ToInt32(wav, 40) / System.BitConverter.ToInt32(wav, 28) };
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        float level = 1;
        bool playing;
        double startedAt;

        public float volume
        {
            get { return level; }
            set { level = System.Math.Clamp(value, 0f, 1f); }
        }

        public bool isPlaying => playing && clip != null && (loop || Engine.now - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Engine.now;
        }

        public void Stop() => playing = false;
    }

    public class Animator : Component
    {
        public string state { get; private set; }

        /// <summary>
        /// Only the state name is recorded and no animation runs, unlike Unity's Animator.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Sprite : Object
    {
    }
}
