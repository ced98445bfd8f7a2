// Stand-in for the engine's value types (Vector2, Vector3, Quaternion, Color, Bounds, Mathf) as the
// game uses them. Quaternion keeps its Euler angles, which is all the game reads back.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Interpolates the stored Euler angles one by one, unlike Unity, which interpolates the
    /// quaternion's four components and normalizes; a turn from 0 to 350 degrees here passes 175 at
    /// t = 0.5 instead of taking the short 10-degree way.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        readonly Vector3 _euler;

        Quaternion(Vector3 euler) { _euler = euler; }

        public static Quaternion identity { get { return new Quaternion(Vector3.zero); } }
        public Vector3 eulerAngles { get { return new Vector3(Wrap(_euler.x), Wrap(_euler.y), Wrap(_euler.z)); } }

        public static Quaternion Euler(float x, float y, float z) { return new Quaternion(new Vector3(x, y, z)); }
        public static Quaternion Euler(Vector3 euler) { return new Quaternion(euler); }
        public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t) { return new Quaternion(Vector3.LerpUnclamped(a._euler, b._euler, t)); }

        static float Wrap(float angle) { angle %= 360f; return angle < 0 ? angle + 360f : angle; }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }
    }
}
