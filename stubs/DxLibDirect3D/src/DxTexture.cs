// Stand-in for the texture and surface classes of the maker's Direct3D 9 wrapper: a texture keeps
// its pixels in memory (32-bit ARGB), loads image files and in-memory images with GDI+, and hands
// out its pixels through LockRectangle. A texture that cannot be made has PtrOutTexture zero,
// as the wrapper's own does when Direct3D refuses it.
using System;
using System.Drawing;
using System.IO;

namespace DxLibDirect3D
{
    public class DxTexture : IDisposable
    {
        private IntPtr m_Ptr;
        internal Surface Surface;

        /// <summary>A texture from an image file.</summary>
        public DxTexture(IntPtr device, string file)
        {
            try
            {
                // The callers build Windows paths; on Mono the backslashes are taken as separators.
                if (!File.Exists(file)) file = file.Replace('\\', Path.DirectorySeparatorChar);
                using (Image img = Image.FromFile(file))
                {
                    Create(img.Width, img.Height, Format.A8R8G8B8);
                    Surface.Load(img);
                }
            }
            catch (Exception)
            {
                Release();
            }
        }

        /// <summary>A texture from an image file held in memory, scaled to width x height when given.</summary>
        public DxTexture(IntPtr device, byte[] image, int width, int height, int levels, Usage usage, Pool pool)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(image))
                using (Image img = Image.FromStream(ms))
                {
                    Create(width > 0 ? width : img.Width, height > 0 ? height : img.Height, Format.A8R8G8B8);
                    Surface.Load(img);
                }
            }
            catch (Exception)
            {
                Release();
            }
        }

        /// <summary>An empty texture; only 32-bit formats are made.</summary>
        public DxTexture(IntPtr device, int width, int height, int levels, Usage usage, Format format, Pool pool)
        {
            if ((format == Format.A8R8G8B8 || format == Format.X8R8G8B8) && width > 0 && height > 0)
            {
                Create(width, height, format);
            }
        }

        private void Create(int width, int height, Format format)
        {
            Surface = new Surface(width, height, format);
            m_Ptr = Handles.Add(this);
        }

        public IntPtr PtrOutTexture { get { return m_Ptr; } }
        public int nWidth { get { return Surface != null ? Surface.Width : 0; } }
        public int nHeight { get { return Surface != null ? Surface.Height : 0; } }

        /// <summary>The pixels of level 0 and their row pitch in bytes.</summary>
        public IntPtr LockRectangle(int level, LockFlags flags, out int pitch)
        {
            if (Surface == null || level != 0)
            {
                pitch = 0;
                return IntPtr.Zero;
            }
            pitch = Surface.Pitch;
            return Surface.Bits;
        }

        /// <summary>Ends the lock: what was written becomes the texture's content.</summary>
        public void UnlockRectangle(int level)
        {
            if (Surface != null) Surface.Touch();
        }

        /// <summary>The surface of level 0, for SetRenderTarget.</summary>
        public IntPtr GetSurface(int level)
        {
            return Surface != null && level == 0 ? Surface.Handle : IntPtr.Zero;
        }

        private void Release()
        {
            if (Surface != null) Surface.Dispose();
            Surface = null;
            Handles.Remove(ref m_Ptr);
        }

        public void Dispose()
        {
            Release();
        }
    }

    /// <summary>
    /// Holds a surface pointer taken from a texture or the device (render target, depth stencil).
    /// Disposing it lets go of the pointer; the surface stays with its owner.
    /// </summary>
    public class DxSurface : IDisposable
    {
        public DxSurface(IntPtr device)
        {
        }

        public IntPtr PtrOutTexture { get; set; }

        public void Dispose()
        {
            PtrOutTexture = IntPtr.Zero;
        }
    }
}
