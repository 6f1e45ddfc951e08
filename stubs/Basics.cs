// Stand-in for UnityEngine's small types (Vector2, Vector3, Color, Time, Mathf, Random, Debug,
// Input, Application, WaitForSeconds, AsyncOperation and the attributes): only the members that
// src/ and example/ call, as shared/DESIGN.md describes. It is not Unity.
using System;
using System.Collections.Generic;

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

        public static Vector2 up => new Vector2(0f, 1f);

        public static Vector2 operator +(Vector2 first, Vector2 second) => new Vector2(first.x + second.x, first.y + second.y);
        public static Vector2 operator *(Vector2 vector, float scale) => new Vector2(vector.x * scale, vector.y * scale);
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

        public static Vector3 operator +(Vector3 first, Vector3 second) => new Vector3(first.x + second.x, first.y + second.y, first.z + second.z);
        public static Vector3 operator -(Vector3 first, Vector3 second) => new Vector3(first.x - second.x, first.y - second.y, first.z - second.z);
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
    }

    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        private static readonly System.Random Source = new();

        /// <summary>
        /// Both ends included.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + Source.Next(1000001) / 1000000f * (maxInclusive - minInclusive);

        public static int Range(int minInclusive, int maxExclusive) => Source.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> Axes = new();
        internal static readonly HashSet<string> Pressed = new();

        public static float GetAxisRaw(string axisName) => Axes.GetValueOrDefault(axisName);

        public static bool GetButtonDown(string buttonName) => Pressed.Contains(buttonName);
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the host ends its loop.
        /// </summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) => _seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0f;
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class SpaceAttribute : Attribute
    {
    }

    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent, Type requiredComponent2 = null)
        {
        }
    }
}
