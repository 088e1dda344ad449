// 替身：Unity 引擎的值类型与静态服务（Vector、Color、Mathf、Random、Time、Application、Debug、Camera、
// Sprite、TextAsset、Animation、碰撞体与特性）。美术资源只是名字，声音与画面不输出。
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static bool operator ==(Vector3 lhs, Vector3 rhs) { return lhs.x == rhs.x && lhs.y == rhs.y && lhs.z == rhs.z; }
        public static bool operator !=(Vector3 lhs, Vector3 rhs) { return !(lhs == rhs); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public enum FontStyle
    {
        Normal,
        Bold
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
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
            return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        }

        /// <summary>
        /// Unity's value can also return exactly 1, but this one uses NextDouble, so it never
        /// returns 1.
        /// </summary>
        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Time
    {
        internal const float step = 0.05f;
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // The path comes from the PERSISTENT_DATA_PATH environment variable, or else a
                // save folder under the working directory, not Unity's per-platform data folder.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "save") : path;
            }
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject root in Engine.roots)
                {
                    foreach (Camera camera in root.GetComponentsInChildren<Camera>())
                    {
                        // A camera named Main Camera also counts even without the tag, whereas
                        // Unity goes only by the MainCamera tag.
                        if (camera.enabled && (camera.gameObject.tag == "MainCamera" || camera.name == "Main Camera")) return camera;
                    }
                }
                return null;
            }
        }
    }

    // 美术资源缺失：精灵只有名字，是空白占位。
    public sealed class Sprite : Object
    {
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Animation : Behaviour
    {
        public string clip;

        /// <summary>
        /// This only records the name and always returns true, whereas Unity returns false for a
        /// clip it cannot find.
        /// </summary>
        public bool Play(string animation)
        {
            clip = animation;
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f)
        {
            clip = animation;
        }
    }

    public class PolygonCollider2D : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The min and max are thrown away, whereas Unity keeps them as fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
