// Stand-in for the Unity engine's math types: only the members the game's scripts call.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal Numerics.Vector3 vector => new Numerics.Vector3(x, y, z);
        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => vector.Length();
        public Vector3 normalized => new Vector3(Numerics.Vector3.Normalize(vector));
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.vector + b.vector);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.vector - b.vector);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.vector);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.vector * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            return way.magnitude <= maxDistanceDelta ? target : current + way.normalized * maxDistanceDelta;
        }
        public override string ToString() => string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
    }

    public struct Quaternion
    {
        const float Deg = MathF.PI / 180;
        internal Numerics.Quaternion q;
        Quaternion(Numerics.Quaternion q) { this.q = q; }
        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);
        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public static Quaternion Inverse(Quaternion a) => new Quaternion(Numerics.Quaternion.Inverse(a.q));
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(Numerics.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(Numerics.Vector3.Transform(v.vector, a.q));
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * new Vector3(0, 1, 0);
                return new Vector3(Wrap(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Wrap(MathF.Atan2(f.x, f.z)), Wrap(MathF.Atan2(r.y, u.y)));
            }
        }
        static float Wrap(float radians) => (radians / Deg % 360 + 360) % 360;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        /// <summary>Eases current toward target along the shorter way round, a share of the gap each frame.</summary>
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float gap = ((target - current) % 360 + 540) % 360 - 180;
            // Unlike Unity's spring damper, this moves a fixed share deltaTime / smoothTime of the
            // gap each frame, and currentVelocity gets that step, not a speed per second; a gap of
            // 90 with 0.02 and 0.2 steps 9.
            currentVelocity = gap * Math.Min(1, Time.deltaTime / smoothTime);
            return current + currentVelocity;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}
