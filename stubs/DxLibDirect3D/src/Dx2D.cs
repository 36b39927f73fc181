// Stand-in for the D3DX sprite, font and line classes of the maker's Direct3D 9 wrapper. They draw
// with GDI+ onto the device's current render target: a sprite draws a texture's rectangle scaled
// to a size at a position (optionally turned about a centre), a font draws text, a line draws a
// polyline. A sprite batch (Begin .. End) draws into one GDI+ canvas and hands it back at End.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace DxLibDirect3D
{
    public class DxSprite : IDisposable
    {
        private IntPtr m_Ptr;
        private readonly DxDevice m_Device;
        private Surface m_Target;
        private Graphics m_Graphics;
        private SpriteFlags m_Flags;

        public DxSprite(IntPtr device)
        {
            m_Device = Handles.Get<DxDevice>(device);
            if (m_Device == null) return;
            m_Ptr = Handles.Add(this);
            bInit = true;
        }

        public IntPtr PtrOutSprite { get { return m_Ptr; } }
        public bool bInit { get; private set; }

        public void Begin(SpriteFlags flags)
        {
            End();
            m_Flags = flags;
            m_Target = m_Device.RenderTarget;
            m_Graphics = Graphics.FromImage(m_Target.GetBitmap());
            m_Graphics.CompositingMode = (flags & SpriteFlags.AlphaBlend) != 0 ? CompositingMode.SourceOver : CompositingMode.SourceCopy;
        }

        public void End()
        {
            if (m_Graphics == null) return;
            m_Graphics.Dispose();
            m_Graphics = null;
            m_Target.FromBitmap();
            m_Target = null;
        }

        /// <summary>Runs draw inside the batch, or alone on the current render target outside one.</summary>
        internal void Draw(Action<Graphics> draw)
        {
            if (m_Graphics != null)
            {
                draw(m_Graphics);
            }
            else
            {
                m_Device.RenderTarget.Draw(draw);
            }
        }

        public void Draw2D(IntPtr texture, Rectangle source, Size size, Point position, int color)
        {
            Draw2DF(texture, source, size, position, color);
        }

        public void Draw2DF(IntPtr texture, Rectangle source, SizeF size, PointF position, int color)
        {
            Surface tex = Handles.GetSurface(texture);
            if (tex == null) return;
            Draw(g => DrawImage(g, tex, new RectangleF(position, size), source, color));
        }

        /// <summary>As Draw2DF, turned by angle (radians) about centre, an offset from position.</summary>
        public void Draw2DF(IntPtr texture, Rectangle source, SizeF size, PointF position, IntPtr centre, float angle, int color)
        {
            Surface tex = Handles.GetSurface(texture);
            if (tex == null) return;
            float[] c = DxVector3.Of(centre);
            Draw(g =>
            {
                GraphicsState state = g.Save();
                g.TranslateTransform(position.X + c[0], position.Y + c[1]);
                g.RotateTransform((float)(angle * 180 / Math.PI));
                DrawImage(g, tex, new RectangleF(-c[0], -c[1], size.Width, size.Height), source, color);
                g.Restore(state);
            });
        }

        private static void DrawImage(Graphics g, Surface tex, RectangleF dest, Rectangle source, int color)
        {
            lock (tex)
            {
                Bitmap bmp = tex.GetBitmap();
                if (color == -1)
                {
                    g.DrawImage(bmp, dest, source, GraphicsUnit.Pixel);
                    return;
                }
                // The colour modulates the texture, channel by channel.
                Color k = Color.FromArgb(color);
                ColorMatrix cm = new ColorMatrix();
                cm.Matrix00 = k.R / 255f;
                cm.Matrix11 = k.G / 255f;
                cm.Matrix22 = k.B / 255f;
                cm.Matrix33 = k.A / 255f;
                using (ImageAttributes ia = new ImageAttributes())
                {
                    ia.SetColorMatrix(cm);
                    g.DrawImage(bmp, Rectangle.Round(dest), source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel, ia);
                }
            }
        }

        public void Dispose()
        {
            End();
            bInit = false;
            Handles.Remove(ref m_Ptr);
        }
    }

    public class DxFont : IDisposable
    {
        private IntPtr m_Ptr;
        private readonly DxDevice m_Device;
        private Font m_Font;

        public DxFont(IntPtr device, int height, int width, FontWeight weight, int mipLevels, bool italic,
            CharacterSet charSet, Precision precision, FontQuality quality, PitchAndFamily pitchAndFamily, string faceName)
        {
            m_Device = Handles.Get<DxDevice>(device);
            if (m_Device == null) return;
            FontStyle style = (weight >= FontWeight.SemiBold ? FontStyle.Bold : FontStyle.Regular) | (italic ? FontStyle.Italic : FontStyle.Regular);
            m_Font = new Font(string.IsNullOrEmpty(faceName) ? FontFamily.GenericSansSerif.Name : faceName, Math.Max(1, height), style, GraphicsUnit.Pixel);
            m_Ptr = Handles.Add(this);
            bInit = true;
        }

        public IntPtr PtrOutFont { get { return m_Ptr; } }
        public bool bInit { get; private set; }

        /// <summary>Draws text at x, y in colour, inside the sprite's batch when it has one.</summary>
        public void DrawString(IntPtr sprite, string text, int x, int y, int color)
        {
            if (m_Font == null || string.IsNullOrEmpty(text)) return;
            Action<Graphics> draw = g =>
            {
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(color)))
                {
                    g.DrawString(text, m_Font, brush, x, y);
                }
            };
            DxSprite s = Handles.Get<DxSprite>(sprite);
            if (s != null) s.Draw(draw);
            else m_Device.RenderTarget.Draw(draw);
        }

        public void Dispose()
        {
            bInit = false;
            if (m_Font != null) m_Font.Dispose();
            m_Font = null;
            Handles.Remove(ref m_Ptr);
        }
    }

    public class DxLine : IDisposable
    {
        private IntPtr m_Ptr;
        private readonly DxDevice m_Device;

        public DxLine(IntPtr device)
        {
            m_Device = Handles.Get<DxDevice>(device);
            if (m_Device == null) return;
            Width = 1;
            m_Ptr = Handles.Add(this);
            bInit = true;
        }

        public IntPtr PtrOutLine { get { return m_Ptr; } }
        public bool bInit { get; private set; }
        public float Width { get; set; }

        /// <summary>Draws the points as one polyline in colour.</summary>
        public void Draw(DxVector2[] points, int color)
        {
            if (points == null || points.Length < 2) return;
            PointF[] p = new PointF[points.Length];
            for (int i = 0; i < p.Length; i++) p[i] = new PointF(points[i].X, points[i].Y);
            m_Device.RenderTarget.Draw(g =>
            {
                using (Pen pen = new Pen(Color.FromArgb(color), Width))
                {
                    g.DrawLines(pen, p);
                }
            });
        }

        public void Dispose()
        {
            bInit = false;
            Handles.Remove(ref m_Ptr);
        }
    }
}
