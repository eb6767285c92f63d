// Stand-in for the Unity engine's value types (vectors, colours, rects, curves, random numbers),
// written from the scripts' calls: only what they use, with Unity's arithmetic.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static float Angle(Vector2 from, Vector2 to)
		{
			float d = from.magnitude * to.magnitude;
			if (d < 1e-15f) return 0;
			return (float)(Math.Acos(Mathf.Clamp((from.x * to.x + from.y * to.y) / d, -1, 1)) * Mathf.Rad2Deg);
		}
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		/// <summary>
		/// Any index other than 0 or 1 reads and writes z here, while Unity throws an
		/// IndexOutOfRangeException for any index outside 0 to 2.
		/// </summary>
		public float this[int i]
		{
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
		internal N.Vector3 N { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Vector4 one { get { return new Vector4(1, 1, 1, 1); } }
		public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
		public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		internal Quaternion(N.Quaternion q) { this.q = q; }
		// Unity turns around z, then x, then y
		public static Quaternion Euler(Vector3 e)
		{
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad));
		}
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
		public Vector3 eulerAngles
		{
			get
			{
				N.Matrix4x4 m = N.Matrix4x4.CreateFromQuaternion(q);
				float s = Mathf.Clamp(-m.M32, -1, 1), x, y, z;
				x = (float)Math.Asin(s);
				if (Math.Abs(s) < 0.99999f)
				{
					y = (float)Math.Atan2(m.M31, m.M33);
					z = (float)Math.Atan2(m.M12, m.M22);
				}
				else
				{
					y = (float)Math.Atan2(-m.M13, m.M11);
					z = 0;
				}
				return new Vector3(Wrap(x * Mathf.Rad2Deg), Wrap(y * Mathf.Rad2Deg), Wrap(z * Mathf.Rad2Deg));
			}
		}
		static float Wrap(float a)
		{
			// Angles are rounded to four decimals before wrapping, unlike Unity, which does not
			// round. For example, 359.99999 rounds to 360, and 360 % 360 gives 0, where Unity
			// would keep the angle just below 360.
			a = (float)Math.Round(a, 4) % 360;
			return a < 0 ? a + 360 : a;
		}
		public static Quaternion Inverse(Quaternion a) { return new Quaternion(N.Quaternion.Inverse(a.q)); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(N.Quaternion.Concatenate(b.q, a.q)); }
		public static Vector3 operator *(Quaternion a, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.N, a.q)); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.9215686f, 0.01568628f, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		/// <summary>
		/// Channels are compared exactly here, while Unity's Color equality allows a tiny
		/// tolerance. Colours that differ only by float rounding are therefore unequal in this
		/// stub.
		/// </summary>
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public bool Contains(Vector3 p) { return Contains((Vector2)p); }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds o)
		{
			return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static implicit operator int(LayerMask m) { return m.value; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int f) { return Math.Abs(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so this stub never returns max itself. Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public enum WrapMode { Default = 0, Loop = 2, PingPong = 4 }

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_keys = new Keyframe[0];
		public WrapMode preWrapMode, postWrapMode;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys
		{
			get { return (Keyframe[])m_keys.Clone(); }
			set { m_keys = (Keyframe[])value.Clone(); Array.Sort(m_keys, (a, b) => a.time.CompareTo(b.time)); }
		}
		// Hermite between keys, clamped outside them
		public float Evaluate(float t)
		{
			// preWrapMode and postWrapMode are never read, so a Loop or PingPong curve still
			// clamps to its end keys here. Unity repeats or mirrors such a curve outside its keys.
			if (m_keys.Length == 0) return 0;
			if (t <= m_keys[0].time) return m_keys[0].value;
			Keyframe last = m_keys[m_keys.Length - 1];
			if (t >= last.time) return last.value;
			int i = 1;
			while (m_keys[i].time < t) i++;
			Keyframe k0 = m_keys[i - 1], k1 = m_keys[i];
			float dt = k1.time - k0.time, s = (t - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * dt * k0.outTangent
				+ (-2 * s3 + 3 * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
		}
	}
}
