// Stands in for the game engine (UnityEngine): time, randomness, the phone's input, the log,
// saved values, physics and the components that hold art and sound (nothing is drawn or played).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public static class Time
    {
        /// <summary>
        /// The frame's time in Update, the fixed step in FixedUpdate.
        /// </summary>
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// The physics step.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// Host-side: the seed of every draw from now on.
        /// </summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// max is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>
        /// Both ends can come.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (generator.Next((1 << 24) + 1) / (float)(1 << 24));
        }
    }

    public static class Input
    {
        /// <summary>
        /// Host-side: the phone's tilt and the named axes.
        /// </summary>
        public static Vector3 acceleration;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }

    public static class Debug
    {
        static StreamWriter log;

        /// <summary>
        /// Host-side: the log file that Log appends to; with none, the lines are dropped.
        /// </summary>
        public static void LogTo(string path)
        {
            if (log != null)
            {
                log.Dispose();
            }
            log = path == null ? null : new StreamWriter(path, true) { AutoFlush = true };
        }

        public static void Log(object message)
        {
            if (log != null)
            {
                log.WriteLine(message);
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// Host-side: set by Quit; the host's loop ends on it.
        /// </summary>
        public static bool quitting;

        public static void Quit()
        {
            quitting = true;
        }
    }

    /// <summary>
    /// Values of a type each, kept in a plain file (a line a key: name, i or f, value).
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>
        /// Host-side: reads the values kept in path and keeps them there from now on; with null they
        /// start empty and stay in memory.
        /// </summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path != null && File.Exists(path))
            {
                foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')))
                {
                    values[line[0]] = line[1] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)int.Parse(line[2]);
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file != null)
            {
                File.WriteAllLines(file, values.Select(p => p.Key + (p.Value is float
                    ? "\tf\t" + ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : "\ti\t" + p.Value)));
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Units a second; the physics step moves the transform by it.
        /// </summary>
        public Vector2 velocity;

        /// <summary>
        /// The mass is 1: an impulse adds straight to the velocity.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * Time.deltaTime);
        }
    }

    /// <summary>
    /// A box of size, centred on the object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        /// <summary>
        /// The other object's collider.
        /// </summary>
        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Renderer : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }
}
