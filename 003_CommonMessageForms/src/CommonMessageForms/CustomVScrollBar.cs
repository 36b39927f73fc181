/*
 * A skinned vertical scroll bar. Value is clamped to Minimum..Maximum, and an assignment raises
 * ValueChanging, which may cancel it, then repaints and raises ValueChanged. The thumb height
 * comes from ThumbSizeRate, floored at the combined height of the top and bottom cap images. Its
 * top is proportional to Value within the free track. Mouse handlers set _BackState and
 * _ThumbState, which pick one of four horizontal frames in every skin image; a disabled control
 * uses frame 3. A press on the thumb records the start point, and MouseMove turns pixel movement
 * into a Value change while OnPaint draws the thumb at the raw dragged position.
 * ScrollBarControlDesigner limits which edges can be resized in the designer.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using System.ComponentModel;
using System.Windows.Forms;
using CommonLib;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
namespace CommonMessageForms
{
    /// <summary>
    /// Ties this control to the designer below, which controls which resize handles appear.
    /// </summary>
    [Designer(typeof(ScrollBarControlDesigner))]
    public class CustomVScrollBar : System.Windows.Forms.UserControl
    {
        #region Event

        /// <summary>
        /// ValueChanging fires before a changed Value is stored, and setting Cancel keeps the old
        /// value. ValueChanged fires only after the new value is stored and painted.
        /// </summary>
        public event CancelEventHandler ValueChanging = null;
        public event EventHandler ValueChanged = null;

        #endregion

        /// <summary>
        /// Mouse handlers are wired in InitializeComponent; the styles make resizing repaint the
        /// whole control with double buffering.
        /// </summary>
        public CustomVScrollBar()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }

        #region Properties

        [DefaultValue(true), Category("Behavior"),
        Description("ScrollVisible"), Browsable(true),
        System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public bool ScrollVisible
        {
            get { return _ScrollVisible; }
            set
            {
                if (_ScrollVisible == value)
                    return;

                _ScrollVisible = value;
                Invalidate();
            }
        }
        private bool _ScrollVisible = true;

        [DefaultValue(false), Category("Behavior"),
         Description("ThumbSizeRate"), Browsable(true),
         System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public float ThumbSizeRate
        {
            get { return _ThumbSizeRate; }
            set
            {
                if (_ThumbSizeRate == value)
                    return;

                // Anything outside the open range (0, 1) becomes 1, a full-height thumb; 0.25 on a
                // 200 px bar gives a 50 px thumb before the cap minimum applies.
                _ThumbSizeRate = (0f < value && value < 1f) ? value : 1f;
                Invalidate();
            }
        }
        private float _ThumbSizeRate = 1f;

        [DefaultValue(false), Category("Behavior"),
         Description("SmallChange"), Browsable(true),
         System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public int SmallChange
        {
            get { return _SmallChange; }
            set
            {
                if (_SmallChange == value)
                    return;

                // Values below 1 become 1, so a click or wheel notch always moves by at least one
                // unit.
                _SmallChange = (1 < value) ? value : 1;
                Invalidate();
            }
        }
        private int _SmallChange = 1;

        [DefaultValue(false), Category("Behavior"),
         Description("Minimum"), Browsable(true),
         System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public int Minimum
        {
            get { return _Minimum; }
            set
            {
                // Minimum is capped at the current Maximum. Value is not re-clamped here; the next
                // Value assignment clamps it to the new range.
                int nMinimum = (_Maximum < value) ? _Maximum : value;

                if (_Minimum == nMinimum)
                    return;

                _Minimum = nMinimum;
                Invalidate();
            }
        }
        private int _Minimum = 0;

        [DefaultValue(false), Category("Behavior"),
         Description("Maximum"), Browsable(true),
         System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public int Maximum
        {
            get { return _Maximum; }
            set
            {
                // Maximum is raised to at least the current Minimum, so the range never inverts.
                int nMaximum = (_Minimum > value) ? _Minimum : value;

                if (_Maximum == nMaximum)
                    return;

                _Maximum = nMaximum;
                Invalidate();
            }
        }
        private int _Maximum = 100;

        [DefaultValue(false), Category("Behavior"),
         Description("Value"), Browsable(true),
         System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public int Value
        {
            get { return _Value; }
            set
            {
                // Out-of-range input is clamped first: with 0..100, assigning 150 stores 100 and
                // assigning -5 stores 0. Equal values raise no events.
                int nValue = value;

                if (nValue < _Minimum)
                    nValue = _Minimum;
                if (nValue > _Maximum)
                    nValue = _Maximum;

                if (_Value != nValue)
                {
                    CancelEventArgs e = new CancelEventArgs();
                    if (null != ValueChanging)
                        ValueChanging(this, e);

                    if (e.Cancel == false)
                    {
                        _Value = nValue;
                        // Refresh paints synchronously, so ValueChanged listeners already see the
                        // thumb at its new place.
                        Refresh();
                        if (null != ValueChanged)
                            ValueChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        private int _Value = 0;


        [DefaultValue(false)]
        [Category("Skin"), Description("Background Graphic")]
        [Browsable(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public Image ScrollAreaImage
        {
            get { return _ScrollAreaImage; }
            set
            {
                _ScrollAreaImage = value;
            }
        }

        [Category("Skin"), Description("Up Arrow Graphic")]
        [Browsable(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [DefaultValue(false)]
        public Image ThumbTopImage
        {
            get { return _ThumbTopImage; }
            set
            {
                _ThumbTopImage = value;
            }
        }

        [DefaultValue(false)]
        [Category("Skin"), Description("Up Arrow Graphic")]
        [Browsable(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public Image ThumbTopSpanImage
        {
            get { return _ThumbTopSpanImage; }
            set
            {
                _ThumbTopSpanImage = value;
            }
        }

        [DefaultValue(false)]
        [Category("Skin"), Description("Scroll Center Graphic")]
        [Browsable(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public Image ThumbMiddleImage
        {
            get { return _ThumbMiddleImage; }
            set
            {
                _ThumbMiddleImage = value;
            }
        }

        [DefaultValue(false)]
        [Category("Skin"), Description("Down Arrow Graphic")]
        [Browsable(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public Image ThumbBottomImage
        {
            get { return _ThumbBottomImage; }
            set
            {
                _ThumbBottomImage = value;
            }
        }

        [Category("Skin"), Description("Down Arrow Graphic")]
        [Browsable(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [DefaultValue(false)]
        public Image ThumbBottomSpanImage
        {
            get { return _ThumbBottomSpanImage; }
            set
            {
                _ThumbBottomSpanImage = value;
            }
        }
        private System.Drawing.Image _ThumbTopImage;
        private System.Drawing.Image _ThumbTopSpanImage;
        private System.Drawing.Image _ThumbBottomImage;
        private System.Drawing.Image _ThumbBottomSpanImage;
        private System.Drawing.Image _ThumbMiddleImage;
        private System.Drawing.Image _ScrollAreaImage;

        #endregion

        #region Draw Logic

        private int _BackState = 0;
        private int _ThumbState = 0;

        private int GetMinScrollHeight()
        {
            // A missing cap image counts as 0 px, so without caps there is no lower bound on thumb
            // height.
            return ((null == _ThumbTopImage) ? 0 : _ThumbTopImage.Height) + ((null == _ThumbBottomImage) ? 0 : _ThumbBottomImage.Height);
        }

        private int GetThumbTop()
        {
            int nThumbHeight = GetThumbHeight();
            int nThumbTop = 0;
            if (0 < (_Maximum - _Minimum))
            {
                // The free track (Height minus thumb) is scaled by the value's fraction of the
                // range and rounded. With Height 200, thumb 50, range 0..100 and Value 30, this
                // gives 150 * 30 / 100 = 45. An empty range leaves the thumb at 0.
                nThumbTop = (int)((((this.Height - nThumbHeight) * (_Value - _Minimum)) / (float)(_Maximum - _Minimum)) + 0.5f);
                // Keeps the thumb inside the control when the rounded top would push its bottom
                // past the edge.
                if (this.Height < nThumbTop + nThumbHeight)
                    nThumbTop = this.Height - nThumbHeight;
            }
            return nThumbTop;
        }

        private int GetThumbHeight()
        {
            // Rounded to the nearest pixel, then raised to the cap minimum so both end caps always
            // fit.
            int nThumbHeight = (int)((this.Height * _ThumbSizeRate) + 0.5f);

            int nScrollHeight = GetMinScrollHeight();
            if (nThumbHeight < nScrollHeight)
                nThumbHeight = nScrollHeight;

            return nThumbHeight;
        }

        /// <summary>
        /// If minus ScrollUp State
        /// If zero(0) ThumbDown State
        /// If positive ScrollDown State
        /// </summary>
        private int GetMousePosition()
        {
            // Uses the live cursor position rather than event coordinates, so callers without
            // mouse arguments such as MouseEnter can use it. The thumb's bottom edge counts as on
            // the thumb.
            System.Drawing.Point p = this.PointToClient(System.Windows.Forms.Cursor.Position);
            int nThumbTop = GetThumbTop();
            int nThumbHeight = GetThumbHeight();

            if (p.Y < nThumbTop)
                return -1;
            else if (p.Y <= nThumbTop + nThumbHeight)
                return 0;
            else
                return 1;
        }

        /// <summary>
        /// Draw Logic
        /// </summary>
        private void DrawScroll(Graphics g, int nThumbTop, int nThumbHeight)
        {
            // Nothing at all is painted, not even the background, until all six skin images are
            // assigned.
            if ((null == ScrollAreaImage) || (null == ThumbTopImage) || (null == ThumbTopSpanImage)
                || (null == ThumbMiddleImage) || (null == ThumbBottomSpanImage) || (null == ThumbBottomImage))
                return;

            g.InterpolationMode = InterpolationMode.NearestNeighbor;

            int nBackWidth = ScrollAreaImage.Width / 4;
            int nThumbTopWidth = ThumbTopImage.Width / 4;
            int nThumbTopSpanWidth = ThumbTopSpanImage.Width / 4;
            int nThumbMiddleWidth = ThumbMiddleImage.Width / 4;
            int nThumbBottomSpanWidth = ThumbBottomSpanImage.Width / 4;
            int nThumbBottomWidth = ThumbBottomImage.Width / 4;
            // Each image is four equal frames wide. The state (0 normal, 1 hover, 2 pressed) picks
            // the frame, and a disabled control always uses frame 3. A 40 px image in state 2
            // copies from x = 20.
            int nBackX = ((Enabled) ? _BackState : 3) * nBackWidth;
            int nThumbTopX = ((Enabled) ? _ThumbState : 3) * nThumbTopWidth;
            int nThumbTopSpanX = ((Enabled) ? _ThumbState : 3) * nThumbTopSpanWidth;
            int nThumbMiddleX = ((Enabled) ? _ThumbState : 3) * nThumbMiddleWidth;
            int nThumbBottomSpanX = ((Enabled) ? _ThumbState : 3) * nThumbBottomSpanWidth;
            int nThumbbottomX = ((Enabled) ? _ThumbState : 3) * nThumbBottomWidth;

            //DrawBackGraphic
            CustomControls.CustomCommonLib.DrawImage(g, ScrollAreaImage,
                0, 0, nBackWidth, this.Height,
                nBackX, 0, nBackWidth, ScrollAreaImage.Height
                );

            // The thumb is skipped when hidden or when the control is shorter than the two caps;
            // only the background remains.
            if (_ScrollVisible && this.Height >= GetMinScrollHeight())
            {
                //DrawThummbGraphic
                int nThumbTopHeight = ThumbTopImage.Height;
                int nThumbMiddleHeight = ThumbMiddleImage.Height;
                int nThumbBottomHeight = ThumbBottomImage.Height;
                int nScrollerHeight = nThumbHeight;
                int nYMove = nThumbTop;
                // The height left over after the three fixed pieces is split between two spans,
                // with the odd pixel going to the lower span. A 51 px thumb with caps of 6 px and
                // a 9 px middle leaves 30, split 15 and 15; a 52 px thumb gives 15 and 16.
                int nBeginTopSpanHeight = (nScrollerHeight - (nThumbTopHeight + nThumbMiddleHeight + nThumbBottomHeight)) / 2;
                int nEndTopSpanHeight = nScrollerHeight - (nThumbTopHeight + nThumbMiddleHeight + nThumbBottomHeight + nBeginTopSpanHeight);

                CustomControls.CustomCommonLib.DrawImage(g, ThumbTopImage,
                    0, nYMove, nThumbTopWidth, nThumbTopHeight,
                    nThumbTopX, 0, nThumbTopWidth, ThumbTopImage.Height
                    );
                nYMove += nThumbTopHeight;
                CustomControls.CustomCommonLib.DrawImage(g, ThumbTopSpanImage,
                    0, nYMove, nThumbTopSpanWidth, nBeginTopSpanHeight,
                    nThumbTopSpanX, 0, nThumbTopSpanWidth, ThumbTopSpanImage.Height
                    );
                nYMove += nBeginTopSpanHeight;
                CustomControls.CustomCommonLib.DrawImage(g, ThumbMiddleImage,
                    0, nYMove, nThumbMiddleWidth, nThumbMiddleHeight,
                    nThumbMiddleX, 0, nThumbMiddleWidth, ThumbMiddleImage.Height
                    );
                nYMove += nThumbMiddleHeight;
                CustomControls.CustomCommonLib.DrawImage(g, ThumbBottomSpanImage,
                    0, nYMove, nThumbBottomSpanWidth, nEndTopSpanHeight,
                    nThumbBottomSpanX, 0, nThumbBottomSpanWidth, ThumbBottomSpanImage.Height
                    );
                nYMove += nEndTopSpanHeight;
                CustomControls.CustomCommonLib.DrawImage(g, ThumbBottomImage,
                    0, nYMove, nThumbBottomWidth, nThumbTopHeight,
                    nThumbbottomX, 0, nThumbBottomWidth, ThumbTopImage.Height
                    );
                nYMove += nThumbTopHeight;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // While dragging, the thumb follows the pointer pixel by pixel via _MoveTop instead of
            // snapping to the position computed from the rounded Value.
            if (_ThumbState == 2)
                DrawScroll(e.Graphics, _MoveTop, GetThumbHeight());
            else
                DrawScroll(e.Graphics, GetThumbTop(), GetThumbHeight());
        }

        #endregion


        #region Events logic
        
        /// <summary>
        /// Drag anchors captured on MouseDown over the thumb: pointer Y, Value and thumb top at the
        /// press. _MoveTop is the thumb top currently being drawn.
        /// </summary>
        private int _DownY = 0;
        private int _DownValue = 0;
        private int _DownTop = 0;
        private int _MoveTop = 0;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // CustomScrollBar
            this.Name = "CustomScrollBar";
            this.MouseDown += new MouseEventHandler(CustomScrollBar_MouseDown);
            this.MouseMove += new MouseEventHandler(CustomScrollBar_MouseMove);
            this.MouseUp += new MouseEventHandler(CustomScrollBar_MouseUp);
            this.MouseLeave += new System.EventHandler(this.CustomScrollBar_MouseLeave);
            this.MouseEnter += new System.EventHandler(this.CustomScrollBar_MouseEnter);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.CustomScrollBar_MouseWheel);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lets another control forward its own wheel events so the bar scrolls even when it lacks
        /// focus.
        /// </summary>
        public void SendMouseWheelEvent(Object sender, MouseEventArgs e)
        {
            CustomScrollBar_MouseWheel(sender, e);


        }

        private void CustomScrollBar_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!Visible)
                return;

            // Integer division happens before the multiply. One notch of 120 up subtracts
            // SmallChange and one notch down adds it. A delta smaller than 120, such as 60,
            // changes nothing.
            Value -= e.Delta / 120 * _SmallChange;
        }

        private void CustomScrollBar_MouseEnter(object sender, EventArgs e)
        {
            _BackState = 1;
            // The track shows hover on entry, but the thumb shows hover only if the cursor is
            // actually over it.
            if (GetMousePosition() == 0)
                _ThumbState = 1;
            Refresh();
        }

        private void CustomScrollBar_MouseLeave(object sender, EventArgs e)
        {
            _BackState = 0;
            _ThumbState = 0;
            Refresh();
        }

        private void CustomScrollBar_MouseDown(object sender, MouseEventArgs e)
        {
            _BackState = 2;
            // A press above the thumb steps back one SmallChange and below steps forward; these
            // are single steps, not page jumps. Pressing on the thumb starts a drag.
            switch (GetMousePosition())
            {
                case -1:
                    Value -= _SmallChange;
                    break;
                case 0:
                    _ThumbState = 2;
                    _DownY = e.Y;
                    _DownValue = Value;
                    _DownTop = GetThumbTop();
                    // _MoveTop starts equal to the computed top so the first drag paint does not
                    // jump.
                    _MoveTop = _DownTop;
                    Refresh();
                    break;
                case 1:
                    Value += _SmallChange;
                    break;
            }
        }

        private void CustomScrollBar_MouseUp(object sender, MouseEventArgs e)
        {
            // Release always returns both parts to the hover frame, whatever the pointer position;
            // MouseMove or MouseLeave corrects it later.
            _BackState = 1;
            _ThumbState = 1;
            Refresh();
        }

        private void CustomScrollBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (_ThumbState == 2)
            {
                int nThumbHeight = GetThumbHeight();
                int nTrack = this.Height - nThumbHeight;
                // The pixel distance is scaled by range / track and rounded on its absolute value,
                // so up and down drags round alike. With a 150 px track, range 100 and 30 px of
                // movement, nValue = 20. A zero track yields no change.
                int nValue = (0 != nTrack) ? (int)(((float)(System.Math.Abs(e.Y - _DownY)) * (float)(_Maximum - _Minimum)) / nTrack + 0.5f) : 0;
                Value = _DownValue + (e.Y > _DownY ? nValue : -nValue);
                // The drawn thumb moves by the raw pixel delta, then is clamped to 0..track so it
                // cannot leave the control.
                _MoveTop = _DownTop + (e.Y - _DownY);

                if (_MoveTop < 0) _MoveTop = 0;
                if (_MoveTop >= (this.Height - nThumbHeight)) _MoveTop = this.Height - nThumbHeight;
                
            }
            else
                _ThumbState = (GetMousePosition() == 0) ? 1 : 0;

            // Repaints on every move so hover changes and drag positions show immediately.
            Refresh();
        }
        #endregion
    }

    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
    class ScrollBarControlDesigner : ControlDesigner
    {
        /// <summary>
        /// If the component reports AutoSize as true, only top and bottom handles are offered.
        /// Otherwise all four edges can be resized. Without an AutoSize property the base rules are
        /// returned unchanged.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules selectionRules = base.SelectionRules;

                PropertyDescriptor propDescriptor = TypeDescriptor.GetProperties(Component)["AutoSize"];
                if (propDescriptor != null)
                {
                    if ((bool)propDescriptor.GetValue(Component))
                        selectionRules = SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.TopSizeable | SelectionRules.BottomSizeable;
                    else
                        selectionRules = SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.TopSizeable | SelectionRules.BottomSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
                }

                return selectionRules;
            }
        }
    }



}
