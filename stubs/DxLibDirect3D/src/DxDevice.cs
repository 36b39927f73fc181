// Stand-in for the device class of the maker's Direct3D 9 wrapper. It draws in software into a
// back buffer held in memory: indexed triangle lists of the bound vertex buffer, transformed by
// the world, view and projection matrices and textured from stage 0 (nearest texel, alpha
// blended when AlphaBlendEnable is on). There is no depth test, no lighting and no multi-texture
// blending. Present copies the back buffer onto the device's window with GDI+.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DxLibDirect3D
{
    public class DxDevice : IDisposable
    {
        private IntPtr m_Ptr;
        private IntPtr m_hWnd;
        private Surface m_BackBuffer;
        private Surface m_RenderTarget;
        private IntPtr m_DepthStencil;
        private readonly List<Surface> m_DepthSurfaces = new List<Surface>();
        private readonly IntPtr[] m_Textures = new IntPtr[8];
        private readonly Dictionary<RenderStateType, int> m_RenderStates = new Dictionary<RenderStateType, int>();
        private float[] m_World = Mat.Identity(), m_View = Mat.Identity(), m_Proj = Mat.Identity();
        private IntPtr m_Stream;
        private IntPtr m_Indices;
        private readonly object m_Lock = new object();

        /// <summary>A device on the window hWnd, with a back buffer of the window's client size.</summary>
        public DxDevice(IntPtr hWnd)
        {
            Size size = ClientSize(hWnd);
            CreateBackBuffer(hWnd, size.Width, size.Height);
            m_Ptr = Handles.Add(this);
            bInit = true;
        }

        public IntPtr PtrOutDevice { get { return m_Ptr; } }
        public bool bInit { get; private set; }
        public int nWidth { get; set; }
        public int nHeight { get; set; }

        private static Size ClientSize(IntPtr hWnd)
        {
            Control c = Control.FromHandle(hWnd);
            return c != null ? c.ClientSize : new Size(1, 1);
        }

        private void CreateBackBuffer(IntPtr hWnd, int width, int height)
        {
            lock (m_Lock)
            {
                if (m_BackBuffer != null) m_BackBuffer.Dispose();
                m_hWnd = hWnd;
                Watch(hWnd);
                m_BackBuffer = new Surface(width, height, Format.X8R8G8B8);
                m_RenderTarget = m_BackBuffer;
                nWidth = m_BackBuffer.Width;
                nHeight = m_BackBuffer.Height;
            }
        }

        /// <summary>Moves the device to hWnd with a back buffer of width x height.</summary>
        public ResultCode Reset(IntPtr hWnd, int width, int height)
        {
            if (width <= 0 || height <= 0) return ResultCode.D3DERR_INVALIDCALL;
            CreateBackBuffer(hWnd, width, height);
            return ResultCode.S_OK;
        }

        /// <summary>The back buffer is 32-bit, so only 32-bit formats are supported.</summary>
        public bool CheckDeviceFormat(Format format)
        {
            return format == Format.X8R8G8B8 || format == Format.A8R8G8B8;
        }

        public void BeginScene()
        {
        }

        public void EndScene()
        {
        }

        /// <summary>Fills the render target with the colour a, r, g, b.</summary>
        public void Clear(ClearFlags flags, int a, int r, int g, int b)
        {
            if ((flags & ClearFlags.Target) == 0) return;
            Surface target = m_RenderTarget;
            target.Fill(Color.FromArgb(a & 0xff, r & 0xff, g & 0xff, b & 0xff).ToArgb(), new Rectangle(0, 0, target.Width, target.Height));
        }

        /// <summary>
        /// Copies the source rectangle of the back buffer onto the target rectangle of the window;
        /// an empty rectangle stands for the whole back buffer or the whole window.
        /// </summary>
        public ResultCode Present(Rectangle source, Rectangle target)
        {
            Surface back = m_BackBuffer;
            if (source.IsEmpty) source = new Rectangle(0, 0, back.Width, back.Height);
            if (target.IsEmpty)
            {
                Control c = m_Window;
                target = new Rectangle(Point.Empty, c != null ? c.ClientSize : new Size(back.Width, back.Height));
            }
            lock (m_PresentLock)
            {
                if (m_Window == null) return ResultCode.S_OK;   // the window is gone: nothing to draw on
                using (Graphics g = Graphics.FromHwnd(m_hWnd))
                {
                    lock (back)
                    {
                        g.DrawImage(back.GetBitmap(), target, source, GraphicsUnit.Pixel);
                    }
                }
            }
            return ResultCode.S_OK;
        }

        private readonly object m_PresentLock = new object();
        private Control m_Window;

        /// <summary>
        /// Present draws on hWnd's control until its handle is destroyed: libgdiplus aborts the
        /// process when a window closes under a drawing thread, so the close waits for a drawing
        /// under way, and none follows.
        /// </summary>
        private void Watch(IntPtr hWnd)
        {
            Control window = Control.FromHandle(hWnd);
            lock (m_PresentLock)
            {
                if (window != null && window != m_Window)     // a Reset on the same window keeps its watch
                    window.HandleDestroyed += OnWindowDestroyed;
                m_Window = window;
            }
        }

        private void OnWindowDestroyed(object sender, EventArgs e)
        {
            lock (m_PresentLock) if (m_Window == sender) m_Window = null;
        }

        /// <summary>Copies the back buffer into the texture, scaled to its size.</summary>
        public void GetBackBufferData(IntPtr texture)
        {
            Surface dst = Handles.GetSurface(texture);
            Surface back = m_BackBuffer;
            if (dst == null) return;
            lock (back)
            {
                dst.Load(back.GetBitmap());
            }
        }

        public IntPtr GetRenderTarget(int index)
        {
            return m_RenderTarget.Handle;
        }

        /// <summary>Draws into the surface from now on; a null surface means the back buffer.</summary>
        public void SetRenderTarget(int index, IntPtr surface)
        {
            m_RenderTarget = Handles.GetSurface(surface) ?? m_BackBuffer;
        }

        internal Surface RenderTarget { get { return m_RenderTarget; } }

        public IntPtr CreateDepthStencilSurface(Format format, MultiSampleTypes multiSample, int quality, bool discard)
        {
            Surface s = new Surface(1, 1, format);
            lock (m_Lock) m_DepthSurfaces.Add(s);
            return s.Handle;
        }

        public IntPtr GetDepthStencilSurface()
        {
            return m_DepthStencil;
        }

        public void SetDepthStencilSurface(IntPtr surface)
        {
            m_DepthStencil = surface;
        }

        /// <summary>The viewport: the whole render target.</summary>
        public void GetViewport(IntPtr viewport)
        {
            DxViewport vp = Handles.Get<DxViewport>(viewport);
            if (vp == null) return;
            vp.X = 0;
            vp.Y = 0;
            vp.Width = m_RenderTarget.Width;
            vp.Height = m_RenderTarget.Height;
        }

        public void SetDeviceWorldMatrix(IntPtr m) { m_World = (float[])DxMatrix.Of(m).Clone(); }
        public void SetDeviceViewMatrix(IntPtr m) { m_View = (float[])DxMatrix.Of(m).Clone(); }
        public void SetDeviceProjMatrix(IntPtr m) { m_Proj = (float[])DxMatrix.Of(m).Clone(); }
        public void GetDeviceWorldMatrix(IntPtr m) { Copy(m_World, m); }
        public void GetDeviceViewMatrix(IntPtr m) { Copy(m_View, m); }
        public void GetDeviceProjMatrix(IntPtr m) { Copy(m_Proj, m); }

        private static void Copy(float[] from, IntPtr to)
        {
            DxMatrix x = Handles.Get<DxMatrix>(to);
            if (x != null) x.m = (float[])from.Clone();
        }

        public void SetRenderState(RenderStateType state, int value) { m_RenderStates[state] = value; }
        public void SetRenderState(RenderStateType state, bool value) { m_RenderStates[state] = value ? 1 : 0; }

        public void SetTextureStageState(int stage, TextureStageStateType type, int value)
        {
        }

        public void SetSamplerState(int sampler, SamplerStateType type, int value)
        {
        }

        public void SetMaterial(IntPtr material)
        {
        }

        public void SetLight(int index, IntPtr light)
        {
        }

        public void LightEnable(int index, bool enable)
        {
        }

        public void SetTexture(int stage, IntPtr texture)
        {
            if (stage >= 0 && stage < m_Textures.Length) m_Textures[stage] = texture;
        }

        public void SetStreamSource(IntPtr vertexBuffer, int stride) { m_Stream = vertexBuffer; }

        public void SetFVF(uint fvf)
        {
        }

        public void SetIndices(IntPtr indexBuffer) { m_Indices = indexBuffer; }

        /// <summary>
        /// Draws primitiveCount triangles from the start of the bound index buffer; the indices
        /// address the bound vertex buffer directly, from minIndex over numVertices vertices.
        /// </summary>
        public void DrawIndexedPrimitive(uint minIndex, uint numVertices, uint primitiveCount)
        {
            DxVertexBuffer vb = Handles.Get<DxVertexBuffer>(m_Stream);
            DxIndexBuffer ib = Handles.Get<DxIndexBuffer>(m_Indices);
            if (vb == null || ib == null) return;
            Vertex[] verts = vb.Vertices;
            int[] idx = ib.Indices;
            Surface tex = Handles.GetSurface(m_Textures[0]);
            Surface target = m_RenderTarget;
            int blend;
            bool alpha = m_RenderStates.TryGetValue(RenderStateType.AlphaBlendEnable, out blend) && blend != 0;
            float[] wvp = Mat.Mul(Mat.Mul(m_World, m_View), m_Proj);
            for (int t = 0; t < primitiveCount && t * 3 + 2 < idx.Length; t++)
            {
                int i0 = idx[t * 3], i1 = idx[t * 3 + 1], i2 = idx[t * 3 + 2];
                if (i0 >= verts.Length || i1 >= verts.Length || i2 >= verts.Length) continue;
                Raster.Triangle(target, tex, alpha, wvp, verts[i0], verts[i1], verts[i2]);
            }
            target.Touch();
        }

        public void Dispose()
        {
            lock (m_Lock)
            {
                bInit = false;
                if (m_BackBuffer != null) m_BackBuffer.Dispose();
                m_BackBuffer = null;
                foreach (Surface s in m_DepthSurfaces) s.Dispose();
                m_DepthSurfaces.Clear();
                Handles.Remove(ref m_Ptr);
            }
        }
    }

    /// <summary>Software triangle drawing for the stand-in device.</summary>
    internal static class Raster
    {
        internal static unsafe void Triangle(Surface target, Surface tex, bool alpha, float[] wvp, Vertex a, Vertex b, Vertex c)
        {
            float[] pa = Mat.Transform(new[] { a.X, a.Y, a.Z }, wvp);
            float[] pb = Mat.Transform(new[] { b.X, b.Y, b.Z }, wvp);
            float[] pc = Mat.Transform(new[] { c.X, c.Y, c.Z }, wvp);
            // Triangles reaching behind the eye are skipped rather than clipped.
            if (pa[3] <= 0 || pb[3] <= 0 || pc[3] <= 0) return;
            float w = target.Width, h = target.Height;
            float ax = (pa[0] / pa[3] + 1) * w / 2, ay = (1 - pa[1] / pa[3]) * h / 2;
            float bx = (pb[0] / pb[3] + 1) * w / 2, by = (1 - pb[1] / pb[3]) * h / 2;
            float cx = (pc[0] / pc[3] + 1) * w / 2, cy = (1 - pc[1] / pc[3]) * h / 2;
            float area = (bx - ax) * (cy - ay) - (by - ay) * (cx - ax);
            if (area == 0) return;
            int x0 = Math.Max(0, (int)Math.Floor(Math.Min(ax, Math.Min(bx, cx))));
            int x1 = Math.Min(target.Width - 1, (int)Math.Ceiling(Math.Max(ax, Math.Max(bx, cx))));
            int y0 = Math.Max(0, (int)Math.Floor(Math.Min(ay, Math.Min(by, cy))));
            int y1 = Math.Min(target.Height - 1, (int)Math.Ceiling(Math.Max(ay, Math.Max(by, cy))));
            // Perspective-correct texture coordinates: u/w, v/w and 1/w are interpolated.
            float qa = 1 / pa[3], qb = 1 / pb[3], qc = 1 / pc[3];
            for (int y = y0; y <= y1; y++)
            {
                int* row = (int*)((byte*)target.Bits + y * target.Pitch);
                float py = y + 0.5f;
                for (int x = x0; x <= x1; x++)
                {
                    float px = x + 0.5f;
                    float l0 = ((bx - px) * (cy - py) - (by - py) * (cx - px)) / area;
                    float l1 = ((cx - px) * (ay - py) - (cy - py) * (ax - px)) / area;
                    float l2 = 1 - l0 - l1;
                    if (l0 < 0 || l1 < 0 || l2 < 0) continue;
                    int color;
                    if (tex != null)
                    {
                        float q = l0 * qa + l1 * qb + l2 * qc;
                        float u = (l0 * a.Tu * qa + l1 * b.Tu * qb + l2 * c.Tu * qc) / q;
                        float v = (l0 * a.Tv * qa + l1 * b.Tv * qb + l2 * c.Tv * qc) / q;
                        int tx = Math.Min(tex.Width - 1, Math.Max(0, (int)(u * tex.Width)));
                        int ty = Math.Min(tex.Height - 1, Math.Max(0, (int)(v * tex.Height)));
                        color = tex.Read(tx, ty);
                    }
                    else if (a.HasColor)
                    {
                        color = l0 >= l1 && l0 >= l2 ? a.Color : (l1 >= l2 ? b.Color : c.Color);
                    }
                    else
                    {
                        color = unchecked((int)0xFFFFFFFF);
                    }
                    row[x] = alpha ? Blend(color, row[x]) : color;
                }
            }
        }

        /// <summary>Source over destination by the source's alpha.</summary>
        internal static int Blend(int src, int dst)
        {
            int sa = (src >> 24) & 0xff;
            if (sa == 255) return src;
            if (sa == 0) return dst;
            int r = (((src >> 16) & 0xff) * sa + ((dst >> 16) & 0xff) * (255 - sa)) / 255;
            int g = (((src >> 8) & 0xff) * sa + ((dst >> 8) & 0xff) * (255 - sa)) / 255;
            int b = ((src & 0xff) * sa + (dst & 0xff) * (255 - sa)) / 255;
            int a = sa + ((dst >> 24) & 0xff) * (255 - sa) / 255;
            return (a << 24) | (r << 16) | (g << 8) | b;
        }
    }
}
