// Part of the stand-in for the maker's Direct3D 9 wrapper: a surface (texture level, back buffer,
// render target) keeps its 32-bit ARGB pixels in memory. GDI+ work (sprites, text, lines,
// presenting) goes through a Bitmap copy that is brought up to date only when the pixels change.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DxLibDirect3D
{
    internal sealed class Surface : IDisposable
    {
        internal readonly int Width;
        internal readonly int Height;
        internal readonly Format Format;
        internal IntPtr Bits;
        internal IntPtr Handle;
        private int m_Version;
        private int m_BitmapVersion = -1;
        private Bitmap m_Bitmap;

        internal Surface(int width, int height, Format format)
        {
            Width = Math.Max(1, width);
            Height = Math.Max(1, height);
            Format = format;
            Bits = Marshal.AllocHGlobal(Pitch * Height);
            Fill(0, new Rectangle(0, 0, Width, Height));
            Handle = Handles.Add(this);
        }

        internal int Pitch { get { return Width * 4; } }

        /// <summary>X8 formats have no alpha: their pixels read as opaque.</summary>
        internal bool Opaque { get { return Format != Format.A8R8G8B8; } }

        /// <summary>Marks the pixels as changed behind the Bitmap copy.</summary>
        internal void Touch()
        {
            lock (this) m_Version++;
        }

        internal unsafe void Fill(int argb, Rectangle area)
        {
            area.Intersect(new Rectangle(0, 0, Width, Height));
            for (int y = area.Top; y < area.Bottom; y++)
            {
                int* row = (int*)((byte*)Bits + y * Pitch);
                for (int x = area.Left; x < area.Right; x++) row[x] = argb;
            }
            Touch();
        }

        internal unsafe int Read(int x, int y)
        {
            int c = ((int*)((byte*)Bits + y * Pitch))[x];
            return Opaque ? (c | unchecked((int)0xFF000000)) : c;
        }

        /// <summary>The pixels as a GDI+ Bitmap (not to be disposed by the caller).</summary>
        internal unsafe Bitmap GetBitmap()
        {
            lock (this)
            {
                if (m_Bitmap == null) m_Bitmap = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
                if (m_BitmapVersion != m_Version)
                {
                    BitmapData data = m_Bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    for (int y = 0; y < Height; y++)
                    {
                        int* src = (int*)((byte*)Bits + y * Pitch);
                        int* dst = (int*)((byte*)data.Scan0 + y * data.Stride);
                        for (int x = 0; x < Width; x++) dst[x] = Opaque ? (src[x] | unchecked((int)0xFF000000)) : src[x];
                    }
                    m_Bitmap.UnlockBits(data);
                    m_BitmapVersion = m_Version;
                }
                return m_Bitmap;
            }
        }

        /// <summary>Takes back what GDI+ drew into the Bitmap from GetBitmap.</summary>
        internal unsafe void FromBitmap()
        {
            lock (this)
            {
                if (m_Bitmap == null) return;
                BitmapData data = m_Bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < Height; y++)
                {
                    Buffer.MemoryCopy((byte*)data.Scan0 + y * data.Stride, (byte*)Bits + y * Pitch, Pitch, Pitch);
                }
                m_Bitmap.UnlockBits(data);
                m_Version++;
                // an X8 surface's Bitmap is made again, its pixels read opaque (GDI+ may have left alpha in it)
                m_BitmapVersion = Opaque ? -1 : m_Version;
            }
        }

        /// <summary>Copies an image in, scaled to this surface's size.</summary>
        internal void Load(Image image)
        {
            Bitmap bmp = GetBitmap();
            lock (this)
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    g.DrawImage(image, new Rectangle(0, 0, Width, Height));
                }
                FromBitmap();
            }
        }

        /// <summary>Runs a GDI+ drawing on the pixels and keeps its result.</summary>
        internal void Draw(Action<Graphics> draw)
        {
            lock (this)
            {
                using (Graphics g = Graphics.FromImage(GetBitmap()))
                {
                    draw(g);
                }
                FromBitmap();
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (Handle != IntPtr.Zero) Handles.Remove(ref Handle);
                if (m_Bitmap != null) m_Bitmap.Dispose();
                m_Bitmap = null;
                if (Bits != IntPtr.Zero) Marshal.FreeHGlobal(Bits);
                Bits = IntPtr.Zero;
            }
        }
    }
}
