// Part of a plain stand-in of Unity's engine.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
        public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
        public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis = axis.normalized;
            double h = angle * Math.PI / 360.0, s = Math.Sin(h);
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(h));
        }
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public Vector3 eulerAngles
        {
            get
            {
                double X = x, Y = y, Z = z, W = w, n = X * X + Y * Y + Z * Z + W * W;
                if (n < 1E-12) return Vector3.zero;
                double s = 2.0 / n, m12 = s * (Y * Z - W * X);
                if (Math.Abs(m12) >= 0.999999)
                    return new Vector3(Deg(m12 < 0 ? Math.PI / 2 : -Math.PI / 2), Deg(Math.Atan2(s * (W * Y - X * Z), 1 - s * (Y * Y + Z * Z))), 0);
                return new Vector3(Deg(Math.Asin(-m12)), Deg(Math.Atan2(s * (X * Z + W * Y), 1 - s * (X * X + Y * Y))),
                    Deg(Math.Atan2(s * (X * Y + W * Z), 1 - s * (X * X + Z * Z))));
            }
            set => this = Euler(value);
        }
        static float Deg(double rad)
        {
            float d = (float)(rad * 180.0 / Math.PI) % 360f;
            if (d < 0) d += 360f;
            return d >= 360f ? 0f : d;
        }
        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized, r = Vector3.Cross(upwards, f);
            // A zero forward gives identity silently, while Unity also logs that the look rotation
            // viewing vector is zero.
            if (f == Vector3.zero) return identity;
            if (r.sqrMagnitude < 1E-10f) r = Vector3.Cross(Vector3.Cross(f, Vector3.right), f);
            if (r.sqrMagnitude < 1E-10f) r = Vector3.Cross(Vector3.up, f);
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            float tr = r.x + u.y + f.z, s;
            Quaternion q;
            if (tr > 0) { s = Mathf.Sqrt(tr + 1) * 2; q = new Quaternion(u.z - f.y, f.x - r.z, r.y - u.x, s * s / 4); }
            else if (r.x > u.y && r.x > f.z) { s = Mathf.Sqrt(1 + r.x - u.y - f.z) * 2; q = new Quaternion(s * s / 4, u.x + r.y, f.x + r.z, u.z - f.y); }
            else if (u.y > f.z) { s = Mathf.Sqrt(1 + u.y - r.x - f.z) * 2; q = new Quaternion(u.x + r.y, s * s / 4, f.y + u.z, f.x - r.z); }
            else { s = Mathf.Sqrt(1 + f.z - r.x - u.y) * 2; q = new Quaternion(f.x + r.z, f.y + u.z, s * s / 4, r.y - u.x); }
            return q.normalized;
        }
        public Quaternion normalized
        {
            get { float m = Mathf.Sqrt(Dot(this, this)); return m < 1E-20f ? identity : new Quaternion(x / m, y / m, z / m, w / m); }
        }
        static Quaternion Mix(Quaternion a, Quaternion b, float wa, float wb) =>
            new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).normalized;
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            return Mix(a, b, 1 - t, Dot(a, b) < 0 ? -t : t);
        }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float d = Dot(a, b), sg = d < 0 ? -1 : 1;
            d = Math.Abs(d);
            if (d > 0.9995f) return Mix(a, b, 1 - t, sg * t);
            double th = Math.Acos(d), sn = Math.Sin(th);
            return Mix(a, b, (float)(Math.Sin((1 - t) * th) / sn), sg * (float)(Math.Sin(t * th) / sn));
        }
        public static float Angle(Quaternion a, Quaternion b)
        {
            float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
            return d > 0.999999f ? 0f : (float)(Math.Acos(d) * 360.0 / Math.PI);
        }
        public override bool Equals(object o) => o is Quaternion v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z) && w.Equals(v.w);
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
    }
}
