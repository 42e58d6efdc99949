// Stand-in for Unity's math value types (Vector2, Vector3, Quaternion, Mathf, Color, Rect) and UnityEngine.Random.
using System;
using System.Globalization;

namespace UnityEngine
{
	//-----------------------------------------------------------
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Min(float aA, float aB) => aA < aB ? aA : aB;
		public static int Min(int aA, int aB) => aA < aB ? aA : aB;
		public static float Max(float aA, float aB) => aA > aB ? aA : aB;
		public static float Abs(float aF) => MathF.Abs(aF);
		public static int Abs(int aValue) => Math.Abs(aValue);
		public static float Clamp(float aValue, float aMin, float aMax) => aValue < aMin ? aMin : (aValue > aMax ? aMax : aValue);
		public static int Clamp(int aValue, int aMin, int aMax) => aValue < aMin ? aMin : (aValue > aMax ? aMax : aValue);
		public static float Clamp01(float aValue) => Clamp(aValue, 0f, 1f);
		public static float Lerp(float aA, float aB, float aT) => aA + (aB - aA) * Clamp01(aT);
		public static float Repeat(float aT, float aLength) => Clamp(aT - MathF.Floor(aT / aLength) * aLength, 0f, aLength);
		public static float Ceil(float aF) => MathF.Ceiling(aF);
		public static int CeilToInt(float aF) => (int)MathF.Ceiling(aF);
		public static float Round(float aF) => MathF.Round(aF);
		public static float Sin(float aF) => MathF.Sin(aF);
		public static float Tan(float aF) => MathF.Tan(aF);
		public static float Atan2(float aY, float aX) => MathF.Atan2(aY, aX);
	}

	//-----------------------------------------------------------
	public struct Vector2
	{
		public float x, y;

		public Vector2(float aX, float aY) { x = aX; y = aY; }

		public static Vector2 zero => new Vector2(0f, 0f);

		public static Vector2 Lerp(Vector2 aA, Vector2 aB, float aT) { aT = Mathf.Clamp01(aT); return new Vector2(aA.x + (aB.x - aA.x) * aT, aA.y + (aB.y - aA.y) * aT); }

		public static Vector2 operator +(Vector2 aA, Vector2 aB) => new Vector2(aA.x + aB.x, aA.y + aB.y);
		public static implicit operator Vector2(Vector3 aV) => new Vector2(aV.x, aV.y);
		public static implicit operator Vector3(Vector2 aV) => new Vector3(aV.x, aV.y, 0f);

		public override bool Equals(object aOther) => aOther is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
		public override int GetHashCode() => HashCode.Combine(x, y);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	//-----------------------------------------------------------
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float aX, float aY, float aZ) { x = aX; y = aY; z = aZ; }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }
		public void Normalize() { this = normalized; }

		public static float Dot(Vector3 aA, Vector3 aB) => aA.x * aB.x + aA.y * aB.y + aA.z * aB.z;
		public static Vector3 Cross(Vector3 aA, Vector3 aB) => new Vector3(aA.y * aB.z - aA.z * aB.y, aA.z * aB.x - aA.x * aB.z, aA.x * aB.y - aA.y * aB.x);
		public static float Distance(Vector3 aA, Vector3 aB) => (aA - aB).magnitude;
		public static Vector3 Scale(Vector3 aA, Vector3 aB) => new Vector3(aA.x * aB.x, aA.y * aB.y, aA.z * aB.z);
		public static Vector3 Lerp(Vector3 aA, Vector3 aB, float aT) { aT = Mathf.Clamp01(aT); return new Vector3(aA.x + (aB.x - aA.x) * aT, aA.y + (aB.y - aA.y) * aT, aA.z + (aB.z - aA.z) * aT); }
		public static Vector3 ClampMagnitude(Vector3 aVector, float aMaxLength) => aVector.sqrMagnitude > aMaxLength * aMaxLength ? aVector.normalized * aMaxLength : aVector;

		public static Vector3 operator +(Vector3 aA, Vector3 aB) => new Vector3(aA.x + aB.x, aA.y + aB.y, aA.z + aB.z);
		public static Vector3 operator -(Vector3 aA, Vector3 aB) => new Vector3(aA.x - aB.x, aA.y - aB.y, aA.z - aB.z);
		public static Vector3 operator -(Vector3 aA) => new Vector3(-aA.x, -aA.y, -aA.z);
		public static Vector3 operator *(Vector3 aA, float aD) => new Vector3(aA.x * aD, aA.y * aD, aA.z * aD);
		public static Vector3 operator *(float aD, Vector3 aA) => new Vector3(aA.x * aD, aA.y * aD, aA.z * aD);
		public static Vector3 operator /(Vector3 aA, float aD) => new Vector3(aA.x / aD, aA.y / aD, aA.z / aD);

		public override bool Equals(object aOther) => aOther is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	//-----------------------------------------------------------
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float aX, float aY, float aZ, float aW) { x = aX; y = aY; z = aZ; w = aW; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		// Degrees, Unity's order: about z first, then x, then y (q = qy * qx * qz).
		public static Quaternion Euler(float aX, float aY, float aZ)
		{
			float hx = aX * Mathf.Deg2Rad * 0.5f, hy = aY * Mathf.Deg2Rad * 0.5f, hz = aZ * Mathf.Deg2Rad * 0.5f;
			Quaternion qx = new Quaternion(MathF.Sin(hx), 0f, 0f, MathF.Cos(hx));
			Quaternion qy = new Quaternion(0f, MathF.Sin(hy), 0f, MathF.Cos(hy));
			Quaternion qz = new Quaternion(0f, 0f, MathF.Sin(hz), MathF.Cos(hz));
			return qy * qx * qz;
		}
		public static Quaternion Euler(Vector3 aEuler) => Euler(aEuler.x, aEuler.y, aEuler.z);

		// Inverse of Euler, read from the rotation matrix; each angle in [0, 360).
		public Vector3 eulerAngles
		{
			get
			{
				double sx = Math.Clamp(-2.0 * (y * z - w * x), -1.0, 1.0);
				double ex, ey, ez;
				if (Math.Abs(sx) < 0.999999)
				{
					ex = Math.Asin(sx);
					ey = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
					ez = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
				}
				else
				{
					ex = Math.Sign(sx) * Math.PI * 0.5;
					ey = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
					ez = 0.0;
				}
				return new Vector3(Positive(ex), Positive(ey), Positive(ez));
			}
			set { this = Euler(value); }
		}

		static float Positive(double aRadians)
		{
			float deg = (float)(((aRadians * 180.0 / Math.PI) % 360.0 + 360.0) % 360.0);
			return deg >= 360f ? 0f : deg;
		}

		public static float Dot(Quaternion aA, Quaternion aB) => aA.x * aB.x + aA.y * aB.y + aA.z * aB.z + aA.w * aB.w;
		public static Quaternion Inverse(Quaternion aRotation) => new Quaternion(-aRotation.x, -aRotation.y, -aRotation.z, aRotation.w);

		public static Quaternion AngleAxis(float aAngle, Vector3 aAxis)
		{
			Vector3 n = aAxis.normalized;
			float h = aAngle * Mathf.Deg2Rad * 0.5f, s = MathF.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(h));
		}

		public static float Angle(Quaternion aA, Quaternion aB)
		{
			float d = MathF.Min(MathF.Abs(Dot(aA, aB)), 1f);
			return d > 0.999999f ? 0f : MathF.Acos(d) * 2f * Mathf.Rad2Deg;
		}

		public static Quaternion FromToRotation(Vector3 aFrom, Vector3 aTo)
		{
			Vector3 f = aFrom.normalized, t = aTo.normalized;
			float d = Vector3.Dot(f, t);
			if (d < -0.999999f)
			{
				Vector3 axis = Vector3.Cross(Vector3.right, f);
				if (axis.sqrMagnitude < 1E-06f)
					axis = Vector3.Cross(Vector3.up, f);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(f, t);
			return Norm(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		public static Quaternion LookRotation(Vector3 aForward) => LookRotation(aForward, Vector3.up);
		public static Quaternion LookRotation(Vector3 aForward, Vector3 aUpwards)
		{
			Vector3 fz = aForward.normalized;
			// A zero forward vector silently gives identity in this stub. Unity also returns
			// identity but logs a "Look rotation viewing vector is zero" message.
			if (fz.sqrMagnitude == 0f)
				return identity;
			Vector3 rx = Vector3.Cross(aUpwards, fz);
			if (rx.sqrMagnitude < 1E-10f)
				return FromToRotation(Vector3.forward, fz);
			rx.Normalize();
			Vector3 uy = Vector3.Cross(fz, rx);
			// rotation matrix with columns rx, uy, fz
			float m00 = rx.x, m01 = uy.x, m02 = fz.x, m10 = rx.y, m11 = uy.y, m12 = fz.y, m20 = rx.z, m21 = uy.z, m22 = fz.z;
			float trace = m00 + m11 + m22, s;
			if (trace > 0f)
			{
				s = MathF.Sqrt(trace + 1f) * 2f;
				return Norm(new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s));
			}
			if (m00 > m11 && m00 > m22)
			{
				s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f;
				return Norm(new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s));
			}
			if (m11 > m22)
			{
				s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f;
				return Norm(new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s));
			}
			s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
			return Norm(new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s));
		}

		// Lerp and Slerp clamp t to 0..1 and take the shorter way round.
		public static Quaternion Lerp(Quaternion aA, Quaternion aB, float aT)
		{
			aT = Mathf.Clamp01(aT);
			if (Dot(aA, aB) < 0f)
				aB = new Quaternion(-aB.x, -aB.y, -aB.z, -aB.w);
			return Norm(new Quaternion(aA.x + (aB.x - aA.x) * aT, aA.y + (aB.y - aA.y) * aT, aA.z + (aB.z - aA.z) * aT, aA.w + (aB.w - aA.w) * aT));
		}

		public static Quaternion Slerp(Quaternion aA, Quaternion aB, float aT)
		{
			aT = Mathf.Clamp01(aT);
			float d = Dot(aA, aB);
			if (d < 0f)
			{
				aB = new Quaternion(-aB.x, -aB.y, -aB.z, -aB.w);
				d = -d;
			}
			if (d > 0.9995f)
				return Lerp(aA, aB, aT);
			float theta = MathF.Acos(d), sin = MathF.Sin(theta);
			float wa = MathF.Sin((1f - aT) * theta) / sin, wb = MathF.Sin(aT * theta) / sin;
			return new Quaternion(aA.x * wa + aB.x * wb, aA.y * wa + aB.y * wb, aA.z * wa + aB.z * wb, aA.w * wa + aB.w * wb);
		}

		static Quaternion Norm(Quaternion aQ)
		{
			float m = MathF.Sqrt(Dot(aQ, aQ));
			return m < float.Epsilon ? identity : new Quaternion(aQ.x / m, aQ.y / m, aQ.z / m, aQ.w / m);
		}

		// lhs * rhs: rhs is applied first.
		public static Quaternion operator *(Quaternion aL, Quaternion aR) => new Quaternion(
			aL.w * aR.x + aL.x * aR.w + aL.y * aR.z - aL.z * aR.y,
			aL.w * aR.y + aL.y * aR.w + aL.z * aR.x - aL.x * aR.z,
			aL.w * aR.z + aL.z * aR.w + aL.x * aR.y - aL.y * aR.x,
			aL.w * aR.w - aL.x * aR.x - aL.y * aR.y - aL.z * aR.z);

		public static Vector3 operator *(Quaternion aRotation, Vector3 aPoint)
		{
			Vector3 u = new Vector3(aRotation.x, aRotation.y, aRotation.z);
			Vector3 t = 2f * Vector3.Cross(u, aPoint);
			return aPoint + aRotation.w * t + Vector3.Cross(u, t);
		}

		public override bool Equals(object aOther) => aOther is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}

	//-----------------------------------------------------------
	public struct Color
	{
		public float r, g, b, a;

		public Color(float aR, float aG, float aB, float aA) { r = aR; g = aG; b = aB; a = aA; }
		public Color(float aR, float aG, float aB) { r = aR; g = aG; b = aB; a = 1f; }

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);

		public override bool Equals(object aOther) => aOther is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	//-----------------------------------------------------------
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float aX, float aY, float aWidth, float aHeight) { x = aX; y = aY; width = aWidth; height = aHeight; }

		public Vector2 size => new Vector2(width, height);
	}

	//-----------------------------------------------------------
	public static class Random
	{
		static System.Random s_random = new System.Random();

		// 0..1 inclusive (Next() gives 0..int.MaxValue-1).
		public static float value => (float)(s_random.Next() / (double)(int.MaxValue - 1));

		/// <summary>
		/// If the minimum is above the maximum, System.Random.Next throws
		/// ArgumentOutOfRangeException here. Unity returns a number instead of throwing.
		/// </summary>
		public static int Range(int aMinInclusive, int aMaxExclusive) => s_random.Next(aMinInclusive, aMaxExclusive);
		public static float Range(float aMinInclusive, float aMaxInclusive) => aMinInclusive + (aMaxInclusive - aMinInclusive) * value;

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f)
						return p;
				}
			}
		}
	}
}
