// Stand-in for the game engine (not the engine itself): vectors, rotations, Mathf, Random and Color.
// Left-handed frame, as the engine's: +x right, +y up, +z forward.
using System;
using SN = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        // A vector too short to have a direction stays zero.
        public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        /// <summary>
        /// Exact comparison, component by component; Unity's == instead counts two vectors as equal
        /// when they are less than about 1e-5 apart.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        internal SN.Vector3 N => new SN.Vector3(x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // The same algebra as System.Numerics: a positive angle about +y turns +z toward +x.
        internal SN.Quaternion N => new SN.Quaternion(x, y, z, w);
        internal static Quaternion De(SN.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
        const float Radianes = MathF.PI / 180f;

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        /// <summary>The rotation that turns +z onto forward and keeps +y as near to up as it can.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            // A zero forward gives identity silently here; Unity also returns identity but logs a
            // message.
            if (forward.normalized == Vector3.zero) return identity;
            SN.Vector3 f = SN.Vector3.Normalize(forward.N);
            SN.Vector3 r = SN.Vector3.Normalize(SN.Vector3.Cross(up.N, f));
            SN.Vector3 u = SN.Vector3.Cross(f, r);
            return De(SN.Quaternion.CreateFromRotationMatrix(new SN.Matrix4x4(
                r.X, r.Y, r.Z, 0f, u.X, u.Y, u.Z, 0f, f.X, f.Y, f.Z, 0f, 0f, 0f, 0f, 1f)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => De(SN.Quaternion.Slerp(a.N, b.N, Math.Clamp(t, 0f, 1f)));

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angulo = 2f * MathF.Acos(Math.Min(MathF.Abs(SN.Quaternion.Dot(from.N, to.N)), 1f)) / Radianes;
            return angulo == 0f ? to : De(SN.Quaternion.Slerp(from.N, to.N, Math.Min(1f, maxDegreesDelta / angulo)));
        }

        /// <summary>Degrees in 0..360, applied z first, then x, then y.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * new Vector3(0f, 0f, 1f), r = this * new Vector3(1f, 0f, 0f), u = this * Vector3.up;
                // Facing straight up or down, y and z turn about one axis: z is taken as 0.
                bool vertical = MathF.Abs(f.y) > 0.9999f;
                return new Vector3(Grados(MathF.Asin(Math.Clamp(-f.y, -1f, 1f))),
                    Grados(vertical ? MathF.Atan2(-r.z, r.x) : MathF.Atan2(f.x, f.z)), vertical ? 0f : Grados(MathF.Atan2(r.y, u.y)));
            }
            set { this = De(SN.Quaternion.CreateFromYawPitchRoll(value.y * Radianes, value.x * Radianes, value.z * Radianes)); }
        }

        static float Grados(float radianes) => (radianes / Radianes % 360f + 360f) % 360f;

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            SN.Vector3 r = SN.Vector3.Transform(v.N, q.N);
            return new Vector3(r.X, r.Y, r.Z);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => De(a.N * b.N);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random azar = new System.Random();

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => azar.Next(min, max);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum Space { World, Self }
}
