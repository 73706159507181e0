// Stand-in for Unity (not the engine): the value types and static services that src/ calls,
// plus the few hooks the start (play/) uses to feed input and end the program.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static float Distance(Vector3 a, Vector3 b) =>
            MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        /// <summary>A critically damped spring towards target over one frame; velocity carries over.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            float omega = 2 / MathF.Max(0.0001f, smoothTime), dt = Time.deltaTime, decay = MathF.Exp(-omega * dt);
            float Damp(float from, float to, ref float speed)
            {
                float offset = from - to, push = (speed + omega * offset) * dt;
                speed = (speed - omega * push) * decay;
                return to + (offset + push) * decay;
            }
            return new Vector3(Damp(current.x, target.x, ref velocity.x), Damp(current.y, target.y, ref velocity.y),
                Damp(current.z, target.z, ref velocity.z));
        }

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, distance = MathF.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);

        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>One frame, which is also one physics step, lasts 0.02 s of scaled time.</summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        /// <summary>Host hook: the start holds an axis ("Horizontal", "Vertical") at a value.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public static class Application
    {
        /// <summary>Host hook: set by Quit; the start ends when it sees it.</summary>
        public static bool quitRequested { get; set; }

        public static void Quit() => quitRequested = true;
    }

    /// <summary>The editor's drawing, stood in: each shape is printed.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius) =>
            Console.WriteLine(FormattableString.Invariant($"gizmo: wire sphere at {center} radius {radius} colour {color}"));
    }
}
