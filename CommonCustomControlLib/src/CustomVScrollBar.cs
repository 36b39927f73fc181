using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonCustomControlLib
{
    /// <summary>
    /// Skinned vertical scroll bar. Value runs from Minimum to Maximum - LargeChange + 1 (as a
    /// standard scroll bar); the thumb's height is LargeChange's share of the range, never less
    /// than ThumbSizeRate of the track. The wheel moves SmallChange per notch.
    /// </summary>
    public class CustomVScrollBar : UserControl
    {
        private int _Minimum, _Maximum = 100, _Value, _SmallChange = 1, _LargeChange = 10;
        private bool _ScrollVisible = true;
        private int _DragOffset = -1;

        public event EventHandler ValueChanged;
        public new event ScrollEventHandler Scroll;

        public CustomVScrollBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            MouseWheel += CustomVScrollBar_MouseWheel;
        }

        public Color ChannelColor { get; set; } = Color.Silver;
        public Image UpArrowImage { get; set; }
        public Image DownArrowImage { get; set; }
        public Image ScrollAreaImage { get; set; }
        public Image ThumbTopImage { get; set; }
        public Image ThumbTopSpanImage { get; set; }
        public Image ThumbMiddleImage { get; set; }
        public Image ThumbBottomImage { get; set; }
        public Image ThumbBottomSpanImage { get; set; }
        public Image ThumbShadowImage { get; set; }
        /// <summary>Draws a one-pixel line of grey LineRGB down the left edge.</summary>
        public bool LeftLine { get; set; }
        public int LineRGB { get; set; }
        /// <summary>The thumb's smallest height as a share of the track (0..1).</summary>
        public float ThumbSizeRate { get; set; } = 0.1f;

        /// <summary>The bar's natural width: the scroll-area image's width, else 12.</summary>
        public int ScrollWidth { get { return ScrollAreaImage != null ? ScrollAreaImage.Width : 12; } }

        public bool ScrollVisible { get { return _ScrollVisible; } set { _ScrollVisible = value; Invalidate(); } }
        public int SmallChange { get { return _SmallChange; } set { _SmallChange = Math.Max(0, value); } }
        public int LargeChange { get { return _LargeChange; } set { _LargeChange = Math.Max(1, value); Value = _Value; Invalidate(); } }
        public int Minimum { get { return _Minimum; } set { _Minimum = value; if (_Maximum < value) _Maximum = value; Value = _Value; Invalidate(); } }
        public int Maximum { get { return _Maximum; } set { _Maximum = value; if (_Minimum > value) _Minimum = value; Value = _Value; Invalidate(); } }

        private int MaxValue { get { return Math.Max(_Minimum, _Maximum - _LargeChange + 1); } }

        /// <summary>Clamped to Minimum..Maximum - LargeChange + 1; a change raises ValueChanged.</summary>
        public int Value
        {
            get { return _Value; }
            set
            {
                int v = Math.Max(_Minimum, Math.Min(MaxValue, value));
                if (v == _Value) return;
                _Value = v;
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void CustomVScrollBar_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!Enabled) return;
            int old = _Value;
            Value = _Value - Math.Sign(e.Delta) * _SmallChange * Math.Max(1, Math.Abs(e.Delta) / 120);
            if (old != _Value)
                Scroll?.Invoke(this, new ScrollEventArgs(e.Delta > 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement, old, _Value, ScrollOrientation.VerticalScroll));
        }

        private Rectangle ThumbRect()
        {
            int range = _Maximum - _Minimum + 1;
            int track = Height;
            int h = range <= 0 ? track : (int)Math.Max(track * ThumbSizeRate, (long)track * _LargeChange / range);
            h = Math.Max(4, Math.Min(track, h));
            int span = MaxValue - _Minimum;
            int y = span <= 0 ? 0 : (int)((long)(track - h) * (_Value - _Minimum) / span);
            return new Rectangle(0, y, Width, h);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ScrollAreaImage != null) g.DrawImage(ScrollAreaImage, ClientRectangle);
            else using (SolidBrush b = new SolidBrush(ChannelColor)) g.FillRectangle(b, ClientRectangle);
            if (LeftLine) using (Pen p = new Pen(Color.FromArgb(LineRGB, LineRGB, LineRGB))) g.DrawLine(p, 0, 0, 0, Height);
            if (!_ScrollVisible) return;
            Rectangle t = ThumbRect();
            if (ThumbTopImage != null && ThumbBottomImage != null)
            {
                g.DrawImage(ThumbTopImage, t.X, t.Y, t.Width, ThumbTopImage.Height);
                g.DrawImage(ThumbTopSpanImage ?? ThumbTopImage, t.X, t.Y + ThumbTopImage.Height, t.Width, Math.Max(0, t.Height - ThumbTopImage.Height - ThumbBottomImage.Height));
                g.DrawImage(ThumbBottomImage, t.X, t.Bottom - ThumbBottomImage.Height, t.Width, ThumbBottomImage.Height);
                if (ThumbMiddleImage != null) g.DrawImage(ThumbMiddleImage, t.X + (t.Width - ThumbMiddleImage.Width) / 2, t.Y + (t.Height - ThumbMiddleImage.Height) / 2);
            }
            else g.FillRectangle(Brushes.Gray, t);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled || !_ScrollVisible) return;
            Rectangle t = ThumbRect();
            if (t.Contains(e.Location)) { _DragOffset = e.Y - t.Y; return; }
            int old = _Value;
            Value = e.Y < t.Y ? _Value - _LargeChange : _Value + _LargeChange;
            Scroll?.Invoke(this, new ScrollEventArgs(e.Y < t.Y ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement, old, _Value, ScrollOrientation.VerticalScroll));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_DragOffset < 0) return;
            Rectangle t = ThumbRect();
            int free = Height - t.Height;
            if (free <= 0) return;
            int old = _Value;
            Value = _Minimum + (int)((long)(e.Y - _DragOffset) * (MaxValue - _Minimum) / free);
            if (old != _Value) Scroll?.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbTrack, old, _Value, ScrollOrientation.VerticalScroll));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _DragOffset = -1;
        }
    }
}
