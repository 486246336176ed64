// Stand-in for the Unity engine (a whole engine is not rebuilt): vectors, rotations, rectangles, colours, bounds and rays.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        internal static Vector3 Axis(int i, float v) => new Vector3(i == 0 ? v : 0f, i == 1 ? v : 0f, i == 2 ? v : 0f);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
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

    public struct Quaternion
    {
        public float x, y, z, w;
        private const float Degrees = 180f / MathF.PI;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        internal static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>A zero quaternion means no rotation.</summary>
        internal Quaternion normalized
        {
            get
            {
                float m = MathF.Sqrt(x * x + y * y + z * z + w * w);
                return m == 0f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
            }
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            float m = forward.magnitude;
            if (m == 0f)
                return identity;
            return Euler(new Vector3(-MathF.Asin(forward.y / m) * Degrees, MathF.Atan2(forward.x, forward.z) * Degrees, 0f));
        }

        /// <summary>Turns about z, then x, then y, in degrees.</summary>
        internal static Quaternion Euler(Vector3 e)
        {
            Quaternion About(int axis, float degrees)
            {
                float half = degrees / Degrees / 2f;
                Vector3 v = Vector3.Axis(axis, MathF.Sin(half));
                return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
            }
            return About(1, e.y) * About(0, e.x) * About(2, e.z);
        }

        internal Vector3 eulerAngles
        {
            get
            {
                float pitch = MathF.Asin(Math.Clamp(2f * (w * x - y * z), -1f, 1f));
                float yaw = MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                float roll = MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                float Wrap(float radians) => (radians * Degrees + 360f) % 360f;
                return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
            }
        }

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Unlike Unity, whose Rect.Contains leaves out the right and top edges (x &lt; xMax, y
        /// &lt; yMax), this stub counts a point lying on those edges as inside.
        /// </summary>
        internal bool Contains(Vector3 p) => p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1f, 0f, 0f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f);
        public static Color white => new Color(1f, 1f, 1f);
        public static Color cyan => new Color(0f, 1f, 1f);
        public static Color green => new Color(0f, 1f, 0f);
    }

    public struct Bounds
    {
        private Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            // The stub takes the absolute value of each size component, unlike Unity, which halves
            // the size as given, so there a negative size leaves negative extents.
            extents = new Vector3(MathF.Abs(size.x), MathF.Abs(size.y), MathF.Abs(size.z)) * 0.5f;
        }

        public Vector3 size => extents * 2f;
        internal Vector3 middle => center;
        internal Vector3 min => center - extents;
        internal Vector3 max => center + extents;

        public bool Contains(Vector3 p) => Overlaps(new Bounds(p, Vector3.zero));

        internal bool Overlaps(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y
            && min.z <= o.max.z && max.z >= o.min.z;

        /// <summary>Where a ray from outside the box enters it, with the face's normal.</summary>
        internal bool Hit(Ray ray, out float distance, out Vector3 normal)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (d == 0f)
                {
                    if (o < min[i] || o > max[i])
                        near = float.PositiveInfinity;
                    continue;
                }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    normal = Vector3.Axis(i, -Math.Sign(d));
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near >= 0f && near <= far;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            // A zero direction divides by a zero magnitude here and fills the direction with NaN.
            // Unity normalizes the direction instead and gets the zero vector for such a tiny
            // direction.
            this.direction = direction * (1f / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point, normal;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        /// <summary>
        /// Only "Ignore Raycast" maps to its layer here. Every other name gives -1, even Unity's
        /// built-in layers such as "Default", which Unity maps to 0.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "Ignore Raycast" ? 2 : -1;
    }
}
