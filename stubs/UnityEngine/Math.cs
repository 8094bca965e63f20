// Stand-in for the Unity engine (not Unity's code): vectors, rotations, colours, rects and the random source.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new Vector2(0, 0);
	public static Vector2 one => new Vector2(1, 1);
	public float magnitude => Mathf.Sqrt(x * x + y * y);
	public float sqrMagnitude => x * x + y * y;
	public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : zero; } }
	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
	public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	public override bool Equals(object o) => o is Vector2 v && this == v;
	public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
	public override string ToString() => string.Format("({0:F1}, {1:F1})", x, y);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
	/// <summary>
	/// Any index other than 0 or 1 reads or writes z in this stub, unlike Unity, which throws
	/// IndexOutOfRangeException for an index outside 0 to 2.
	/// </summary>
	public float this[int i] {
		get { return i == 0 ? x : i == 1 ? y : z; }
		set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
	}
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 down => new Vector3(0, -1, 0);
	public static Vector3 left => new Vector3(-1, 0, 0);
	public static Vector3 right => new Vector3(1, 0, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 back => new Vector3(0, 0, -1);
	public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
	public float sqrMagnitude => x * x + y * y + z * z;
	public Vector3 normalized => Normalize(this);
	public void Normalize() { this = Normalize(this); }
	public void Set(float nx, float ny, float nz) { x = nx; y = ny; z = nz; }
	public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	/// <summary>
	/// A plain clamped Lerp in this stub, unlike Unity, whose Slerp turns the direction along an
	/// arc and interpolates the length separately.
	/// </summary>
	public static Vector3 Slerp(Vector3 a, Vector3 b, float t) => Lerp(a, b, t);
	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta) {
		Vector3 d = target - current; float m = d.magnitude;
		return m <= maxDelta || m == 0 ? target : current + d / m * maxDelta;
	}
	public static float Angle(Vector3 a, Vector3 b) {
		float d = Mathf.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
		return d < 1e-15f ? 0 : Mathf.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg;
	}
	public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
	public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime) =>
		SmoothDamp(current, target, ref velocity, smoothTime, float.PositiveInfinity, Time.deltaTime);
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime, float maxSpeed) =>
		SmoothDamp(current, target, ref velocity, smoothTime, maxSpeed, Time.deltaTime);
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime, float maxSpeed, float deltaTime) {
		float vx = velocity.x, vy = velocity.y, vz = velocity.z;
		Vector3 r = new Vector3(Mathf.SmoothDamp(current.x, target.x, ref vx, smoothTime, maxSpeed, deltaTime),
			Mathf.SmoothDamp(current.y, target.y, ref vy, smoothTime, maxSpeed, deltaTime),
			Mathf.SmoothDamp(current.z, target.z, ref vz, smoothTime, maxSpeed, deltaTime));
		velocity = new Vector3(vx, vy, vz);
		return r;
	}
	public override bool Equals(object o) => o is Vector3 v && this == v;
	public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
	public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		float x2 = q.x * 2, y2 = q.y * 2, z2 = q.z * 2;
		float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2, xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
		float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
		return new Vector3((1 - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
			(xy + wz) * v.x + (1 - (xx + zz)) * v.y + (yz - wx) * v.z,
			(xz - wy) * v.x + (yz + wx) * v.y + (1 - (xx + yy)) * v.z);
	}
	public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
	public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
	public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
	public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		axis = axis.normalized; float h = angle * Mathf.Deg2Rad * 0.5f; float s = Mathf.Sin(h);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h));
	}
	// Unity's order: z, then x, then y.
	public static Quaternion Euler(float x, float y, float z) =>
		AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
	public Vector3 eulerAngles {
		get {
			float sinx = 2 * (w * x - y * z);
			float ex = Mathf.Abs(sinx) >= 0.99999f ? Mathf.Sign(sinx) * 90f : Mathf.Asin(sinx) * Mathf.Rad2Deg;
			float ey, ez;
			if (Mathf.Abs(sinx) >= 0.99999f) {
				ey = Mathf.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)) * Mathf.Rad2Deg; ez = 0;
			} else {
				ey = Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
				ez = Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
			}
			return new Vector3(Mathf.Repeat(ex, 360), Mathf.Repeat(ey, 360), Mathf.Repeat(ez, 360));
		}
		set { this = Euler(value); }
	}
	public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
	public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
		if (forward.sqrMagnitude < 1e-10f) return identity;
		Vector3 f = forward.normalized;
		Vector3 r = Vector3.Cross(up, f);
		if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Mathf.Abs(f.y) > 0.9f ? Vector3.forward : Vector3.up, f);
		r = r.normalized; Vector3 u = Vector3.Cross(f, r);
		float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
		float tr = m00 + m11 + m22; Quaternion q;
		if (tr > 0) { float s = Mathf.Sqrt(tr + 1) * 2; q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
		else if (m00 > m11 && m00 > m22) { float s = Mathf.Sqrt(1 + m00 - m11 - m22) * 2; q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
		else if (m11 > m22) { float s = Mathf.Sqrt(1 + m11 - m00 - m22) * 2; q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
		else { float s = Mathf.Sqrt(1 + m22 - m00 - m11) * 2; q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s); }
		return Normalize(q);
	}
	public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
		Vector3 a = from.normalized, b = to.normalized; float d = Vector3.Dot(a, b);
		if (d > 0.999999f) return identity;
		if (d < -0.999999f) { Vector3 ax = Vector3.Cross(Vector3.right, a); if (ax.sqrMagnitude < 1e-6f) ax = Vector3.Cross(Vector3.up, a); return AngleAxis(180, ax); }
		Vector3 c = Vector3.Cross(a, b);
		return Normalize(new Quaternion(c.x, c.y, c.z, 1 + d));
	}
	static Quaternion Normalize(Quaternion q) { float m = Mathf.Sqrt(Dot(q, q)); return m < 1e-10f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m); }
	public static float Angle(Quaternion a, Quaternion b) => Mathf.Acos(Mathf.Min(Mathf.Abs(Dot(a, b)), 1f)) * 2f * Mathf.Rad2Deg;
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
	static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t) {
		if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
		return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
	}
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t); float d = Dot(a, b);
		if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
		if (d > 0.9995f) return LerpUnclamped(a, b, t);
		float th = Mathf.Acos(d), s = Mathf.Sin(th), wa = Mathf.Sin((1 - t) * th) / s, wb = Mathf.Sin(t * th) / s;
		return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
	}
	public override bool Equals(object o) => o is Quaternion q && this == q;
	public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode();
	public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 180f / PI;
	public const float Infinity = float.PositiveInfinity;
	public const float Epsilon = float.Epsilon;
	public static float Abs(float f) => Math.Abs(f);
	public static int Abs(int f) => Math.Abs(f);
	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Tan(float f) => (float)Math.Tan(f);
	public static float Asin(float f) => (float)Math.Asin(f);
	public static float Acos(float f) => (float)Math.Acos(f);
	public static float Atan(float f) => (float)Math.Atan(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Sign(float f) => f >= 0 ? 1f : -1f;
	public static float Floor(float f) => (float)Math.Floor(f);
	public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
	public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
	public static int FloorToInt(float f) => (int)Math.Floor(f);
	public static float Min(float a, float b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Min(int a, int b) => a < b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	// Like Unity, a reversed range is not an error: the min test comes first.
	public static float Clamp(float v, float min, float max) { if (v < min) v = min; else if (v > max) v = max; return v; }
	public static int Clamp(int v, int min, int max) { if (v < min) v = min; else if (v > max) v = max; return v; }
	public static float Clamp01(float v) => Clamp(v, 0, 1);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float MoveTowards(float c, float t, float d) => Abs(t - c) <= d ? t : c + Sign(t - c) * d;
	public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0, length);
	public static float PingPong(float t, float length) { t = Repeat(t, length * 2); return length - Abs(t - length); }
	public static float DeltaAngle(float a, float b) { float d = Repeat(b - a, 360); if (d > 180) d -= 360; return d; }
	public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime) =>
		SmoothDamp(current, target, ref velocity, smoothTime, float.PositiveInfinity, Time.deltaTime);
	public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime, float maxSpeed, float deltaTime) {
		smoothTime = Max(0.0001f, smoothTime);
		float omega = 2f / smoothTime, x = omega * deltaTime, exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		float change = current - target, original = target, maxChange = maxSpeed * smoothTime;
		change = Clamp(change, -maxChange, maxChange); target = current - change;
		float temp = (velocity + omega * change) * deltaTime;
		velocity = (velocity - omega * temp) * exp;
		float output = target + (change + temp) * exp;
		if (original - current > 0 == output > original) { output = original; velocity = (output - original) / Max(deltaTime, 1e-6f); }
		return output;
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1f) { }
	public static Color white => new Color(1, 1, 1, 1);
	public static Color black => new Color(0, 0, 0, 1);
	public static Color red => new Color(1, 0, 0, 1);
	public static Color green => new Color(0, 1, 0, 1);
	public static Color blue => new Color(0, 0, 1, 1);
	public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
	public static Color cyan => new Color(0, 1, 1, 1);
	public static Color magenta => new Color(1, 0, 1, 1);
	public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
	public static Color grey => gray;
	public static Color clear => new Color(0, 0, 0, 0);
	public static Color Lerp(Color a, Color b, float t) { t = Mathf.Clamp01(t); return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
	public static Color operator *(Color c, float f) => new Color(c.r * f, c.g * f, c.b * f, c.a * f);
	public static Color operator *(Color a, Color b) => new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
	public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
	public static Color operator -(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
	public static Color operator /(Color c, float f) => new Color(c.r / f, c.g / f, c.b / f, c.a / f);
	/// <summary>
	/// Exact comparison of the four channels in this stub, unlike Unity, whose Color equality
	/// treats nearly equal colours as equal.
	/// </summary>
	public static bool operator ==(Color a, Color b) => a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
	public static bool operator !=(Color a, Color b) => !(a == b);
	public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	public override bool Equals(object o) => o is Color c && this == c;
	public override int GetHashCode() => r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
	public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public struct Color32 {
	public byte r, g, b, a;
	public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static implicit operator Color32(Color c) => new Color32(To(c.r), To(c.g), To(c.b), To(c.a));
	static byte To(float f) => (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f);
	public override string ToString() => string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	float xMax => x + width;
	float yMax => y + height;
	public Vector2 center => new Vector2(x + width / 2, y + height / 2);
	/// <summary>
	/// Flipped rects with negative width or height still contain points in this stub, unlike Unity,
	/// whose Contains(point) only accepts them when allowInverse is passed as true.
	/// </summary>
	public bool Contains(Vector2 p) => p.x >= Mathf.Min(x, xMax) && p.x < Mathf.Max(x, xMax) && p.y >= Mathf.Min(y, yMax) && p.y < Mathf.Max(y, yMax);
	public bool Contains(Vector3 p) => Contains((Vector2)p);
	public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
	public static bool operator !=(Rect a, Rect b) => !(a == b);
	public override bool Equals(object o) => o is Rect r && this == r;
	public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode();
	public override string ToString() => string.Format("(x:{0:F0}, y:{1:F0}, w:{2:F0}, h:{3:F0})", x, y, width, height);
}

public struct Ray {
	public Vector3 origin;
	Vector3 dir;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
	public Vector3 direction { get => dir; set => dir = value.normalized; }
}

public struct Bounds {
	public Vector3 center, extents;
	public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	public Vector3 size { get => extents * 2; set => extents = value * 0.5f; }
	public Vector3 min => center - extents;
	public Vector3 max => center + extents;
	public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
	public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
	public Vector3 ClosestPoint(Vector3 p) => Vector3.Max(min, Vector3.Min(max, p));
}

public struct Keyframe {
	public float time, value;
	public Keyframe(float time, float value) { this.time = time; this.value = value; }
}

[Serializable]
public class AnimationCurve {
	public Keyframe[] keys;
	public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
	public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
	/// <summary>
	/// Straight lines between keys in this stub, unlike Unity, which interpolates along each key's
	/// tangents.
	/// </summary>
	public float Evaluate(float t) {
		if (keys.Length == 0) return 0;
		if (t <= keys[0].time) return keys[0].value;
		for (int i = 1; i < keys.Length; i++) {
			if (t <= keys[i].time) {
				float u = (t - keys[i - 1].time) / Mathf.Max(keys[i].time - keys[i - 1].time, 1e-6f);
				return Mathf.Lerp(keys[i - 1].value, keys[i].value, u);
			}
		}
		return keys[keys.Length - 1].value;
	}
}

public static class Random {
	/// <summary>
	/// Seeded with 0, so each run draws the same numbers until InitState is called, unlike Unity,
	/// which picks a different seed at startup.
	/// </summary>
	internal static System.Random rng = new System.Random(0);
	public static void InitState(int seed) { rng = new System.Random(seed); }
	public static int seed { set { InitState(value); } }
	/// <summary>
	/// NextDouble never returns 1, so this value lies in [0, 1), unlike Unity, where Random.value
	/// can also be 1.
	/// </summary>
	public static float value => (float)rng.NextDouble();
	// Int range excludes max; float range includes it; reversed bounds are allowed.
	public static int Range(int min, int max) => min == max ? min : min < max ? rng.Next(min, max) : max + 1 + rng.Next(0, min - max);
	public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	public static Vector3 insideUnitSphere { get { Vector3 v; do { v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); } while (v.sqrMagnitude > 1); return v; } }
	public static Vector3 onUnitSphere { get { Vector3 v; do { v = insideUnitSphere; } while (v.sqrMagnitude < 1e-4f); return v.normalized; } }
	public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
}
}
