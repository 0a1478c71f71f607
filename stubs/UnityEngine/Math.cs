// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion), which can't be had
// here: the members src/ calls, with the arithmetic handed to System.Numerics.
using System;
using N = System.Numerics;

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

        public float magnitude
        {
            get { return new N.Vector2(x, y).Length(); }
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public float magnitude
        {
            get { return ((N.Vector3)this).Length(); }
        }

        // Too short a vector normalizes to zero, as in the engine.
        public Vector3 normalized
        {
            get { return magnitude > 1e-5f ? (Vector3)N.Vector3.Normalize(this) : zero; }
        }

        public void Normalize()
        {
            this = normalized;
        }

        public static float Magnitude(Vector3 v)
        {
            return v.magnitude;
        }

        public static Vector3 Normalize(Vector3 v)
        {
            return v.normalized;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return (N.Vector3)a + (N.Vector3)b;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return (N.Vector3)a - (N.Vector3)b;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return (N.Vector3)a * d;
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return (N.Vector3)a * d;
        }

        public static implicit operator N.Vector3(Vector3 v)
        {
            return new N.Vector3(v.x, v.y, v.z);
        }

        public static implicit operator Vector3(N.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        /// <summary>
        /// Rotates z degrees about the z axis, then x about the x axis, then y about the y axis.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = MathF.PI / 180f;
            return N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad);
        }

        /// <summary>
        /// The angles Euler takes, each from 0 to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                float sx = Math.Clamp(2 * (w * x - y * z), -1f, 1f);
                float ex = MathF.Asin(sx);
                float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(float radians)
        {
            float d = radians * 180f / MathF.PI % 360f;
            return d < 0 ? d + 360f : d + 0f; // + 0 turns -0 into 0
        }

        /// <summary>
        /// The rotation that turns the z axis to forward, keeping the y axis up.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            // The engine logs a zero vector and keeps no turn.
            if (forward.magnitude < 1e-5f)
            {
                return identity;
            }
            N.Vector3 f = N.Vector3.Normalize(forward);
            // A forward straight up or down makes this cross product zero and its normalization
            // NaN, so this stub returns a rotation of NaNs, while Unity still returns a usable
            // rotation for that direction.
            N.Vector3 right = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
            N.Vector3 up = N.Vector3.Cross(f, right);
            return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
                right.X, right.Y, right.Z, 0,
                up.X, up.Y, up.Z, 0,
                f.X, f.Y, f.Z, 0,
                0, 0, 0, 1));
        }

        /// <summary>
        /// Turns from toward to by at most maxDegreesDelta.
        /// </summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float dot = Math.Min(Math.Abs(N.Quaternion.Dot(from, to)), 1f);
            float angle = MathF.Acos(dot) * 2f * 180f / MathF.PI;
            if (angle < 1e-3f)
            {
                return to;
            }
            return N.Quaternion.Slerp(from, to, Math.Min(1f, maxDegreesDelta / angle));
        }

        internal Quaternion Inverse()
        {
            return N.Quaternion.Inverse(this);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return (N.Quaternion)a * (N.Quaternion)b;
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            return N.Vector3.Transform(v, q);
        }

        public static implicit operator N.Quaternion(Quaternion q)
        {
            return new N.Quaternion(q.x, q.y, q.z, q.w);
        }

        public static implicit operator Quaternion(N.Quaternion q)
        {
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }
    }
}
