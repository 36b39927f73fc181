/*
 * Draws a skinned drop-down selector on a PictureBox. The closed box is composed into one cached
 * bitmap from image strips of four frames each. The open list is a borderless topmost Form holding
 * ten reusable row Labels and a custom vertical scroll bar. Items are plain objects in
 * _ObjectList, shown through ToString. SetList fills the rows, optionally filtered by a
 * case-insensitive substring, sizes the popup and sets up scrolling, after which
 * vScroll_ValueChanged maps scroll positions onto items. Mouse handlers drive a shared _State that
 * picks the drawn frame and text color. The image and color arrays must be assigned before the
 * control is shown or clicked, because the size and mouse handlers index them directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Drawing;
using CommonLib;
using System.ComponentModel;
using CustomControls;
using CommonMessageForms.Properties;

namespace CommonMessageForms
{
    public class CustomComboBox : PictureBox
    {


        /// <summary>
        /// Raised only when SelectedIndex is set to a different valid index, after the text has
        /// been updated; Clear and RemoveAt change the index without raising it.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Element 0 is the left cap and element 1 the body; each image is a strip of four equal
        /// frames, and _State picks the frame.
        /// </summary>
        private Image[] _BackgroundImageSet;
        /// <summary>
        /// Element 1 is the four-frame button strip drawn at the right edge; element 0 only sets
        /// the button hit width, one quarter of its width, or 15 pixels when it is null.
        /// </summary>
        private Image[] _DropDownAreaImageSet;
        /// <summary>
        /// Index 0 is the list background, 1 the outer border, 2 the row separators and 3 the
        /// highlighted row.
        /// </summary>
        private Color[] _DropDownListColor;
        /// <summary>
        /// Index 0 colors the list rows; the closed box's text uses the entry at _State, so at
        /// least three entries are needed.
        /// </summary>
        private Color[] _ForeColorSet;

        /// <summary>
        /// Shows the selected item's ToString; CustomComboBox_SizeChanged positions it, and its
        /// mouse events are re-raised on this control.
        /// </summary>
        public Label lblText;

        /// <summary>
        /// ObjectList
        /// </summary>
        public Collection<object> _ObjectList = new Collection<object>();

        /// <summary>
        /// Holds the _ObjectList indexes that matched the last non-empty search key; when it is
        /// empty, vScroll_ValueChanged maps rows straight to item indexes.
        /// </summary>
        private Collection<int> _SearchList = new Collection<int>();

        Form frmList = null;
        Panel pnlListMain = null;
        Panel pnlList = null;
        /// <summary>
        /// Fixed pool of ten row labels reused for every list; each Tag holds the item index shown,
        /// or -1 for a blank row.
        /// </summary>
        public Label[] lblItemList = null;

        CustomVScrollBar vScroll = null;

        /// <summary>
        /// 0 is normal, 1 hover and 2 list open; it is also the frame index into each image strip
        /// and the index into ForeColorSet.
        /// </summary>
        private int _State;
        private int _StateArrow;

        private bool _SearchEnabled;
        /// <summary>
        /// 0 opens the popup from the control's top-left corner, so the list hangs below it; any
        /// other value lines up the popup's bottom with the control's bottom, so the list opens
        /// upward.
        /// </summary>
        private int _Direction;

        private int _HorizontalMargin = 3;
        /// <summary>
        /// -1 means nothing is selected.
        /// </summary>
        private int _SelectedIndex = -1;

        /// <summary>
        /// Builds the popup once for reuse: the row labels go into pnlList, pnlList and the scroll
        /// bar into pnlListMain, and that panel into a borderless topmost form.
        /// </summary>
        public CustomComboBox()
        {
            InitializeComponent();

            // Base List
            pnlList = new Panel();
            pnlList.Visible = true;
            pnlList.Paint += new PaintEventHandler(pnlList_Paint);
            pnlList.Click += new EventHandler(pnlList_Click);

            // Ten visible rows; the scroll range, thumb ratio and popup height in SetList all
            // derive from this length.
            lblItemList = new Label[10];
            for (int i = 0; i < lblItemList.Length; i++)
            {
                lblItemList[i] = new Label();
                lblItemList[i].AutoSize = false;
                lblItemList[i].TextAlign = ContentAlignment.MiddleLeft;
                lblItemList[i].Text = "";
                lblItemList[i].Tag = -1;

                lblItemList[i].Click += new EventHandler(lblItem_Click);
                lblItemList[i].MouseEnter += new EventHandler(lblItem_MouseEnter);
                lblItemList[i].MouseLeave += new EventHandler(lblItem_MouseLeave);

                // Rows start 25 pixels apart and SetList makes each 24 high, which leaves the
                // one-pixel gap where pnlList_Paint draws separators.
                lblItemList[i].SetBounds(0, 25 * i, 0, 0, BoundsSpecified.Location);

                pnlList.Controls.Add(lblItemList[i]);
            }

            vScroll = new CustomVScrollBar();
            vScroll.Visible = false;
            vScroll.Enabled = false;
            vScroll.ScrollVisible = true;
            vScroll.ValueChanged += new EventHandler(vScroll_ValueChanged);

            pnlListMain = new Panel();
            pnlListMain.Visible = true;
            pnlListMain.Paint += new PaintEventHandler(pnlListMain_Paint);
            pnlListMain.SizeChanged += new EventHandler(pnlListMain_SizeChanged);

            pnlListMain.Controls.Add(pnlList);
            pnlListMain.Controls.Add(vScroll);

            // Base popup
            frmList = new Form();
            frmList.TopMost = true;
            frmList.FormBorderStyle = FormBorderStyle.None;
            frmList.AutoScaleMode = AutoScaleMode.None;
            frmList.ShowInTaskbar = false;
            frmList.StartPosition = FormStartPosition.Manual;
            // Anything painted in the form's own back color is see-through, so the band of the
            // popup not covered by pnlListMain lets the combo box show through.
            frmList.TransparencyKey = frmList.BackColor;
            frmList.SizeChanged += new EventHandler(frmList_SizeChanged);
            frmList.VisibleChanged += new EventHandler(frmList_VisibleChanged);
            frmList.Activated += new EventHandler(frmList_Activated);
            frmList.Deactivate += new EventHandler(frmList_Deactivate);

            frmList.Controls.Add(pnlListMain);

            // Tune the First Display
            frmList.Opacity = 0;
            frmList.Visible = true;
            frmList.Visible = false;
            frmList.Opacity = 100;
        }


        #region Style Alpha Setting

        public Image[] BackgroundImageSet
        {
            get
            {
                return _BackgroundImageSet;
            }

            set
            {
                _BackgroundImageSet = value;

                // Each style setter recomposes the cached bitmap; before the first paint
                // UpdateBackgroundImage does nothing.
                UpdateBackgroundImage();
            }
        }

        public Image[] DropDownAreaImageSet
        {
            get
            {
                return _DropDownAreaImageSet;
            }

            set
            {
                _DropDownAreaImageSet = value;

                UpdateBackgroundImage();
            }
        }

        public Color[] DropDownListColor
        {
            get
            {
                return _DropDownListColor;
            }

            set
            {
                _DropDownListColor = value;

                // Only index 0 is applied here; the border, separator and highlight colors are
                // read when painting and hovering.
                if (_DropDownListColor != null)
                {
                    // PopUp
                    pnlList.BackColor = _DropDownListColor[0];
                }

                UpdateBackgroundImage();
            }
        }

        public Color[] ForeColorSet
        {
            get
            {
                return _ForeColorSet;
            }
            set
            {
                _ForeColorSet =value;

                //Text
                for (int i = 0; i < lblItemList.Length; i++)
                {
                    // Index 0 becomes every row's text color, so the array needs at least one
                    // entry.
                    lblItemList[i].ForeColor = _ForeColorSet[0];
                }

                UpdateBackgroundImage();
            }
        }
        #endregion

        #region CustomComboBox Function

        public int SelectedIndex
        {
            get
            {
                return _SelectedIndex;
            }

            set
            {
                // Out-of-range values, including -1, are ignored, so this setter cannot clear the
                // selection; only Clear or removing the last item returns it to -1.
                if(value < 0 || value >= _ObjectList.Count)
                {
                    return;
                }

                if (_SelectedIndex != value)
                {
                    _SelectedIndex = value;

                    UpdateText();

                    if (SelectionChanged != null)
                    {
                        SelectionChanged(this, EventArgs.Empty);
                    }
                }
                else
                {
                    UpdateText();
                }
            }
        }

        public void UpdateText()
        {
            // When nothing valid is selected, the old text is left as it is.
            if (_SelectedIndex >= 0 && _SelectedIndex < _ObjectList.Count)
            {
                lblText.Text = _ObjectList[_SelectedIndex].ToString();
            }
        }

        public bool SearchEnabled
        {
            get
            {
                return _SearchEnabled;
            }
            set
            {
                _SearchEnabled = value;
            }
        }

        public int Direction
        {
            get
            {
                return _Direction;
            }
            set
            {
                _Direction = value;
            }
        }

        public int Count
        {
            get
            {
                return _ObjectList.Count;
            }
        }

        /// <summary>
        /// Raises no SelectionChanged and leaves the row labels alone; the popup rows are rebuilt
        /// from _ObjectList on the next open.
        /// </summary>
        public void Clear()
        {
            _ObjectList.Clear();

            lblText.Text = "";
            _SelectedIndex = -1;
        }

        public void Add(object obj)
        {
            _ObjectList.Add(obj);
        }

        /// <summary>
        /// An index equal to Count appends; anything outside 0..Count is ignored, and
        /// _SelectedIndex is not adjusted.
        /// </summary>
        public void Insert(int index, object obj)
        {
            if (index < 0 || index > _ObjectList.Count)
            {
                return;
            }

            _ObjectList.Insert(index, obj);
        }

        public int IndexOf(object obj)
        {
            return _ObjectList.IndexOf(obj);
        }

        /// <summary>
        /// An object not in the list gives IndexOf -1, which RemoveAt ignores.
        /// </summary>
        public void Remove(object obj)
        {
            RemoveAt(IndexOf(obj));
        }

        public void RemoveAt(int index)
        {
            if (index < 0 || index >= _ObjectList.Count)
            {
                return;
            }

            // The selected index is shifted back when an earlier item is removed, so it keeps
            // pointing at the same item.
            _ObjectList.RemoveAt(index);

            // Example: with items A, B, C and C selected (2), removing B (1) gives 1 < 2, so the
            // index becomes 1 and still names C. Removing C itself leaves 2 >= Count 2, so it
            // drops to 1 and B is shown.
            if (index < _SelectedIndex || _SelectedIndex >= Count)
            {
                _SelectedIndex--;
            }

            UpdateText();

            // UpdateText leaves stale text when the index is out of range, so an emptied list
            // clears the text here.
            if (Count == 0)
            {
                lblText.Text = "";

                _SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Returns null for any out-of-range index, so GetSelectedObject returns null while nothing
        /// is selected.
        /// </summary>
        public object GetObject(int index)
        {
            if (index < 0 || index >= _ObjectList.Count)
            {
                return null;
            }

            return _ObjectList[index];
        }

        public object GetSelectedObject()
        {
            return GetObject(SelectedIndex);
        }

        #endregion

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;

                // SetList measures item widths with this same Font, so the labels must match it.
                lblText.Font = value;

                for (int i = 0; i < lblItemList.Length; i++)
                {
                    lblItemList[i].Font = value;
                }
            }
        }

        public int HorizontalMargin
        {
            get
            {
                return _HorizontalMargin;
            }

            set
            {
                _HorizontalMargin =  value;

                for (int i = 0; i < lblItemList.Length; i++)
                {
                    // Row text is indented by the margin minus 4 pixels; a margin of 10 gives 6.
                    lblItemList[i].Padding = new Padding(HorizontalMargin - 4, 0, 0, 0);
                }

                // Lays lblText out again, because its x position and width depend on the margin.
                CustomComboBox_SizeChanged(this, EventArgs.Empty);
            }
        }

        #region CustomVScrollBar
        /// <summary>
        /// Scroll bar skin images are passed straight through to the CustomVScrollBar inside the
        /// popup.
        /// </summary>
        public Image ScrollAreaImage
        {
            get
            {
                return vScroll.ScrollAreaImage;
            }

            set
            {
                vScroll.ScrollAreaImage =  value;
            }
        }
        public Image ThumbTopImage
        {
            get
            {
                return vScroll.ThumbTopImage;
            }

            set
            {
                vScroll.ThumbTopImage =  value;
            }
        }
        public Image ThumbTopSpanImage
        {
            get
            {
                return vScroll.ThumbTopSpanImage;
            }

            set
            {
                vScroll.ThumbTopSpanImage =  value;
            }
        }
        public Image ThumbMiddleImage
        {
            get
            {
                return vScroll.ThumbMiddleImage;
            }

            set
            {
                vScroll.ThumbMiddleImage =  value;
            }
        }
        public Image ThumbBottomImage
        {
            get
            {
                return vScroll.ThumbBottomImage;
            }

            set
            {
                vScroll.ThumbBottomImage =  value;
            }
        }
        public Image ThumbBottomSpanImage
        {
            get
            {
                return vScroll.ThumbBottomSpanImage;
            }

            set
            {
                vScroll.ThumbBottomSpanImage =  value;
            }
        }
        #endregion

        /// <summary>
        /// Stays false until the first OnPaint, so style setters that run during construction build
        /// no bitmap.
        /// </summary>
        Boolean _StartPaint = false;
        /// <summary>
        /// The closed box's image, rebuilt at the control's current size by UpdateBackgroundImage
        /// and drawn at the origin on every paint.
        /// </summary>
        Image _ControlImage = null;

        protected override void OnPaint(PaintEventArgs e)
        {
            // The first paint only builds the bitmap; that build calls Invalidate, and the next
            // paint draws it.
            if(_StartPaint == false)
            {
                _StartPaint = true;

                UpdateBackgroundImage();

                return;
            }

            // Only the background and the cached bitmap are drawn; base.OnPaint is not called.
            base.OnPaintBackground(e);

            if (_ControlImage != null)
            {
                e.Graphics.DrawImage(_ControlImage, 0, 0);
            }
        }

        /// <summary>
        /// Creates a new bitmap at the current Width and Height and draws all three frames for the
        /// current _State into it.
        /// </summary>
        private void UpdateBackgroundImage()
        {
            if(_StartPaint == true && _BackgroundImageSet != null && _DropDownAreaImageSet != null)
            {
                _ControlImage = new Bitmap(Width, Height);

                Graphics g = Graphics.FromImage(_ControlImage);

                // Background - left , right
                if (_BackgroundImageSet[0] != null && _DropDownAreaImageSet[1] != null)
                {
                    int box_sw = _BackgroundImageSet[0].Width / 4;
                    int box_sh = _BackgroundImageSet[0].Height;
                    // The source x is _State times a quarter of the strip width; a 120-pixel strip
                    // at _State 2 gives frame width 30 and source x 60.
                    int sx = _State * _BackgroundImageSet[0].Width / 4;
                    CustomCommonLib.DrawImage(g, _BackgroundImageSet[0], 0, 0, 1, 1, sx, 0, box_sw, box_sh);

                    int box_sw2 = _BackgroundImageSet[1].Width / 4;
                    int box_sh2 = _BackgroundImageSet[1].Height;
                    int sx2 = _State * _BackgroundImageSet[1].Width / 4;
                    CustomCommonLib.DrawImage(g, _BackgroundImageSet[1], 1, 0, this.Width, this.Height, sx2, 0, box_sw2, box_sh2);

                    int box_sw3 = _DropDownAreaImageSet[1].Width / 4;
                    int box_sh3 = _DropDownAreaImageSet[1].Height;
                    int sx3 = _State * _DropDownAreaImageSet[1].Width / 4;
                    // One button frame back from the right edge: a 30-pixel frame on a 200-pixel
                    // control starts at 170.
                    int dx3 = _ControlImage.Width - box_sw3;

                    CustomCommonLib.DrawImage(g, _DropDownAreaImageSet[1], dx3, 0, box_sw3, box_sh3, sx3, 0, box_sw3, box_sh3);
                }

                // Text
                if (_ForeColorSet!=null)
                {
                    lblText.ForeColor = _ForeColorSet[_State];
                }

                Invalidate();

                g.Dispose();
            }
        }

        /// <summary>
        /// The size handler skips layout while the control is hidden, so layout runs again when it
        /// becomes visible.
        /// </summary>
        private void CustomComboBox_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                CustomComboBox_SizeChanged(this, EventArgs.Empty);
            }
        }

        private void CustomComboBox_SizeChanged(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                // Button hit width: one frame of element 0, or 15 pixels when that element is
                // null.
                int xGab = _DropDownAreaImageSet[0] != null ? _DropDownAreaImageSet[0].Width / 4 : 15;
                // Example: margin 10, body strip 40 (frame 10), xGab 15, a 200x30 control and
                // Font.Height 15 give x 17, y 7 and width 200-20-15-10 = 155.
                lblText.SetBounds(_HorizontalMargin - 3 + _BackgroundImageSet[1].Width / 4, (this.Height - Font.Height) / 2, Width - _HorizontalMargin * 2 - xGab - _BackgroundImageSet[1].Width / 4, Font.Height);
                UpdateBackgroundImage();
            }
        }

        private void CustomComboBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Any press hides the popup first; it is then reopened only if this press toggles it
            // open.
            frmList.Visible = false;

            int xGab = _DropDownAreaImageSet[0] != null ? _DropDownAreaImageSet[0].Width / 4 : 15;

            // On a 200-pixel control with a 15-pixel gap, x from 185 to 199 counts as the button;
            // with search off, any x does.
            if (SearchEnabled == false || (e.X > this.Width - xGab - 1 && e.X < this.Width))
            {
                // A press while open (2) closes to hover (1); from any other state it opens (2).
                int state = _State != 2 ? 2 : 1;

                // The list is filled and the form resized before it is shown, so
                // frmList_VisibleChanged places a form that already has its final height.
                SetList("");

                frmList.Visible = state == 2;

                // Text
                lblText.Visible = true;

                _State = state;
                _StateArrow = state;

                UpdateBackgroundImage();
            }
        }

        private void CustomComboBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Acts only from state 0: it moves to hover and records whether the release was over
            // the button area.
            if (_State != 1 && _State != 2)
            {
                _State = 1;
                _StateArrow = 0;

                int xGab = _DropDownAreaImageSet[0] != null ? _DropDownAreaImageSet[0].Width / 4 : 15;

                if (e.X > this.Width - xGab - 1 && e.X < this.Width)
                {
                    _StateArrow = 1;
                }

                UpdateBackgroundImage();
            }
        }

        private void CustomComboBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Outside the open state, tracks whether the pointer is over the button area and
            // redraws only when that changes.
            if (_State != 2 && _State != 2)
            {
                int arrowState = 0;

                int xGab = _DropDownAreaImageSet[0] != null ? _DropDownAreaImageSet[0].Width / 4 : 15;

                if (e.X > this.Width - xGab - 1 && e.X < this.Width)
                {
                    arrowState = _StateArrow == 0 ? 1 : _StateArrow;
                }

                if (_StateArrow != arrowState)
                {
                    _StateArrow = arrowState;

                    UpdateBackgroundImage();
                }
            }
        }

        private void CustomComboBox_MouseEnter(object sender, EventArgs e)
        {
            // Moves from normal to hover; an open list keeps state 2.
            if (_State != 1 && _State != 2)
            {
                _State = 1;

                UpdateBackgroundImage();
            }
        }

        private void CustomComboBox_MouseLeave(object sender, EventArgs e)
        {
            // Returns to normal unless the list is open, so leaving the control while the popup
            // shows keeps the open skin.
            if (_State != 0 && _State != 2)
            {
                _State = 0;
                _StateArrow = 0;

                UpdateBackgroundImage();
            }
        }

        private void CustomComboBox_EnabledChanged(object sender, EventArgs e)
        {
            UpdateBackgroundImage();
        }

        /// <summary>
        /// An empty key lists every item unfiltered; a non-empty key keeps items whose ToString
        /// contains it, ignoring case, and records their indexes; null leaves every row blank.
        /// </summary>
        private void SetList(String key)
        {
            int maxWidth = this.Width - 2;
            int maxHeight = this.Height - 1;

            int addCount = 0;

            _SearchList.Clear();

            // Every row is reset first, so rows past the match count stay blank with Tag -1 and
            // are skipped when sized or clicked.
            for (int j = 0; j < lblItemList.Length; j++)
            {
                lblItemList[j].Text = "";
                lblItemList[j].Tag = -1;
                lblItemList[j].BackColor = Color.Transparent;
                lblItemList[j].ForeColor = _ForeColorSet[0];
            }

            if (key != null)
            {
                int maxLength = 0;

                for (int i = 0; i < _ObjectList.Count; i++)
                {
                    String str = _ObjectList[i].ToString();

                    if (key.Equals("") || str.ToUpper().Contains(key.ToUpper()))
                    {
                        if (key != "")
                        {
                            _SearchList.Add(i);
                        }

                        // Only the first ten matches get labels; addCount keeps counting past ten
                        // to size the scroll range.
                        if (addCount < lblItemList.Length)
                        {
                            lblItemList[addCount].Text = str;
                            lblItemList[addCount].Tag = i;
                        }

                        // Width comes from the match with the most characters, measured in Font
                        // plus twice the margin less 8: a 120-pixel string with margin 10 gives
                        // 132.
                        if (maxLength < str.Length)
                        {
                            maxWidth = CommUtil.MeasureString(str, Font).Width + HorizontalMargin * 2 - 8;
                            maxLength = str.Length;
                        }

                        addCount++;
                    }
                }

                // The bar appears only when matches exceed ten rows; the width floor then drops
                // from Width-2 to Width-11 to leave 9 pixels for the bar, so the popup is still at
                // least as wide as the control.
                vScroll.Enabled = addCount > (lblItemList.Length);
                vScroll.Visible = vScroll.Enabled;
                if (vScroll.Enabled)
                {
                    if (maxWidth < this.Width - 11)
                    {
                        maxWidth = this.Width - 11;
                    }

                    vScroll.Minimum = 0;
                    // Example: 25 matches give Maximum 15, so the top row can show items 0 to 15,
                    // and a thumb ratio of 10/25 = 0.4.
                    vScroll.Maximum = addCount - lblItemList.Length;
                    vScroll.SmallChange = 1;
                    vScroll.ThumbSizeRate = (float)(lblItemList.Length) / (float)(addCount);

                    // Centers the selection: with ten rows the offset is (10-1)/2 = 4, so
                    // selection 12 puts item 8 on the top row.
                    vScroll.Value = _SelectedIndex - (lblItemList.Length - 1)/ 2;
                    // Called directly, so the rows are refilled from the current Value even if
                    // setting it raised no event.
                    vScroll_ValueChanged(this, EventArgs.Empty);

                    if (maxWidth < this.Width - 11)
                    {
                        maxWidth = this.Width - 11;
                    }
                }
                else if (maxWidth < this.Width - 2)
                {
                    maxWidth = this.Width - 2;
                }

                for (int i = 0; i < lblItemList.Length; i++)
                {
                    if ((int)lblItemList[i].Tag != -1)
                    {
                        lblItemList[i].SetBounds(0, 0, maxWidth, 24, BoundsSpecified.Size);

                        // pnlList.Controls[i] is lblItemList[i] because the labels are its only
                        // children, added in order; in the unfiltered list the selected row starts
                        // highlighted.
                        if (key == "" && (int)(lblItemList[i].Tag) == _SelectedIndex)
                        {
                            lblItem_MouseEnter(pnlList.Controls[i], EventArgs.Empty);
                        }
                    }
                }

                // Control height plus 25 pixels per shown row, at least one and at most ten; 3
                // matches on a 30-pixel control give 30 + 75 = 105. The extra control-height band
                // is the see-through part over the box.
                maxHeight = this.Height + (addCount == 0 ? 25 : addCount > lblItemList.Length ? 25 * lblItemList.Length : addCount * 25);
            }

            // Resizing the form triggers frmList_SizeChanged to place pnlListMain; the direct call
            // then lays out pnlList and the bar even when no size changed.
            frmList.SetBounds(0, 0, maxWidth + 2 + (vScroll.Enabled ? 9 : 0), maxHeight, BoundsSpecified.Size);
            pnlListMain_SizeChanged(this, EventArgs.Empty);
        }

        private void txtBox_MouseLeave(object sender, EventArgs e)
        {
            // Re-raises the label's enter and leave on this control so hover tracking also works
            // over the text.
            OnMouseLeave(e);
        }

        private void txtBox_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void txtBox_MouseUp(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            // Shifts label coordinates into this control's space, because MouseUp compares e.X
            // with the button area.
            OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + control.Left, e.Y + control.Top, e.Delta));
        }

        private void txtBox_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void lblItem_Click(object sender, EventArgs e)
        {
            Control control = (Control)sender;

            // Blank rows ignore clicks; otherwise the Tag, an index into _ObjectList, becomes the
            // selection and the popup closes.
            if ((int)(control.Tag) != -1)
            {
                SelectedIndex = (int)(control.Tag);

                pnlList_Click(this, EventArgs.Empty);
            }
        }

        private void lblItem_MouseEnter(object sender, EventArgs e)
        {
            if (_DropDownListColor != null)
            {
                Control control = (Control)sender;

                // Highlights only the entered row and resets all others, so at most one row is
                // highlighted and blank rows never are.
                for (int i = 0; i < lblItemList.Length; i++)
                {
                    if (control.Equals(lblItemList[i]) && (int)(control.Tag) != -1)
                    {
                        lblItemList[i].BackColor = _DropDownListColor[3];
                        lblItemList[i].ForeColor = Color.White;
                    }
                    else
                    {
                        lblItemList[i].BackColor = Color.Transparent;
                        lblItemList[i].ForeColor = _ForeColorSet[0];
                    }
                }
            }
        }

        private void lblItem_MouseLeave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            
            // Clears the highlight whether or not a list color set is assigned.
            control.BackColor = Color.Transparent;
            control.ForeColor = _ForeColorSet[0];
        }

        private void pnlList_Paint(object sender, PaintEventArgs e)
        {
            if (_DropDownListColor != null)
            {
                // Draws a line in the gap below each of the first nine rows, at y 24, 49 and so
                // on.
                for (int i = 1; i < lblItemList.Length; i++)
                {
                    Pen pen = new Pen(_DropDownListColor[2], 1);
                    e.Graphics.DrawLine(pen, 0, (i * 25) - 1, pnlList.Width, (i * 25) - 1);
                    pen.Dispose();
                }
            }
        }

        /// <summary>
        /// Shared close path for item clicks and popup deactivation: it hides the form and returns
        /// the skin to normal.
        /// </summary>
        private void pnlList_Click(object sender, EventArgs e)
        {
            frmList.Visible = false;

            // Text
            lblText.Visible = true;

            _State = 0;
            _StateArrow = 0;

            UpdateBackgroundImage();
        }

        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < lblItemList.Length; i++)
            {
                // Row i shows item Value + i, or the matching entry of _SearchList when filtered;
                // unfiltered Value 3 shows items 3 to 12.
                int index = _SearchList.Count == 0 ? i + vScroll.Value : _SearchList[i + vScroll.Value];
                lblItemList[i].Text = _ObjectList[index].ToString();
                lblItemList[i].Tag = index;

                if (_DropDownListColor != null)
                {
                    // Highlights are recomputed from the pointer position, since scrolling changes
                    // which item sits under a still pointer.
                    Point point = lblItemList[i].PointToClient(Control.MousePosition);

                    Rectangle rect = new Rectangle(0, 0, lblItemList[i].Width, lblItemList[i].Height);

                    if (rect.Contains(point))
                    {
                        lblItemList[i].BackColor = _DropDownListColor[3];
                        lblItemList[i].ForeColor = Color.White;
                    }
                    else
                    {
                        lblItemList[i].BackColor = Color.Transparent;
                        lblItemList[i].ForeColor = _ForeColorSet[0];
                    }
                }
            }
        }

        private void pnlListMain_Paint(object sender, PaintEventArgs e)
        {
            // _DropDownListColor is read here without a null check, so it must be set before the
            // popup paints.
            Pen pen = new Pen(_DropDownListColor[1], 1);
            e.Graphics.DrawRectangle(pen, 0, 0, pnlListMain.Width - 1, pnlListMain.Height - 1);
            pen.Dispose();
        }

        private void pnlListMain_SizeChanged(object sender, EventArgs e)
        {
            if (vScroll.Enabled == true)
            {
                // A one-pixel inset for the border; with the bar, the list stops 10 pixels from
                // the right and the 9-pixel bar fills up to the border.
                pnlList.SetBounds(1, 1, pnlListMain.Width - 11, pnlListMain.Height - 2);
                vScroll.SetBounds(pnlList.Right, 1, 9, pnlListMain.Height - 2);
            }
            else
            {
                pnlList.SetBounds(1, 1, pnlListMain.Width - 2, pnlListMain.Height - 2);
            }
        }

        private void frmList_SizeChanged(object sender, EventArgs e)
        {
            // For direction 0 the panel starts one pixel above the control's bottom edge, below
            // the see-through band; its height is the form height minus the control height plus
            // one.
            if (_Direction == 0)
            {
                pnlListMain.SetBounds(0,  Height - 1, frmList.Width , frmList.Height - Height + 1 );
            }
            else
            {
                pnlListMain.SetBounds(0, 0, frmList.Width, frmList.Height - Height + 1);
            }
        }

        private void frmList_VisibleChanged(object sender, EventArgs e)
        {
            // Visible is the combo box's own visibility, so the popup is moved to the control's
            // screen position on every show and hide.
            if (Visible == true)
            {
                Point point = _Direction == 0 ? PointToScreen(new Point(0, 0)) : PointToScreen(new Point(0, Height - frmList.Height));
                frmList.SetBounds(point.X, point.Y, 0, 0, BoundsSpecified.Location);
            }
        }

        private void frmList_Activated(object sender, EventArgs e)
        {
            if (vScroll.Visible == true)
            {
                // Whenever the popup activates with a scroll bar showing, focus goes to the scroll
                // bar.
                vScroll.Focus();
            }
        }

        private void frmList_Deactivate(object sender, EventArgs e)
        {
            // Clicking outside the popup deactivates it and closes it through the same path as an
            // item click.
            pnlList_Click(this, EventArgs.Empty);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // frmList is a separate top-level form, not a child control, so it is disposed here
            // explicitly.
            if (disposing && (frmList != null))
            {
                frmList.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Code Writing 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 Code Writing 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Text
            // 
            this.lblText.Visible = true;
            this.lblText.BackColor = System.Drawing.Color.Transparent;
            this.lblText.TabIndex = 0;
            this.lblText.Text = "";
            this.lblText.AutoEllipsis = true;
            this.lblText.AutoSize = false;
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblText.MouseLeave += new System.EventHandler(this.txtBox_MouseLeave);
            this.lblText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtBox_MouseDown);
            this.lblText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtBox_MouseUp);
            this.lblText.MouseEnter += new System.EventHandler(this.txtBox_MouseEnter);           
            this.Controls.Add(this.lblText);
            // 
            // this
            // 
            this.MouseLeave += new System.EventHandler(this.CustomComboBox_MouseLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomComboBox_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CustomComboBox_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CustomComboBox_MouseMove);
            this.SizeChanged += new System.EventHandler(this.CustomComboBox_SizeChanged);
            this.MouseEnter += new System.EventHandler(this.CustomComboBox_MouseEnter);
            this.VisibleChanged += new System.EventHandler(this.CustomComboBox_VisibleChanged);
            this.EnabledChanged += new System.EventHandler(this.CustomComboBox_EnabledChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
