// Stand-in of Unity's Quaternion: rotation math (Euler order Z, X, Y as Unity).
using System;

namespace UnityEngine {
	public struct Quaternion {
		public const float kEpsilon = 1E-06f;
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles {
			get { return ToEuler(this); }
			set { this = Euler(value); }
		}

		public void Set(float newX, float newY, float newZ, float newW) { x = newX; y = newY; z = newZ; w = newW; }
		// Unity 4's ToEulerAngles: radians.
		public static Vector3 ToEulerAngles(Quaternion rotation) { return ToEuler(rotation) * Mathf.Deg2Rad; }
		public Vector3 ToEulerAngles() { return ToEulerAngles(this); }

		public static Quaternion Euler(float x, float y, float z) {
			float rx = x * Mathf.Deg2Rad * 0.5f, ry = y * Mathf.Deg2Rad * 0.5f, rz = z * Mathf.Deg2Rad * 0.5f;
			Quaternion qx = new Quaternion((float)Math.Sin(rx), 0f, 0f, (float)Math.Cos(rx));
			Quaternion qy = new Quaternion(0f, (float)Math.Sin(ry), 0f, (float)Math.Cos(ry));
			Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(rz), (float)Math.Cos(rz));
			return qy * qx * qz;
		}
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		static Vector3 ToEuler(Quaternion q) {
			float sinX = 2f * (q.w * q.x - q.y * q.z);
			float ex, ey, ez;
			if (Math.Abs(sinX) >= 0.99999f) {
				ex = (float)(Math.PI / 2) * Math.Sign(sinX);
				ey = (float)Math.Atan2(2f * (q.w * q.y - q.x * q.z), 1f - 2f * (q.y * q.y + q.z * q.z));
				ez = 0f;
			} else {
				ex = (float)Math.Asin(sinX);
				ey = (float)Math.Atan2(2f * (q.w * q.y + q.x * q.z), 1f - 2f * (q.x * q.x + q.y * q.y));
				ez = (float)Math.Atan2(2f * (q.w * q.z + q.x * q.y), 1f - 2f * (q.x * q.x + q.z * q.z));
			}
			return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
		}
		static float Wrap(float a) { a %= 360f; if (a < 0f) a += 360f; if (a > 359.9995f) a = 0f; return a; }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}
		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			// A zero forward gives identity in this stub without the warning Unity logs.
			if (f.sqrMagnitude < kEpsilon) return identity;
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			if (r.sqrMagnitude < kEpsilon) r = Vector3.right;
			Vector3 u = Vector3.Cross(f, r);
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f) {
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize(q);
		}
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
			Vector3 a = fromDirection.normalized, b = toDirection.normalized;
			float d = Vector3.Dot(a, b);
			if (d > 0.999999f) return identity;
			if (d < -0.999999f) {
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.sqrMagnitude < kEpsilon) axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
		}
		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Quaternion Inverse(Quaternion q) {
			float n = Dot(q, q);
			if (n < kEpsilon) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}
		static Quaternion Normalize(Quaternion q) {
			float m = (float)Math.Sqrt(Dot(q, q));
			if (m < kEpsilon) return identity;
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
		public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t) {
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}

		public static Quaternion operator *(Quaternion l, Quaternion r) {
			return new Quaternion(l.w * r.x + l.x * r.w + l.y * r.z - l.z * r.y,
				l.w * r.y + l.y * r.w + l.z * r.x - l.x * r.z,
				l.w * r.z + l.z * r.w + l.x * r.y - l.y * r.x,
				l.w * r.w - l.x * r.x - l.y * r.y - l.z * r.z);
		}
		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			float num = rotation.x * 2f, num2 = rotation.y * 2f, num3 = rotation.z * 2f;
			float num4 = rotation.x * num, num5 = rotation.y * num2, num6 = rotation.z * num3;
			float num7 = rotation.x * num2, num8 = rotation.x * num3, num9 = rotation.y * num3;
			float num10 = rotation.w * num, num11 = rotation.w * num2, num12 = rotation.w * num3;
			Vector3 result;
			result.x = (1f - (num5 + num6)) * point.x + (num7 - num12) * point.y + (num8 + num11) * point.z;
			result.y = (num7 + num12) * point.x + (1f - (num4 + num6)) * point.y + (num9 - num10) * point.z;
			result.z = (num8 - num11) * point.x + (num9 + num10) * point.y + (1f - (num4 + num5)) * point.z;
			return result;
		}
		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public override bool Equals(object other) { return other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
