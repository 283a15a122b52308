// Stand-in for UnityEngine's Quaternion (Unity 4 API): rotations, Euler angles in degrees, Z-X-Y order.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        /// <summary>
        /// Private here, while Unity exposes kEpsilon as a public constant of the same value.
        /// </summary>
        private const float kEpsilon = 1e-6f;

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

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
            float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
            float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
            float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
            return new Vector3(
                (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
                (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
                (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
        }

        public static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            float hx = x * Mathf.Deg2Rad * 0.5f, hy = y * Mathf.Deg2Rad * 0.5f, hz = z * Mathf.Deg2Rad * 0.5f;
            Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return qy * qx * qz;
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                // Rotation matrix terms (row, column) of M = Ry * Rx * Rz.
                double m01 = 2.0 * ((double)x * y - (double)w * z);
                double m00 = 1.0 - 2.0 * ((double)y * y + (double)z * z);
                double m02 = 2.0 * ((double)x * z + (double)w * y);
                double m10 = 2.0 * ((double)x * y + (double)w * z);
                double m11 = 1.0 - 2.0 * ((double)x * x + (double)z * z);
                double m12 = 2.0 * ((double)y * z - (double)w * x);
                double m22 = 1.0 - 2.0 * ((double)x * x + (double)y * y);
                double ex, ey, ez;
                if (m12 < -0.999999)
                {
                    // Looking straight down: only Y - Z is defined; Z is taken as 0.
                    ex = Math.PI * 0.5;
                    ey = Math.Atan2(m01, m00);
                    ez = 0.0;
                }
                else if (m12 > 0.999999)
                {
                    // Looking straight up: only Y + Z is defined; Z is taken as 0.
                    ex = -Math.PI * 0.5;
                    ey = Math.Atan2(-m01, m00);
                    ez = 0.0;
                }
                else
                {
                    ex = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12)));
                    ey = Math.Atan2(m02, m22);
                    ez = Math.Atan2(m10, m11);
                }
                return new Vector3(PositiveDegrees(ex), PositiveDegrees(ey), PositiveDegrees(ez));
            }
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float mag = axis.magnitude;
            if (mag <= 1e-6f)
            {
                return identity;
            }
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(half) / mag;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
            return dot > 1f - kEpsilon ? 0f : (float)Math.Acos(dot) * 2f * Mathf.Rad2Deg;
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            float mag = forward.magnitude;
            // A zero-length forward gives identity here without the message Unity logs for a zero
            // viewing vector.
            if (mag < 1e-5f)
            {
                return identity;
            }
            Vector3 zAxis = forward / mag;
            Vector3 xAxis = Vector3.Cross(upwards, zAxis);
            float xMag = xAxis.magnitude;
            if (xMag < 1e-5f)
            {
                // Up parallel to forward: Unity turns the forward axis onto the view vector.
                return FromToRotation(Vector3.forward, zAxis);
            }
            xAxis = xAxis / xMag;
            Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
            return FromMatrix(
                xAxis.x, yAxis.x, zAxis.x,
                xAxis.y, yAxis.y, zAxis.y,
                xAxis.z, yAxis.z, zAxis.z);
        }

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            float fromMag = fromDirection.magnitude, toMag = toDirection.magnitude;
            if (fromMag < 1e-5f || toMag < 1e-5f)
            {
                return identity;
            }
            Vector3 from = fromDirection / fromMag, to = toDirection / toMag;
            float e = Vector3.Dot(from, to);
            if (e > 1f - kEpsilon)
            {
                return identity;
            }
            if (e < -1f + kEpsilon)
            {
                // Opposite: two reflections through the coordinate axis least aligned with 'from' (Moller-Hughes).
                Vector3 a = new Vector3(Math.Abs(from.x), Math.Abs(from.y), Math.Abs(from.z));
                Vector3 axis;
                if (a.x < a.y)
                {
                    axis = a.x < a.z ? Vector3.right : Vector3.forward;
                }
                else
                {
                    axis = a.y < a.z ? Vector3.up : Vector3.forward;
                }
                Vector3 u = axis - from, v = axis - to;
                float c1 = 2f / Vector3.Dot(u, u), c2 = 2f / Vector3.Dot(v, v), c3 = c1 * c2 * Vector3.Dot(u, v);
                float[,] m = new float[3, 3];
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        m[i, j] = -c1 * u[i] * u[j] - c2 * v[i] * v[j] + c3 * v[i] * u[j];
                    }
                    m[i, i] += 1f;
                }
                return FromMatrix(m[0, 0], m[0, 1], m[0, 2], m[1, 0], m[1, 1], m[1, 2], m[2, 0], m[2, 1], m[2, 2]);
            }
            Vector3 c = Vector3.Cross(from, to);
            float h = 1f / (1f + e);
            float hvx = h * c.x, hvz = h * c.z, hvxy = hvx * c.y, hvxz = hvx * c.z, hvyz = hvz * c.y;
            return FromMatrix(
                e + hvx * c.x, hvxy - c.z, hvxz + c.y,
                hvxy + c.z, e + h * c.y * c.y, hvyz - c.x,
                hvxz - c.y, hvyz + c.x, e + hvz * c.z);
        }

        public static Quaternion Slerp(Quaternion from, Quaternion to, float t)
        {
            return SlerpUnclamped(from, to, Mathf.Clamp01(t));
        }

        public static Quaternion Lerp(Quaternion from, Quaternion to, float t)
        {
            t = Mathf.Clamp01(t);
            float sign = Dot(from, to) < 0f ? -1f : 1f;
            return Normalize(new Quaternion(
                from.x + t * (sign * to.x - from.x),
                from.y + t * (sign * to.y - from.y),
                from.z + t * (sign * to.z - from.z),
                from.w + t * (sign * to.w - from.w)));
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            if (angle == 0f)
            {
                return to;
            }
            return SlerpUnclamped(from, to, Math.Min(1f, maxDegreesDelta / angle));
        }

        public static Quaternion Normalize(Quaternion q)
        {
            float mag = (float)Math.Sqrt(Dot(q, q));
            if (mag < Mathf.Epsilon)
            {
                return identity;
            }
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }

        // Unity's slerp: shortest path, plain normalized lerp when the two are close.
        private static Quaternion SlerpUnclamped(Quaternion from, Quaternion to, float t)
        {
            float dot = Dot(from, to);
            if (dot < 0f)
            {
                dot = -dot;
                to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
            }
            if (dot < 0.95f)
            {
                double angle = Math.Acos(dot);
                double inv = 1.0 / Math.Sin(angle);
                float st = (float)(Math.Sin(angle * t) * inv);
                float sf = (float)(Math.Sin(angle * (1.0 - t)) * inv);
                return new Quaternion(
                    from.x * sf + to.x * st,
                    from.y * sf + to.y * st,
                    from.z * sf + to.z * st,
                    from.w * sf + to.w * st);
            }
            return Normalize(new Quaternion(
                from.x + t * (to.x - from.x),
                from.y + t * (to.y - from.y),
                from.z + t * (to.z - from.z),
                from.w + t * (to.w - from.w)));
        }

        // Rotation matrix (row, column) to quaternion, Shoemake's method as Unity does it.
        private static Quaternion FromMatrix(
            float m00, float m01, float m02,
            float m10, float m11, float m12,
            float m20, float m21, float m22)
        {
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float root = (float)Math.Sqrt(trace + 1f);
                q.w = 0.5f * root;
                root = 0.5f / root;
                q.x = (m21 - m12) * root;
                q.y = (m02 - m20) * root;
                q.z = (m10 - m01) * root;
            }
            else if (m00 >= m11 && m00 >= m22)
            {
                float root = (float)Math.Sqrt(m00 - m11 - m22 + 1f);
                q.x = 0.5f * root;
                root = 0.5f / root;
                q.w = (m21 - m12) * root;
                q.y = (m10 + m01) * root;
                q.z = (m20 + m02) * root;
            }
            else if (m11 >= m22)
            {
                float root = (float)Math.Sqrt(m11 - m22 - m00 + 1f);
                q.y = 0.5f * root;
                root = 0.5f / root;
                q.w = (m02 - m20) * root;
                q.z = (m21 + m12) * root;
                q.x = (m01 + m10) * root;
            }
            else
            {
                float root = (float)Math.Sqrt(m22 - m00 - m11 + 1f);
                q.z = 0.5f * root;
                root = 0.5f / root;
                q.w = (m10 - m01) * root;
                q.x = (m02 + m20) * root;
                q.y = (m12 + m21) * root;
            }
            return Normalize(q);
        }

        // Radians to degrees in [0, 360); values a hair under 360 become 0.
        private static float PositiveDegrees(double radians)
        {
            double d = radians * (180.0 / Math.PI) % 360.0;
            if (d < 0.0)
            {
                d += 360.0;
            }
            if (d >= 360.0 - 1e-4)
            {
                d = 0.0;
            }
            return (float)d;
        }
    }
}
