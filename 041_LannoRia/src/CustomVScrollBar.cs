/*
 * Implements a vertical scroll bar whose track and thumb are painted from assigned images. Each
 * image is a horizontal strip of four equal frames, chosen by hover, press and disabled state.
 * Value is clamped to Minimum through Maximum when set, and a change passes a cancelable
 * ValueChanging before ValueChanged fires. Thumb height comes from ThumbSizeRate, and its top is a
 * linear map of Value onto the free track height. Clicks above or below the thumb, wheel notches
 * and thumb drags all end by setting Value. While a drag is active, painting uses the stored drag
 * position instead.
 */
namespace LannoRia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    [Designer(typeof(ScrollBarControlDesigner))]
    public class CustomVScrollBar : UserControl
    {
        private int _Minimum = 0;
        private int _Value = 0;
        private Image _ThumbTopImage;
        private Image _ThumbTopSpanImage;
        private Image _ThumbBottomImage;
        private Image _ThumbBottomSpanImage;
        private Image _ThumbMiddleImage;
        private Image _ScrollAreaImage;
        /// <summary>
        /// _BackState and _ThumbState pick the track and thumb frames: 0 idle, 1 pointer over, 2
        /// pressed. Frame 3 is substituted while the control is disabled, and _ThumbState 2 also
        /// marks an active drag.
        /// </summary>
        private int _BackState = 0;
        private int _ThumbState = 0;
        /// <summary>
        /// Drag anchors recorded on mouse down: the pointer Y, the Value and the thumb top. Moves
        /// are computed from these anchors rather than step by step, so rounding does not
        /// accumulate.
        /// </summary>
        private int _DownY = 0;
        private int _DownValue = 0;
        private int _DownTop = 0;
        /// <summary>
        /// Thumb top drawn during a drag; it follows the pointer pixel for pixel instead of the
        /// rounded Value.
        /// </summary>
        private int _MoveTop = 0;

        public event CancelEventHandler ValueChanging;

        public event EventHandler ValueChanged;
        //Thumb
        private bool _ScrollVisible = true;
        [Category("Behavior"), DefaultValue(false), Description("ScrollVisible"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public bool ScrollVisible
        {
            get
            {
                return _ScrollVisible;
            }
            set
            {
                if (_ScrollVisible == value)
                {
                    return;
                }
                _ScrollVisible = value;
                this.Invalidate();
            }
        }
        private float _ThumbSizeRate = 1.0f;
        //Thumb高度占总轨道高度的比例,取值范围0-1之间
        [Category("Behavior"), DefaultValue(false), Description("ThumbSizeRate"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public float ThumbSizeRate
        {
            get
            {
                return _ThumbSizeRate;
            }
            set
            {
                if (_ThumbSizeRate == value)
                {
                    return;
                }
                // Anything outside the open range 0 to 1, including exactly 0, becomes 1, which
                // makes the thumb fill the whole track. The equality test above compares the raw
                // value, before this clamp.
                _ThumbSizeRate = value > 0 && value < 1? value : 1;
                this.Invalidate();
            }
        }
        //滚动区域
        private int _SmallChange = 1;
        /// <summary>
        /// 最小滚动量
        /// </summary>
        [Category("Behavior"), DefaultValue(false), Description("SmallChange"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public int SmallChange
        {
            get
            {
                return _SmallChange;
            }
            set
            {
                if (_SmallChange == value)
                {
                    return;
                }
                // Values below 1 become 1, so each step from a click or wheel notch moves at least
                // one unit.
                _SmallChange = value > 1 ? value : 1;
                this.Invalidate();
            }
        }
        private int _Maximum = 100;
        [Category("Behavior"), DefaultValue(false), Description("Minimum"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public int Minimum
        {
            get
            {
                return _Minimum;
            }
            set
            {
                int iValue = value;
                // Minimum may not exceed Maximum. The current Value is not re-clamped here; it
                // only comes back into range the next time it is set.
                if (iValue > _Maximum)
                {
                    iValue = _Maximum;
                }
                if (_Minimum != iValue)
                {
                    _Minimum = iValue;
                    this.Invalidate();
                }

            }
        }
        [Category("Behavior"), DefaultValue(false), Description("Maximum"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public int Maximum
        {
            get
            {
                return _Maximum;
            }
            set
            {
                int iValue = value;
                // Maximum may not drop below Minimum; as with Minimum, Value is left as it is.
                if (iValue < _Minimum)
                {
                    iValue = _Minimum;
                }
                if (_Maximum != iValue)
                {
                    _Maximum = iValue;
                    this.Invalidate();
                }

            }
        }
        [Category("Behavior"), DefaultValue(false), Description("Value"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public int Value
        {
            get
            {
                return _Value;
            }
            set
            {
                int iValue = value;
                if (iValue < _Minimum)
                {
                    iValue = _Minimum;
                }
                if (iValue > _Maximum)
                {
                    iValue = _Maximum;
                }
                // Events fire only for a real change after clamping, so a value that clamps to the
                // current one does nothing.
                if (_Value != iValue)
                {
                    CancelEventArgs e = new CancelEventArgs();
                    if (this.ValueChanging != null)
                    {
                        this.ValueChanging(this, e);
                    }
                    // A handler that sets Cancel keeps the old value and suppresses ValueChanged.
                    // Refresh repaints synchronously, so the thumb is already redrawn when
                    // ValueChanged runs.
                    if (!e.Cancel)
                    {
                        _Value = iValue;
                        this.Refresh();
                        if (ValueChanged != null)
                        {
                            ValueChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }


        [DefaultValue(false), Description("Background Graphic"), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), Category("Skin")]
        public Image ScrollAreaImage
        {
            get
            {
                return _ScrollAreaImage;
            }
            set
            {
                // The image setters do not repaint; a new image shows at the next paint.
                _ScrollAreaImage = value;
            }
        }
        [DefaultValue(false), Description("Up Arrow Graphic"), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), Category("Skin")]
        public Image ThumbTopImage
        {
            get
            {
                return _ThumbTopImage;
            }
            set
            {
                _ThumbTopImage = value;
            }
        }
        [DefaultValue(false), Description("Up Arrow Graphic"), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), Category("Skin")]
        public Image ThumbTopSpanImage
        {
            get
            {
                return _ThumbTopSpanImage;
            }
            set
            {
                _ThumbTopSpanImage = value;
            }
        }
        [DefaultValue(false), Description("Down Arrow Graphic"), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), Category("Skin")]
        public Image ThumbBottomImage
        {
            get
            {
                return _ThumbBottomImage;
            }
            set
            {
                _ThumbBottomImage = value;
            }
        }
        [DefaultValue(false), Description("Down Arrow Graphic"), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), Category("Skin")]
        public Image ThumbBottomSpanImage
        {
            get
            {
                return _ThumbBottomSpanImage;
            }
            set
            {
                _ThumbBottomSpanImage = value;
            }
        }
        [DefaultValue(false), Description("Scroll Center Graphic"), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), Category("Skin")]
        public Image ThumbMiddleImage
        {
            get
            {
                return _ThumbMiddleImage;
            }
            set
            {
                _ThumbMiddleImage = value;
            }
        }
        /// <summary>
        /// Smallest allowed thumb height: the top and bottom cap heights added together, with a
        /// missing image counting as 0.
        /// </summary>
        private int GetMinScrollHeight()
        {
            return (_ThumbTopImage == null ? 0 : _ThumbTopImage.Height) + (_ThumbBottomImage == null ? 0 : _ThumbBottomImage.Height);
        }
        private int GetThumbTop()
        {
            int thumbHeight = GetThumbHeight();
            int top = 0;
            // With an empty range the thumb stays at the top. Otherwise Value maps linearly onto
            // the free height and is rounded. Example: Height 200, thumb 50, range 0 to 100 and
            // Value 40 give 150 × 40 / 100 + 0.5 = 60.5, so the top is 60.
            if (_Maximum - _Minimum > 0)
            {
                top = (int)((this.Height - thumbHeight) * (_Value - _Minimum) / (float)(_Maximum - _Minimum) + 0.5f);
                if (top + thumbHeight > this.Height)
                {
                    top = this.Height - thumbHeight;
                }
            }
            return top;
        }
        private int GetThumbHeight()
        {
            // A rounded share of the control height, raised to the cap minimum. Height 200 with
            // rate 0.25 gives 50; rate 1 gives 200, which leaves no free track.
            int thumbHeight = (int)(this.Height * _ThumbSizeRate + 0.5f);
            int minSrollHeight = GetMinScrollHeight();
            if (thumbHeight < minSrollHeight)
            {
                thumbHeight = minSrollHeight;
            }
            return thumbHeight;
        }
        private int GetMousePosition()
        {
            // Hit-tests the current cursor position, not an event's coordinates. It returns -1
            // above the thumb, 0 on it (including its bottom pixel row) and 1 below it.
            Point pt = this.PointToClient(Cursor.Position);
            int top = GetThumbTop();
            int height = GetThumbHeight();
            if (pt.Y < top)
            {
                return -1;
            }
            if (pt.Y <= top + height)
            {
                return 0;
            }
            return 1;
        }
        private void DrawScroll(Graphics g, int nThumbTop, int nThumbHeight)
        {
            // Nothing is painted, not even the track, unless all six images are set.
            if (ScrollAreaImage == null || ThumbTopImage == null
                || ThumbTopSpanImage == null || ThumbMiddleImage == null
                || ThumbBottomSpanImage == null || ThumbBottomImage == null)
            {
                return;
            }
            // Nearest-neighbor sampling repeats source pixels when spans are stretched, so they
            // are not blurred and frame edges pick up no pixels from the neighboring frame.
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

            // One frame is a quarter of each image's width. A frame's left edge is the state index
            // times that width, with frame 3 forced while disabled.
            int back_x_width = ScrollAreaImage.Width / 4;
            int thumb_top_x_width = ThumbTopImage.Width / 4;
            int thumb_top_span_x_width = ThumbTopSpanImage.Width / 4;
            int thumb_middle_x_width = ThumbMiddleImage.Width / 4;
            int thumb_bottom_span_x_width = ThumbBottomSpanImage.Width / 4;
            int thumb_bottom_x_width = ThumbBottomImage.Width / 4;

            int back_x_left = (Enabled? _BackState : 3) * back_x_width;
            int thumb_top_x_left = (Enabled ? _ThumbState : 3) * thumb_top_x_width;
            int thumb_top_span_x_left = (Enabled ? _ThumbState : 3) * thumb_top_span_x_width;
            int thumb_middle_x_left = (Enabled ? _ThumbState : 3) * thumb_middle_x_width;
            int thumb_bottom_span_x_left = (Enabled ? _ThumbState : 3) * thumb_bottom_span_x_width;
            int thumb_bottom_x_left = (Enabled ? _ThumbState : 3) * thumb_bottom_x_width;

            // The track frame is stretched over the full control height. Both track and thumb are
            // drawn one frame wide starting at x = 0.
            CommonFunc.DrawImage(g, ScrollAreaImage, 0, 0, back_x_width, this.Height, back_x_left, 0, back_x_width, ScrollAreaImage.Height);
            // The thumb is skipped when ScrollVisible is off or when the control is shorter than
            // the two caps.
            if (_ScrollVisible && this.Height >= GetMinScrollHeight())
            {
                int top = nThumbTop;
                // The height left after the caps and the middle piece is split between the two
                // spans, with the lower span taking any odd pixel. Example: thumb 51, caps 5 and 5
                // and middle 8 leave 33, so the spans are 16 above and 17 below the middle.
                int len = (nThumbHeight - (ThumbTopImage.Height + ThumbMiddleImage.Height + ThumbBottomImage.Height)) / 2;
                int len2 = nThumbHeight - (ThumbTopImage.Height + ThumbMiddleImage.Height + ThumbBottomImage.Height + len);

                CommonFunc.DrawImage(g, ThumbTopImage, 0, top, thumb_top_x_width, ThumbTopImage.Height, thumb_top_x_left, 0, thumb_top_x_width, ThumbTopImage.Height);
                top += ThumbTopImage.Height;
                CommonFunc.DrawImage(g, ThumbTopSpanImage, 0, top, thumb_top_span_x_width, len, thumb_top_span_x_left, 0, thumb_top_span_x_width, ThumbTopSpanImage.Height);
                top += len;
                CommonFunc.DrawImage(g, ThumbMiddleImage, 0, top, thumb_middle_x_width, ThumbMiddleImage.Height, thumb_middle_x_left, 0, thumb_middle_x_width, ThumbMiddleImage.Height);
                top += ThumbMiddleImage.Height;
                CommonFunc.DrawImage(g, ThumbBottomSpanImage, 0, top, thumb_bottom_span_x_width, len2, thumb_bottom_span_x_left, 0, thumb_bottom_span_x_width, ThumbBottomSpanImage.Height);
                top += len2;
                CommonFunc.DrawImage(g, ThumbBottomImage, 0, top, thumb_bottom_x_width, ThumbTopImage.Height, thumb_bottom_x_left, 0, thumb_bottom_x_width, ThumbTopImage.Height);

            }

        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // During a drag the thumb is drawn at _MoveTop; otherwise its top is derived from
            // Value.
            if (_ThumbState == 2)
            {
                DrawScroll(e.Graphics, _MoveTop, GetThumbHeight());
            }
            else
            {
                DrawScroll(e.Graphics, GetThumbTop(), GetThumbHeight());
            }
        }
        /// <summary>
        /// Wires all mouse input, including the wheel, to the handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            base.SuspendLayout();
            //
            // CustomScrollBar
            //
            this.Name = "CustomScrollBar";
            this.MouseDown += new MouseEventHandler(this.CustomScrollBar_MouseDown);
            this.MouseMove += new MouseEventHandler(this.CustomScrollBar_MouseMove);
            this.MouseUp += new MouseEventHandler(this.CustomScrollBar_MouseUp);
            this.MouseLeave += new EventHandler(this.CustomScrollBar_MouseLeave);
            this.MouseEnter += new EventHandler(this.CustomScrollBar_MouseEnter);
            this.MouseWheel += new MouseEventHandler(this.CustomScrollBar_MouseWheel);
            base.ResumeLayout(false);

        }
        public CustomVScrollBar()
        {
            InitializeComponent();

            // Repaints on resize and draws through an off-screen buffer, which keeps the frequent
            // Refresh calls during a drag from flickering.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }
        //滚动的时候不一定有鼠标的滚动信息
        public void SendMouseWheelEvent(object sender, MouseEventArgs e)
        {
            // Lets a caller forward a wheel event from elsewhere; it goes through the same
            // handler, including the Visible check.
            CustomScrollBar_MouseWheel(sender, e);

        }
        private void CustomScrollBar_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!Visible)
            {
                return;
            }
            // One notch is 120 units, and integer division drops partial notches. Wheel up
            // (positive Delta) lowers Value. Delta 240 with SmallChange 3 lowers Value by 6, and
            // the setter then clamps the result.
            Value -= e.Delta / 120 * _SmallChange;
        }
        private void CustomScrollBar_MouseEnter(object sender, EventArgs e)
        {
            _BackState = 1;
            // The track shows hover on entry; the thumb shows hover only if the cursor is on it.
            if (GetMousePosition() == 0)
            {
                _ThumbState = 1;
            }
            this.Refresh();
        }

        private void CustomScrollBar_MouseLeave(object sender, EventArgs e)
        {
            _BackState = 0;
            _ThumbState = 0;

            this.Refresh();
        }

        private void CustomScrollBar_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button is handled. A press above the thumb steps up by SmallChange and a
            // press below steps down. A press on the thumb starts a drag by recording the anchors
            // MouseMove uses.
            _BackState = 2;
            int mouseposition = GetMousePosition();
            switch (mouseposition)
            {
                case -1:
                    {
                        Value -= _SmallChange;

                    } break;
                case 0:
                    {
                        _ThumbState = 2;
                        _DownY = e.Y;
                        _DownValue = Value;
                        _DownTop = GetThumbTop();
                        _MoveTop = _DownTop;
                        this.Refresh();

                    } break;
                case 1:
                    {
                        Value += _SmallChange;

                    } break;


            }
        }

        private void CustomScrollBar_MouseUp(object sender, MouseEventArgs e)
        {
            // Both frames return to hover wherever the button is released; the next move resets
            // the thumb frame by position.
            _BackState = 1;
            _ThumbState = 1;

            this.Refresh();
        }

        private void CustomScrollBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (_ThumbState == 2)
            {
                int thumbHeight = GetThumbHeight();
                // The pixel distance is converted to value units over the free track height and
                // rounded on its absolute size. The sign is then reapplied, so rounding behaves
                // the same up and down. Example: Height 200, thumb 50 and range 100 with the
                // pointer 30 pixels down give 30 × 100 / 150 + 0.5 = 20.5, so Value is 20 more
                // than at the press. When the thumb fills the track the delta is 0, which avoids
                // dividing by zero.
                int nDeltaV = this.Height > thumbHeight ? (int)(Math.Abs(e.Y - _DownY) * (_Maximum - _Minimum) / (float)(this.Height - thumbHeight) + 0.5f) : 0;
                Value = _DownValue + (e.Y > _DownY ? nDeltaV : -nDeltaV);
                // The drawn top follows the raw pointer offset, clamped to the track, regardless
                // of the rounded or cancelled Value.
                _MoveTop = _DownTop + e.Y - _DownY;
                if (_MoveTop < 0)
                {
                    _MoveTop = 0;
                }
                if (_MoveTop > this.Height - thumbHeight)
                {
                    _MoveTop = this.Height - thumbHeight;
                }
            }
            else
            {
                // When not dragging, only the thumb's hover frame is updated.
                _ThumbState = (GetMousePosition() == 0 ? 1 : 0);
            }
            this.Refresh();
        }
    }
}
