// Stand-in for the game engine, which is not part of this project: values, time, input, physics, looks,
// sound, UI and scene management, as far as src/ calls them.
using System;
using System.Collections.Generic;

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

        public static Vector3 zero => new Vector3();
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public override string ToString() => $"({Show(x)}, {Show(y)}, {Show(z)})";
        static string Show(float f) => (MathF.Round(f, 2) + 0f).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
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

    /// <summary>Only a turn about z, in degrees: all that a 2D game passes along.</summary>
    public struct Quaternion
    {
        public float angle;
    }

    public static class Time
    {
        /// <summary>One fixed step of 1/60 s, times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys, numbered from 0, unlike the values of Unity's KeyCode.
        /// </summary>
        None, W, A, S, D, E, Space, LeftShift, Escape, UpArrow, LeftArrow, DownArrow, RightArrow
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.held.Contains(key) && !Host.heldBefore.Contains(key);
        /// <summary>
        /// An axis with no value set gives 0, whereas Unity reports an error for an axis missing
        /// from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => Host.Axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message);
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        /// <summary>The host ends the run after this frame.</summary>
        public static void Quit() => Host.HasQuit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// The velocity is only stored: the host never moves a body by it, unlike Unity's physics.
        /// </summary>
        public Vector2 velocity;
    }

    public static class Physics2D
    {
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => Host.Ignore(collider1, collider2);
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Only records the value; nothing is animated.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Host.Sounds.Add((this, clip.name, volumeScale));
            Console.WriteLine("sound: " + clip.name);
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear, StopEmitting
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field: setting it fires no onValueChanged and is not clamped to a range, unlike
        /// Unity's Slider.
        /// </summary>
        public float value;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.Request(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.Request(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
