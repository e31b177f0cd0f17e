// Stands in for the Unity engine; it is not the engine. It holds only what src/ calls and what the
// example needs to lay out the scene's objects and run frames. The math is System.Numerics'.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using N = System.Numerics;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static float Distance(Vector2 a, Vector2 b) => N.Vector2.Distance(a, b);

        // Unsigned, in degrees from 0 to 180.
        public static float Angle(Vector2 from, Vector2 to) =>
            MathF.Acos(Math.Clamp(N.Vector2.Dot(N.Vector2.Normalize(from), N.Vector2.Normalize(to)), -1, 1)) * 180 / MathF.PI;

        public static implicit operator N.Vector2(Vector2 v) => new N.Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator -(Vector3 a) => N.Vector3.Negate(a);
        public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);

        public static Vector3 Cross(Vector3 a, Vector3 b) => N.Vector3.Cross(a, b);

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => N.Quaternion.Identity;

        // Degrees, turned in the engine's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);

        public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };

        public override string ToString() => $"({x:F3}, {y:F3}, {z:F3}, {w:F3})";
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Abs(float f) => Math.Abs(f);

        // The shortest difference from current to target, in -180..180.
        public static float DeltaAngle(float current, float target)
        {
            float delta = ((target - current) % 360 + 360) % 360;
            return delta > 180 ? delta - 360 : delta;
        }
    }

    public class Transform
    {
        public GameObject gameObject { get; internal set; }
        public string name => gameObject.name;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // localRotation as Euler degrees in 0..360, the inverse of Quaternion.Euler.
        public Vector3 localEulerAngles
        {
            get
            {
                Quaternion q = localRotation;
                float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1))),
                    Degrees(MathF.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y))),
                    Degrees(MathF.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z))));
            }
        }
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>
        /// Keeps the local position, rotation and scale, so the world pose moves with the new
        /// parent; Unity's SetParent and parent setter keep the world pose instead.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        private N.Matrix4x4 world => N.Matrix4x4.CreateScale(localScale) * N.Matrix4x4.CreateFromQuaternion(localRotation)
            * N.Matrix4x4.CreateTranslation(localPosition) * (parentTransform?.world ?? N.Matrix4x4.Identity);

        public Vector3 position => world.Translation;
        public Quaternion rotation => (N.Quaternion)(parentTransform?.rotation ?? Quaternion.identity) * localRotation;

        /// <summary>
        /// Matches direct children by name only; unlike Unity, a path with slashes finds nothing.
        /// </summary>
        public Transform Find(string childName) => children.Find(child => child.name == childName);

        // Moves the position round the point and turns the rotation with it, both in world space.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            N.Quaternion turn = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * MathF.PI / 180);
            N.Vector3 worldPosition = point + N.Vector3.Transform(position - point, turn);
            N.Quaternion worldRotation = turn * rotation;
            N.Matrix4x4.Invert(parentTransform?.world ?? N.Matrix4x4.Identity, out N.Matrix4x4 toLocal);
            localPosition = N.Vector3.Transform(worldPosition, toLocal);
            localRotation = N.Quaternion.Inverse(parentTransform?.rotation ?? Quaternion.identity) * worldRotation;
        }

        // Turns about the object's own axes.
        public void Rotate(Vector3 eulers) => localRotation = (N.Quaternion)localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        public readonly string name;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        // Null when no object has that name.
        public static GameObject Find(string name) => all.Find(o => o.name == name);

        /// <summary>
        /// Unity calls Awake and OnEnable here at once; this stub calls neither.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { transform = transform };
            Player.behaviours.Add(component);
            return component;
        }
    }

    public class MonoBehaviour
    {
        public Transform transform { get; internal set; }
        internal bool started;

        // Runs the routine up to its first yield at once, as the engine does; the rest, one step a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Player.coroutines.Add(routine);
        }

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    /// <summary>
    /// Unity also has Ended and Canceled; this stub has neither, so a lifted finger simply leaves
    /// Input.touches.
    /// </summary>
    public enum TouchPhase { Began, Moved, Stationary }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    // A phone held upright.
    public static class Screen
    {
        /// <summary>
        /// Fixed to 1080 by 1920 pixels, where Unity reports the actual display.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    // The engine's own loop, which no script calls: the screen's player runs it once a frame.
    public static class Player
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void Clear()
        {
            GameObject.all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            Input.touches = new Touch[0];
            Advertisement.Clear();
        }

        // Each script's Start runs before its first Update; then the UI's events (presses), every
        // Update, each coroutine's next step, and every LateUpdate.
        public static void RunFrame(float seconds, Touch[] touches, Action ui = null)
        {
            Time.deltaTime = seconds;
            Input.touches = touches;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            ui?.Invoke();
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) behaviour.Call("Update");
            coroutines.RemoveAll(routine => !routine.MoveNext());
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) behaviour.Call("LateUpdate");
        }
    }
}
