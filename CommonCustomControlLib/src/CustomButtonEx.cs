using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonCustomControlLib
{
    /// <summary>
    /// Owner-drawn button painted from image strips of four equal frames (normal, hover, pressed,
    /// disabled). BackgroundImageSet slots 0..2 are the left, centre and right parts of a
    /// stretchable skin; slot 3 is one whole image used when any of the first three is null.
    /// A toggled or selected button shows the pressed frame.
    /// </summary>
    public class CustomButtonEx : Button
    {
        private Image[] _BackgroundImageSet = new Image[4];
        private Color[] _ForeColorSet = new Color[] { Color.Black, Color.Black, Color.Black, Color.Gray };
        private CustomButton.State _ButtonState = CustomButton.State.Normal;
        private bool _ButtonToggled;
        private bool _BtnSelected;
        private Rectangle _TextBounds = Rectangle.Empty;
        private Color _TransparentColor = Color.Empty;
        private string _ToolTipText = "";
        private readonly ToolTip _ToolTip = new ToolTip();

        public CustomButtonEx()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Image[] BackgroundImageSet
        {
            get { return _BackgroundImageSet; }
            set { _BackgroundImageSet = value ?? new Image[4]; Invalidate(); }
        }

        public Color[] ForeColorSet
        {
            get { return _ForeColorSet; }
            set { _ForeColorSet = value; Invalidate(); }
        }

        public CustomButtonStyle Style { get; set; }

        public CustomButton.State ButtonState
        {
            get { return _ButtonState; }
            set { if (_ButtonState != value) { _ButtonState = value; Invalidate(); } }
        }

        /// <summary>When true the mouse and enabled handlers leave ButtonState to the caller.</summary>
        public bool ManualStateChange { get; set; }

        /// <summary>When true every click flips ButtonToggled.</summary>
        public bool ISToggle { get; set; }

        public bool ButtonToggled
        {
            get { return _ButtonToggled; }
            set { if (_ButtonToggled != value) { _ButtonToggled = value; Invalidate(); } }
        }

        /// <summary>The toggle's on state: the same state as ButtonToggled.</summary>
        public bool ToggleON
        {
            get { return ButtonToggled; }
            set { ButtonToggled = value; }
        }

        /// <summary>Marks the button as the chosen one of a group; painted as pressed.</summary>
        public bool BtnSelected
        {
            get { return _BtnSelected; }
            set { if (_BtnSelected != value) { _BtnSelected = value; Invalidate(); } }
        }

        public string ToolTipText
        {
            get { return _ToolTipText; }
            set
            {
                _ToolTipText = value ?? "";
                _ToolTip.SetToolTip(this, _ToolTipText.Length > 0 ? _ToolTipText : null);
            }
        }

        /// <summary>Where the text is drawn; empty centres it in the button.</summary>
        public Rectangle TextBounds
        {
            get { return _TextBounds; }
            set { _TextBounds = value; Invalidate(); }
        }

        public Color TransparentColor
        {
            get { return _TransparentColor; }
            set { _TransparentColor = value; Invalidate(); }
        }

        /// <summary>The frame painted now: pressed while toggled or selected, else the state.</summary>
        private int PaintFrame
        {
            get { return (_ButtonToggled || _BtnSelected) ? (int)CustomButton.State.Pressed : (int)_ButtonState; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (ISToggle)
                ButtonToggled = !ButtonToggled;
            base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!ManualStateChange && Enabled) ButtonState = CustomButton.State.Hover;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (!ManualStateChange && Enabled) ButtonState = CustomButton.State.Normal;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!ManualStateChange && Enabled) ButtonState = CustomButton.State.Pressed;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!ManualStateChange && ButtonState == CustomButton.State.Pressed) ButtonState = CustomButton.State.Hover;
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!ManualStateChange) ButtonState = Enabled ? CustomButton.State.Normal : CustomButton.State.Disabled;
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Width <= 0 || Height <= 0) return;
            using (Bitmap canvas = new Bitmap(Width, Height))
            {
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    if (Parent != null) g.Clear(Parent.BackColor);
                    PaintBackgroundSet(g);
                    PaintText(g);
                }
                if (_TransparentColor != Color.Empty)
                    canvas.MakeTransparent(_TransparentColor);
                e.Graphics.DrawImage(canvas, 0, 0);
            }
        }

        private void PaintBackgroundSet(Graphics g)
        {
            int frame = PaintFrame;
            Image[] set = _BackgroundImageSet;
            if (set.Length >= 3 && set[0] != null && set[1] != null && set[2] != null)
            {
                int lw = set[0].Width / 4, cw = set[1].Width / 4, rw = set[2].Width / 4;
                DrawFrame(g, set[0], new Rectangle(0, 0, lw, Height), frame, lw);
                DrawFrame(g, set[1], new Rectangle(lw, 0, Math.Max(0, Width - lw - rw), Height), frame, cw);
                DrawFrame(g, set[2], new Rectangle(Width - rw, 0, rw, Height), frame, rw);
            }
            else if (set.Length >= 4 && set[3] != null)
            {
                int w = set[3].Width / 4;
                DrawFrame(g, set[3], new Rectangle(0, 0, Width, Height), frame, w);
            }
        }

        internal static void DrawFrame(Graphics g, Image strip, Rectangle dest, int frame, int frameWidth)
        {
            if (frameWidth <= 0 || dest.Width <= 0) return;
            g.DrawImage(strip, dest, new Rectangle(frameWidth * frame, 0, frameWidth, strip.Height), GraphicsUnit.Pixel);
        }

        private void PaintText(Graphics g)
        {
            if (string.IsNullOrEmpty(Text)) return;
            int frame = PaintFrame;
            Color color = (_ForeColorSet != null && frame < _ForeColorSet.Length && _ForeColorSet[frame] != Color.Empty) ? _ForeColorSet[frame] : ForeColor;
            Rectangle bounds = _TextBounds.IsEmpty ? ClientRectangle : _TextBounds;
            TextFormatFlags flags = _TextBounds.IsEmpty ? TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter : TextFormatFlags.Left | TextFormatFlags.Top;
            TextRenderer.DrawText(g, Text, Font, bounds, color, flags | TextFormatFlags.NoPadding);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _ToolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Flat text button: the image button's states and toggling, with BtnClick raised on each
    /// click.
    /// </summary>
    public class CustomTextButtonEx : CustomButtonEx
    {
        public event EventHandler BtnClick;

        public new short Style { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            BtnClick?.Invoke(this, e);
        }
    }
}

namespace CommonCustomControlLib.CustomControls
{
    /// <summary>The image button as the message boxes name it.</summary>
    public class CustomButtonEx : CommonCustomControlLib.CustomButtonEx
    {
    }
}
