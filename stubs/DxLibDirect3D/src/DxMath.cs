// Stand-in for the D3DX math classes of the maker's Direct3D 9 wrapper: matrices, vectors, a
// quaternion, a plane and a viewport, each reachable by the pointer the wrapper hands out
// (PtrOutMatrix, PtrOutVector, ...). The formulas are D3DX's, row vectors times matrices,
// left-handed.
using System;
using System.Drawing;

namespace DxLibDirect3D
{
    public class DxMatrix : IDisposable
    {
        internal float[] m = Mat.Identity();
        private IntPtr m_Ptr;

        public DxMatrix()
        {
            m_Ptr = Handles.Add(this);
        }

        public IntPtr PtrOutMatrix { get { return m_Ptr; } }

        public float M11 { get { return m[0]; } set { m[0] = value; } }
        public float M12 { get { return m[1]; } set { m[1] = value; } }
        public float M13 { get { return m[2]; } set { m[2] = value; } }
        public float M21 { get { return m[4]; } set { m[4] = value; } }
        public float M22 { get { return m[5]; } set { m[5] = value; } }
        public float M23 { get { return m[6]; } set { m[6] = value; } }
        public float M31 { get { return m[8]; } set { m[8] = value; } }
        public float M32 { get { return m[9]; } set { m[9] = value; } }
        public float M33 { get { return m[10]; } set { m[10] = value; } }
        public float M41 { get { return m[12]; } set { m[12] = value; } }
        public float M42 { get { return m[13]; } set { m[13] = value; } }
        public float M43 { get { return m[14]; } set { m[14] = value; } }
        public float M44 { get { return m[15]; } set { m[15] = value; } }

        internal static float[] Of(IntPtr p)
        {
            DxMatrix x = Handles.Get<DxMatrix>(p);
            return x != null ? x.m : Mat.Identity();
        }

        public void Translation(float x, float y, float z)
        {
            m = Mat.Identity();
            m[12] = x; m[13] = y; m[14] = z;
        }

        public void Scaling(float x, float y, float z)
        {
            m = Mat.Identity();
            m[0] = x; m[5] = y; m[10] = z;
        }

        public void RotationX(float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            m = Mat.Identity();
            m[5] = c; m[6] = s; m[9] = -s; m[10] = c;
        }

        public void RotationY(float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            m = Mat.Identity();
            m[0] = c; m[2] = -s; m[8] = s; m[10] = c;
        }

        /// <summary>This = a * b.</summary>
        public void Multiply(IntPtr a, IntPtr b)
        {
            m = Mat.Mul(Of(a), Of(b));
        }

        /// <summary>This = the inverse of the matrix at p (identity when it has none).</summary>
        public void Inverse(float determinant, IntPtr p)
        {
            m = Mat.Invert(Of(p)) ?? Mat.Identity();
        }

        public void LookAtLH(IntPtr eye, IntPtr at, IntPtr up)
        {
            float[] e = DxVector3.Of(eye), a = DxVector3.Of(at), u = DxVector3.Of(up);
            float[] z = Vec.Normalize(Vec.Sub(a, e));
            float[] x = Vec.Normalize(Vec.Cross(u, z));
            float[] y = Vec.Cross(z, x);
            m = new float[] {
                x[0], y[0], z[0], 0,
                x[1], y[1], z[1], 0,
                x[2], y[2], z[2], 0,
                -Vec.Dot(x, e), -Vec.Dot(y, e), -Vec.Dot(z, e), 1 };
        }

        public void PerspectivLH(float fovY, float aspect, float zn, float zf)
        {
            float ys = (float)(1.0 / Math.Tan(fovY / 2)), xs = ys / aspect;
            m = new float[] { xs, 0, 0, 0, 0, ys, 0, 0, 0, 0, zf / (zf - zn), 1, 0, 0, -zn * zf / (zf - zn), 0 };
        }

        public void OrthoLH(float w, float h, float zn, float zf)
        {
            m = new float[] { 2 / w, 0, 0, 0, 0, 2 / h, 0, 0, 0, 0, 1 / (zf - zn), 0, 0, 0, zn / (zn - zf), 1 };
        }

        public void RotationQuaternion(IntPtr q)
        {
            float[] r = DxQuaternion.Of(q);
            float x = r[0], y = r[1], z = r[2], w = r[3];
            m = new float[] {
                1 - 2 * (y * y + z * z), 2 * (x * y + z * w), 2 * (x * z - y * w), 0,
                2 * (x * y - z * w), 1 - 2 * (x * x + z * z), 2 * (y * z + x * w), 0,
                2 * (x * z + y * w), 2 * (y * z - x * w), 1 - 2 * (x * x + y * y), 0,
                0, 0, 0, 1 };
        }

        public void Dispose()
        {
            Handles.Remove(ref m_Ptr);
        }
    }

    public class DxVector2 : IDisposable
    {
        private IntPtr m_Ptr;

        public DxVector2() : this(0, 0) { }

        public DxVector2(float x, float y)
        {
            X = x;
            Y = y;
            m_Ptr = Handles.Add(this);
        }

        public float X { get; set; }
        public float Y { get; set; }
        public IntPtr PtrOutVector { get { return m_Ptr; } }

        public void Dispose()
        {
            Handles.Remove(ref m_Ptr);
        }
    }

    public class DxVector3 : IDisposable
    {
        internal float[] v = new float[3];
        private IntPtr m_Ptr;

        public DxVector3() : this(0, 0, 0) { }

        public DxVector3(float x, float y, float z)
        {
            v[0] = x; v[1] = y; v[2] = z;
            m_Ptr = Handles.Add(this);
        }

        public float X { get { return v[0]; } set { v[0] = value; } }
        public float Y { get { return v[1]; } set { v[1] = value; } }
        public float Z { get { return v[2]; } set { v[2] = value; } }
        public IntPtr PtrOutVector { get { return m_Ptr; } }

        /// <summary>The vector at p as x, y, z; a 2D vector gets z = 0.</summary>
        internal static float[] Of(IntPtr p)
        {
            DxVector3 a = Handles.Get<DxVector3>(p);
            if (a != null) return (float[])a.v.Clone();
            DxVector2 b = Handles.Get<DxVector2>(p);
            return b != null ? new float[] { b.X, b.Y, 0 } : new float[3];
        }

        public void Plus(IntPtr a, IntPtr b) { v = Vec.Add(Of(a), Of(b)); }

        public void Multipy(IntPtr a, float s) { v = Vec.Scale(Of(a), s); }

        public void Cross(IntPtr a, IntPtr b) { v = Vec.Cross(Of(a), Of(b)); }

        public void Normalize(IntPtr a) { v = Vec.Normalize(Of(a)); }

        public void Lerp(IntPtr a, IntPtr b, float s) { v = Vec.Add(Of(a), Vec.Scale(Vec.Sub(Of(b), Of(a)), s)); }

        /// <summary>This = a transformed by the matrix at m and divided by w.</summary>
        public void TransformCoordinate(IntPtr a, IntPtr m) { v = Mat.TransformCoord(Of(a), DxMatrix.Of(m)); }

        /// <summary>This screen point (x, y pixels, z depth) back to object space.</summary>
        public void Unproject(IntPtr viewport, IntPtr proj, IntPtr view, IntPtr world)
        {
            DxViewport vp = Handles.Get<DxViewport>(viewport) ?? new DxViewport();
            float[] inv = Mat.Invert(Mat.Mul(Mat.Mul(DxMatrix.Of(world), DxMatrix.Of(view)), DxMatrix.Of(proj))) ?? Mat.Identity();
            float[] ndc = {
                (v[0] - vp.X) * 2f / Math.Max(1, vp.Width) - 1f,
                1f - (v[1] - vp.Y) * 2f / Math.Max(1, vp.Height),
                (v[2] - vp.MinZ) / (vp.MaxZ - vp.MinZ) };
            v = Mat.TransformCoord(ndc, inv);
        }

        public void Dispose()
        {
            Handles.Remove(ref m_Ptr);
        }
    }

    public class DxQuaternion : IDisposable
    {
        internal float[] q = { 0, 0, 0, 1 };
        private IntPtr m_Ptr;

        public DxQuaternion()
        {
            m_Ptr = Handles.Add(this);
        }

        public IntPtr PtrOutQuaternion { get { return m_Ptr; } }

        internal static float[] Of(IntPtr p)
        {
            DxQuaternion x = Handles.Get<DxQuaternion>(p);
            return x != null ? (float[])x.q.Clone() : new float[] { 0, 0, 0, 1 };
        }

        /// <summary>This = the rotation of the matrix at p.</summary>
        public void RotationMatrix(IntPtr p)
        {
            float[] m = DxMatrix.Of(p);
            float m11 = m[0], m12 = m[1], m13 = m[2], m21 = m[4], m22 = m[5], m23 = m[6], m31 = m[8], m32 = m[9], m33 = m[10];
            float tr = m11 + m22 + m33;
            if (tr > 0)
            {
                float s = (float)Math.Sqrt(tr + 1) * 2;
                q = new float[] { (m23 - m32) / s, (m31 - m13) / s, (m12 - m21) / s, s / 4 };
            }
            else if (m11 >= m22 && m11 >= m33)
            {
                float s = (float)Math.Sqrt(1 + m11 - m22 - m33) * 2;
                q = new float[] { s / 4, (m12 + m21) / s, (m13 + m31) / s, (m23 - m32) / s };
            }
            else if (m22 > m33)
            {
                float s = (float)Math.Sqrt(1 + m22 - m11 - m33) * 2;
                q = new float[] { (m21 + m12) / s, s / 4, (m32 + m23) / s, (m31 - m13) / s };
            }
            else
            {
                float s = (float)Math.Sqrt(1 + m33 - m11 - m22) * 2;
                q = new float[] { (m31 + m13) / s, (m32 + m23) / s, s / 4, (m12 - m21) / s };
            }
        }

        /// <summary>This = the spherical interpolation from a to b at t.</summary>
        public void Slerp(IntPtr a, IntPtr b, float t)
        {
            float[] p = Of(a), r = Of(b);
            float cos = p[0] * r[0] + p[1] * r[1] + p[2] * r[2] + p[3] * r[3];
            if (cos < 0) { cos = -cos; for (int i = 0; i < 4; i++) r[i] = -r[i]; }
            float s0 = 1 - t, s1 = t;
            if (cos < 0.9999f)
            {
                double ang = Math.Acos(cos), sin = Math.Sin(ang);
                s0 = (float)(Math.Sin((1 - t) * ang) / sin);
                s1 = (float)(Math.Sin(t * ang) / sin);
            }
            q = new float[] { s0 * p[0] + s1 * r[0], s0 * p[1] + s1 * r[1], s0 * p[2] + s1 * r[2], s0 * p[3] + s1 * r[3] };
        }

        public void Dispose()
        {
            Handles.Remove(ref m_Ptr);
        }
    }

    public class DxPlane : IDisposable
    {
        private float[] n = { 0, 1, 0 };
        private float d;

        /// <summary>The plane through three points.</summary>
        public void Set(DxVector3 a, DxVector3 b, DxVector3 c)
        {
            n = Vec.Normalize(Vec.Cross(Vec.Sub(b.v, a.v), Vec.Sub(c.v, a.v)));
            d = -Vec.Dot(n, a.v);
        }

        /// <summary>Where the line through p1 and p2 meets the plane, into result; false when parallel.</summary>
        public bool IntersectLine(IntPtr p1, IntPtr p2, IntPtr result)
        {
            float[] a = DxVector3.Of(p1), dir = Vec.Sub(DxVector3.Of(p2), a);
            float den = Vec.Dot(n, dir);
            if (den == 0) return false;
            float t = -(Vec.Dot(n, a) + d) / den;
            DxVector3 r = Handles.Get<DxVector3>(result);
            if (r != null) r.v = Vec.Add(a, Vec.Scale(dir, t));
            return true;
        }

        public void Dispose()
        {
        }
    }

    public class DxViewport : IDisposable
    {
        private IntPtr m_Ptr;

        public DxViewport()
        {
            MaxZ = 1;
            m_Ptr = Handles.Add(this);
        }

        public IntPtr PtrOutViewport { get { return m_Ptr; } }
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        internal float MinZ;
        internal float MaxZ;

        public void Dispose()
        {
            Handles.Remove(ref m_Ptr);
        }
    }

    internal static class Vec
    {
        internal static float[] Add(float[] a, float[] b) { return new[] { a[0] + b[0], a[1] + b[1], a[2] + b[2] }; }
        internal static float[] Sub(float[] a, float[] b) { return new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] }; }
        internal static float[] Scale(float[] a, float s) { return new[] { a[0] * s, a[1] * s, a[2] * s }; }
        internal static float Dot(float[] a, float[] b) { return a[0] * b[0] + a[1] * b[1] + a[2] * b[2]; }
        internal static float[] Cross(float[] a, float[] b) { return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] }; }

        internal static float[] Normalize(float[] a)
        {
            float l = (float)Math.Sqrt(Dot(a, a));
            return l == 0 ? new float[3] : Scale(a, 1 / l);
        }
    }

    internal static class Mat
    {
        internal static float[] Identity() { return new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }; }

        internal static float[] Mul(float[] a, float[] b)
        {
            float[] r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i * 4 + j] = a[i * 4] * b[j] + a[i * 4 + 1] * b[4 + j] + a[i * 4 + 2] * b[8 + j] + a[i * 4 + 3] * b[12 + j];
            return r;
        }

        /// <summary>(x, y, z, 1) times m, as x, y, z, w.</summary>
        internal static float[] Transform(float[] v, float[] m)
        {
            float[] r = new float[4];
            for (int j = 0; j < 4; j++) r[j] = v[0] * m[j] + v[1] * m[4 + j] + v[2] * m[8 + j] + m[12 + j];
            return r;
        }

        internal static float[] TransformCoord(float[] v, float[] m)
        {
            float[] r = Transform(v, m);
            float w = r[3] == 0 ? 1 : r[3];
            return new[] { r[0] / w, r[1] / w, r[2] / w };
        }

        /// <summary>The inverse by Gauss-Jordan elimination; null when singular.</summary>
        internal static float[] Invert(float[] m)
        {
            double[,] a = new double[4, 8];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++) a[i, j] = m[i * 4 + j];
                a[i, 4 + i] = 1;
            }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                if (Math.Abs(a[p, c]) < 1e-12) return null;
                for (int j = 0; j < 8; j++) { double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t; }
                double d = a[c, c];
                for (int j = 0; j < 8; j++) a[c, j] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == c || a[r, c] == 0) continue;
                    double f = a[r, c];
                    for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j];
                }
            }
            float[] res = new float[16];
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) res[i * 4 + j] = (float)a[i, 4 + j];
            return res;
        }
    }
}
