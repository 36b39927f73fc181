/*
 * Draws a skinned combo box that can also be searched, and runs its drop-down list in a separate
 * borderless top-most form. The control paints a cached bitmap that UpdateBackgroundImage builds
 * from four-frame image strips, picking the frame by _State; nothing is built until the first
 * OnPaint. Mouse handlers change _State and show or hide frmList, whose VisibleChanged and
 * SizeChanged handlers place it over the control and lay out the search box and list. SetList
 * fills ten fixed 25-pixel row labels from _ObjectList, filtered by the search text, and sizes the
 * form. When more items match than fit, vScroll_ValueChanged refills the rows as the list scrolls.
 * Picking a row sets SelectedIndex, which raises SelectionChanged only when the index changes, and
 * then closes the list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CommonLib;
using LannoRia;

namespace LannoRia
{
    public class CustomComboBox : PictureBox
    {
        public CustomComboBox()
        {
            this.InitializeComponent();

            // The search box lives in the drop-down form, not in this control; its mouse events
            // are forwarded to this control's handlers.
            this.txtBox = new TextBox();
            this.txtBox.BorderStyle = BorderStyle.None;
            this.txtBox.Visible = false;
            this.txtBox.TabIndex = 0;
            this.txtBox.Text = "";
            this.txtBox.ShortcutsEnabled = true;
            this.txtBox.TextAlign = HorizontalAlignment.Left;
            this.txtBox.TextChanged += new EventHandler(this.txtBox_TextChanged);
            this.txtBox.MouseLeave += new EventHandler(this.txtBox_MouseLeave);
            this.txtBox.MouseDown += new MouseEventHandler(this.txtBox_MouseDown);
            this.txtBox.MouseUp += new MouseEventHandler(this.txtBox_MouseUp);
            this.txtBox.MouseEnter += new EventHandler(this.txtBox_MouseEnter);
            this.txtBox.KeyDown += new KeyEventHandler(this.txtBox_KeyDown);
            this.txtBox.MouseWheel += new MouseEventHandler(this.txtBox_MouseWheel);

            this.pnlList = new Panel();
            this.pnlList.Visible = true;
            this.pnlList.Paint += new PaintEventHandler(this.pnlList_Paint);
            this.pnlList.Click += new EventHandler(this.pnlList_Click);

            // Ten fixed row labels are reused for every list; Tag holds the _ObjectList index a
            // row shows, or -1 for an empty row. Rows sit 25 pixels apart, matching the row height
            // SetList uses.
            this.lblItemList = new Label[10];
            for (int i = 0; i < this.lblItemList.Length; i++)
            {
                this.lblItemList[i] = new Label();
                this.lblItemList[i].AutoSize = false;
                this.lblItemList[i].TextAlign = ContentAlignment.MiddleLeft;
                this.lblItemList[i].Text = "";    
                this.lblItemList[i].Tag = -1;
                this.lblItemList[i].Click += new EventHandler(this.lblItem_Click);
                this.lblItemList[i].MouseEnter += new EventHandler(this.lblItem_MouseEnter);
                this.lblItemList[i].MouseLeave += new EventHandler(this.lblItem_MouseLeave);
                this.lblItemList[i].SetBounds(0, 25 * i, 0, 0, BoundsSpecified.Location);
                this.pnlList.Controls.Add(this.lblItemList[i]);
            }

            this.vScroll = new CustomVScrollBar();
            this.vScroll.Visible = false;
            this.vScroll.Enabled = false;
            this.vScroll.ScrollVisible = true;
            this.vScroll.ValueChanged += new EventHandler(this.vScroll_ValueChanged);

            this.pnlListMain = new Panel();
            this.pnlListMain.Visible = true;
            this.pnlListMain.Paint += new PaintEventHandler(this.pnlListMain_Paint);
            this.pnlListMain.SizeChanged += new EventHandler(this.pnlListMain_SizeChanged);
            this.pnlListMain.Controls.Add(this.pnlList);
            this.pnlListMain.Controls.Add(this.vScroll);

            // A top-level form is not clipped by the parent window, so the list can extend past
            // it; because it is outside Controls, Dispose frees it explicitly.
            this.frmList = new Form();
            this.frmList.TopMost = true;
            this.frmList.FormBorderStyle = FormBorderStyle.None;
            this.frmList.AutoScaleMode = AutoScaleMode.None;
            this.frmList.ShowInTaskbar = false;
            this.frmList.StartPosition = FormStartPosition.Manual;
            // Areas of the form that show its back colour become see-through, so where the form
            // lies over the control, the control's own image shows around the search box.
            this.frmList.TransparencyKey = this.frmList.BackColor;
            this.frmList.SizeChanged += new EventHandler(this.frmList_SizeChanged);
            this.frmList.VisibleChanged += new EventHandler(this.frmList_VisibleChanged);
            this.frmList.Activated += new EventHandler(this.frmList_Activated);
            this.frmList.Deactivate += new EventHandler(this.frmList_Deactivate);
            
            this.frmList.Controls.Add(this.txtBox);
            this.frmList.Controls.Add(this.pnlListMain);

            // Showing and hiding the form once at zero opacity creates it without a visible flash;
            // opacity is then set back so later showings are visible.
            this.frmList.Opacity = 0.0;
            this.frmList.Visible = true;
            this.frmList.Visible = false;
            this.frmList.Opacity = 100;
        }

        /// <summary>
        /// Element 0 is tiled across the control as background and element 1 is drawn once near the
        /// left edge; each image is four equal frames side by side, picked by _State.
        /// </summary>
        public Image[] BackgroundImageSet
        {
            get { return this._BackgroundImageSet; }
            set
            {
                this._BackgroundImageSet = value;
                this.UpdateBackgroundImage();
            }
        }
        /// <summary>
        /// Element 0 only supplies the arrow hit-zone width (a quarter of its width, or 15 when
        /// null); element 1 is the arrow drawn at the right edge. The array itself must be set
        /// before the control lays out or receives mouse presses.
        /// </summary>
        public Image[] DropDownAreaImageSet
        {
            get { return this._DropDownAreaImageSet; }
            set
            {
                this._DropDownAreaImageSet = value;
                this.UpdateBackgroundImage();
            }
        }

        /// <summary>
        /// Roles by index: 0 list back colour, 1 list border, 2 row separators, 3 highlighted row.
        /// Handlers read entries 1 to 3 directly, so four entries are needed.
        /// </summary>
        public Color[] DropDownListColor
        {
            get { return this._DropDownListColor; }
            set
            {
                this._DropDownListColor = value;
                if (this._DropDownListColor != null)
                    this.pnlList.BackColor = this._DropDownListColor[0];
                this.UpdateBackgroundImage();
            }
        }
        /// <summary>
        /// Indexed by _State for the header text colour, so it needs an entry for each state in use
        /// (0 to 2); entry 0 colours every list row.
        /// </summary>
        public Color[] ForeColorSet
        {
            get { return this._ForeColorSet; }
            set
            {
                this._ForeColorSet = value;

                for (int i = 0; i < lblItemList.Length; i++)
                    lblItemList[i].ForeColor = this._ForeColorSet[0];
                this.UpdateBackgroundImage();
            }
        }

        /// <summary>
        /// Out-of-range values, including -1, are ignored; only Clear or removing the last item
        /// resets the selection. Setting the current index again just refreshes the text and does
        /// not raise SelectionChanged.
        /// </summary>
        public int SelectedIndex
        {
            get { return this._SelectedIndex; }
            set
            {
                if (value >= 0 && value < this._ObjectList.Count)
                {
                    if (this._SelectedIndex != value)
                    {
                        this._SelectedIndex = value;
                        UpdateText();

                        if (this.SelectionChanged != null)
                            this.SelectionChanged(this, EventArgs.Empty);
                    }
                    else
                    {
                        UpdateText();
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the text untouched when nothing is selected; reassigning the same SelectedIndex
        /// comes here to pick up a changed ToString result.
        /// </summary>
        public void UpdateText()
        {
            if (this._SelectedIndex >= 0 && this._SelectedIndex < this._ObjectList.Count)
                this.lblText.Text = this._ObjectList[this._SelectedIndex].ToString();
        }

        public bool SearchEnabled
        {
            get { return this._SearchEnabled; }
            set { this._SearchEnabled = value; }
        }

        /// <summary>
        /// 0 opens the list below the control; any other value opens it above, with the search box
        /// at the bottom.
        /// </summary>
        public int Direction
        {
            get { return this._Direction; }
            set { this._Direction = value; }
        }

        public int Count
        {
            get { return _ObjectList.Count; }
        }

        /// <summary>
        /// Does not raise SelectionChanged, even when an item was selected.
        /// </summary>
        public void Clear()
        {
            _ObjectList.Clear();

            this.lblText.Text = "";
            this._SelectedIndex = -1;
        }

        public void Add(object obj)
        {
            _ObjectList.Add(obj);
        }

        /// <summary>
        /// Index may equal Count to append; other values are ignored. _SelectedIndex is not
        /// shifted, so inserting at or before it moves the selection onto another item.
        /// </summary>
        public void Insert(int index, object obj)
        {
            if (index >= 0 && index <= _ObjectList.Count)
                _ObjectList.Insert(index, obj);
        }

        public int IndexOf(object obj)
        {
            return _ObjectList.IndexOf(obj);
        }

        /// <summary>
        /// An absent object gives IndexOf -1, which RemoveAt ignores.
        /// </summary>
        public void Remove(object obj)
        {
            this.RemoveAt(this.IndexOf(obj));
        }

        public void RemoveAt(int index)
        {
            if (index >= 0 && index < _ObjectList.Count)
            {
                _ObjectList.RemoveAt(index);

                // Selection is reset only when the list empties; removing any other item leaves
                // _SelectedIndex on whichever item now holds that position, or past the end.
                if (this.Count == 0)
                {
                    this.lblText.Text = "";
                    this._SelectedIndex = -1;
                }
            }
        }

        public object GetObject(int index)
        {
            if (index >= 0 && index < _ObjectList.Count)
            {
                return _ObjectList[index];
            }

            return null;
        }

        /// <summary>
        /// Returns null while nothing is selected, because GetObject rejects -1.
        /// </summary>
        public object GetSelectedObject()
        {
            return this.GetObject(SelectedIndex);
        }

        /// <summary>
        /// Pushes the font into the inner labels and search box, so the rows and the text use the
        /// same font that SetList passes to MeasureString.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.lblText.Font = value;
                this.txtBox.Font = value;
                for (int i = 0; i < this.lblItemList.Length; i++)
                    this.lblItemList[i].Font = value;
            }
        }

        /// <summary>
        /// Row labels get a left padding of the margin minus 4 (6 for a margin of 10); the text
        /// label is then laid out again through the size handler.
        /// </summary>
        public int HorizontalMargin
        {
            get { return this._HorizontalMargin; }
            set
            {
                this._HorizontalMargin = value;
                for (int i = 0; i < this.lblItemList.Length; i++)
                    this.lblItemList[i].Padding = new Padding(this.HorizontalMargin - 4, 0, 0, 0);
                this.CustomComboBox_SizeChanged(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// These scroll images pass straight through to the list's scroll bar.
        /// </summary>
        public Image ScrollAreaImage
        {
            get { return this.vScroll.ScrollAreaImage; }
            set { this.vScroll.ScrollAreaImage = value; }
        }

        public Image ThumbTopImage
        {
            get { return this.vScroll.ThumbTopImage; }
            set { this.vScroll.ThumbTopImage = value; }
        }

        public Image ThumbTopSpanImage
        {
            get { return this.vScroll.ThumbTopSpanImage; }
            set { this.vScroll.ThumbTopSpanImage = value; }
        }

        public Image ThumbMiddleImage
        {
            get { return this.vScroll.ThumbMiddleImage; }
            set { this.vScroll.ThumbMiddleImage = value; }
        }

        public Image ThumbBottomImage
        {
            get { return this.vScroll.ThumbBottomImage; }
            set { this.vScroll.ThumbBottomImage = value; }
        }

        public Image ThumbBottomSpanImage
        {
            get { return this.vScroll.ThumbBottomSpanImage; }
            set { this.vScroll.ThumbBottomSpanImage = value; }
        }

        public event EventHandler SelectionChanged;

        private Collection<object> _ObjectList = new Collection<object>();
        /// <summary>
        /// Indices into _ObjectList of the items that match the search text; empty means the list
        /// is unfiltered and rows map straight to item indices.
        /// </summary>
        private Collection<int> _SearchList = new Collection<int>();

        private int _HorizontalMargin = 3;
        private int _SelectedIndex = -1;

        private Image[] _BackgroundImageSet;
        private Image[] _DropDownAreaImageSet;
        private Color[] _DropDownListColor;
        private Color[] _ForeColorSet;

        private Label lblText;
        private TextBox txtBox;
        private Form frmList;
        private Panel pnlListMain;
        private Panel pnlList;
        private Label[] lblItemList;
        private CustomVScrollBar vScroll;

        /// <summary>
        /// Column of the four-frame strips and index into ForeColorSet: 0 idle, 1 pointer over the
        /// control or search open, 2 list opened by a click.
        /// </summary>
        private int _State;
        private int _StateArrow;
        private bool _SearchEnabled;
        private int _Direction;
        /// <summary>
        /// False until the first paint; UpdateBackgroundImage does nothing before then, so property
        /// setters run during construction draw nothing.
        /// </summary>
        private bool _StartPaint;

        /// <summary>
        /// Cached rendering of the whole control, rebuilt by UpdateBackgroundImage and copied to
        /// the screen by OnPaint.
        /// </summary>
        private Image _ControlImage;
        private IContainer components;

        /// <summary>
        /// The first paint only builds the cached bitmap; its Invalidate call triggers a second
        /// paint that draws it. Later paints need _ControlImage, which exists only once both image
        /// sets have been assigned.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!_StartPaint)
            {
                _StartPaint = true;
                this.UpdateBackgroundImage();
            }
            else
            {
                base.OnPaintBackground(e);
                e.Graphics.DrawImage(this._ControlImage, 0, 0);
            }
        }

        private void UpdateBackgroundImage()
        {
            if (this._StartPaint)
            {
                if (this._BackgroundImageSet != null && this._DropDownAreaImageSet != null)
                {
                    // A fresh bitmap at the control's current size, so a resize needs another call
                    // here, which the size handler makes.
                    this._ControlImage = new Bitmap(this.Width, this.Height);

                    Graphics g = Graphics.FromImage(this._ControlImage);

                    if (this._BackgroundImageSet[0] != null && this._DropDownAreaImageSet[1] != null)
                    {
                        // Each strip holds four frames; the frame for _State starts _State
                        // quarters in. Example: a 400-pixel strip gives 100-pixel frames, and
                        // _State 2 reads from x 200.
                        int imageWidth = this._BackgroundImageSet[0].Width / 4;
                        int imageHeight = this._BackgroundImageSet[0].Height;
                        int imageLeft = this._State * this._BackgroundImageSet[0].Width / 4;

                        // Tiled across the full control width at the image's own height.
                        CommonFunc.DrawImage(g, this._BackgroundImageSet[0],        //Background
                                                0, 0, this.Width, imageHeight,      //dest position and size
                                                imageLeft, 0, imageWidth, imageHeight); //source position and size

                        imageWidth = this._BackgroundImageSet[1].Width / 4;
                        imageHeight = this._BackgroundImageSet[1].Height;
                        imageLeft = this._State * this._BackgroundImageSet[1].Width / 4;

                        // Drawn once at x 5, because the destination is exactly one frame wide.
                        CommonFunc.DrawImage(g, this._BackgroundImageSet[1],        //Background
                                             5, 0, imageWidth, imageHeight,   //dest position and size
                                             imageLeft, 0, imageWidth, imageHeight); //source position and size


                        imageWidth = this._DropDownAreaImageSet[1].Width / 4;
                        imageHeight = this._DropDownAreaImageSet[1].Height;
                        imageLeft = this._State * this._DropDownAreaImageSet[1].Width / 4;



                        // Right-aligned and vertically centred: a 30-pixel control with a 20-pixel
                        // arrow puts it at top 5.
                        int left = this._ControlImage.Width - imageWidth;
                        int top = (this.Height - imageHeight) / 2;

                        CommonFunc.DrawImage(g, this._DropDownAreaImageSet[1],        //Background
                                                left, top, imageWidth, imageHeight,   //dest position and size
                                                imageLeft, 0, imageWidth, imageHeight); //source position and size
                    }

                    

                    if (this._ForeColorSet != null)
                    {
                        this.lblText.ForeColor = this._ForeColorSet[this._State];
                        this.txtBox.ForeColor = this._ForeColorSet[this._State];
                    }

                    // Repaints with the new bitmap; this also runs when a strip was null and
                    // nothing was drawn into it.
                    this.Invalidate();
                    if (g != null) g.Dispose();
                }
            }
        }

        private void CustomComboBox_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
                this.CustomComboBox_SizeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Places the text between the left icon and the arrow zone and centres it by font height.
        /// Example: margin 10, icon strip 80 (frame 20), arrow zone 15 and width 200 give x 27 and
        /// width 145.
        /// </summary>
        private void CustomComboBox_SizeChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                int arrowWidth = this._DropDownAreaImageSet[0] != null ? this._DropDownAreaImageSet[0].Width / 4 : 15;
                this.lblText.SetBounds(this._HorizontalMargin - 3 + this._BackgroundImageSet[1].Width / 4,
                                        (this.Height - this.Font.Height) / 2,
                                        this.Width - this._HorizontalMargin * 2 - arrowWidth - this._BackgroundImageSet[1].Width / 4,
                                        this.Font.Height);
                this.UpdateBackgroundImage();
            }
        }

        /// <summary>
        /// Hides the list first, so showing it again raises VisibleChanged and moves the form back
        /// over the control.
        /// </summary>
        private void CustomComboBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.frmList.Visible = false;

            int arrowWidth = this._DropDownAreaImageSet[0] != null ? this._DropDownAreaImageSet[0].Width / 4 : 15;

            // Without search, every press toggles the list; with search, only the arrow zone does,
            // and a press elsewhere opens the search box instead. Example: with width 200 and an
            // arrow zone of 15, X from 185 to 199 counts as the arrow.
            if (this.SearchEnabled == false || (e.X > this.Width - arrowWidth - 1 && e.X < this.Width))
            {
                // Any state other than 2 opens the full list (SetList with an empty key) and
                // becomes 2; state 2 closes it and falls back to hover.
                int state = this._State != 2 ? 2 : 1;
                this.txtBox.Visible = false;
                this.SetList("");
                this.frmList.Visible = state == 2 ? true : false;
                this.lblText.Visible = true;

                this._State = state;
                this._StateArrow = state;

                this.UpdateBackgroundImage();
            }
            else
            {
                // Opens the search box only once; further presses while it shows leave it alone.
                // SetList(null) sizes the form to the control alone until text is typed.
                if (!this.txtBox.Visible)
                {
                    this.txtBox.Visible = true;
                    this.txtBox.Text = "";
                    this.SetList(null);
                    this.frmList.Visible = true;
                    this.lblText.Visible = false;

                    this._State = 1;
                    this._StateArrow = 0;

                    this.UpdateBackgroundImage();
                }
            }
        }

        /// <summary>
        /// Acts only from the idle state, returning the control to hover.
        /// </summary>
        private void CustomComboBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (this._State != 1 && this._State != 2)
            {
                this._State = 1;
                this._StateArrow = 0;

                int arrowWidth = this._DropDownAreaImageSet[0] != null ? this._DropDownAreaImageSet[0].Width / 4 : 15;

                if (e.X > this.Width - arrowWidth - 1 && e.X < this.Width)
                    this._StateArrow = 1;

                this.UpdateBackgroundImage();
            }
        }

        private void CustomComboBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (this._State != 2 && this._State != 2)
            {
                int state = 0;
                int arrowWidth = this._DropDownAreaImageSet[0] != null ? this._DropDownAreaImageSet[0].Width / 4 : 15;
                
                // The arrow zone is the last arrowWidth pixels of the control, the same test the
                // press handler uses.
                if (e.X > this.Width - arrowWidth - 1 && e.X < this.Width)
                    state = this._StateArrow == 0 ? 1 : this._StateArrow;

                if (this._StateArrow != state)
                {
                    this._StateArrow = state;
                    this.UpdateBackgroundImage();
                }
            }
        }

        /// <summary>
        /// Entering turns idle into hover; an open list keeps state 2.
        /// </summary>
        private void CustomComboBox_MouseEnter(object sender, EventArgs e)
        {
            if (this._State != 1 && this._State != 2)
            {
                this._State = 1;
                this.UpdateBackgroundImage();
            }
        }

        /// <summary>
        /// Leaving resets to idle unless a click opened the list, which keeps state 2 until the
        /// list closes.
        /// </summary>
        private void CustomComboBox_MouseLeave(object sender, EventArgs e)
        {
            if (this._State != 0 && this._State != 2)
            {
                this._State = 0;
                this._StateArrow = 0;
                this.UpdateBackgroundImage();
            }
        }

        private void CustomComboBox_EnabledChanged(object sender, EventArgs e)
        {
            this.UpdateBackgroundImage();
        }

        /// <summary>
        /// A null key collapses the form to the control alone; an empty key lists every item; any
        /// other text keeps the items whose ToString contains it, ignoring case, and records their
        /// indices in _SearchList. The form is then sized to the widest match and up to ten
        /// 25-pixel rows.
        /// </summary>
        private void SetList(string key)
        {
            int newWidth = this.Width - 2;
            int newHeight = this.Height - 1;
            int itemListIndex = 0;

            this._SearchList.Clear();

            // Every row is blanked first, so rows beyond the match count stay empty with Tag -1.
            for (int i = 0; i < this.lblItemList.Length; i++)
            {
                this.lblItemList[i].Text = "";
                this.lblItemList[i].Tag = -1;
                this.lblItemList[i].BackColor = Color.Transparent;
                this.lblItemList[i].ForeColor = this._ForeColorSet[0];
            }

            if (key != null)
            {
                int max = 0;
                for (int i = 0; i < this._ObjectList.Count; i++)
                {
                    string text = this._ObjectList[i].ToString();
                    if (key == "" ||  text.ToUpper().Contains(key.ToUpper()))
                    {
                        if (key != "")
                            this._SearchList.Add(i);
                        // Only the first ten matches fill rows here; all matches are still counted
                        // so the scroll range covers them.
                        if (itemListIndex < this.lblItemList.Length)
                        {
                            this.lblItemList[itemListIndex].Text = text;
                            this.lblItemList[itemListIndex].Tag = i;
                        }

                        // Width follows the match with the most characters, measured in the
                        // current font, not the one widest in pixels.
                        if (max < text.Length)
                        {
                            newWidth = CommonLib.CommUtil.MeasureString(text, this.Font).Width + this.HorizontalMargin * 2 - 8;
                            max = text.Length;
                        }

                        itemListIndex++;
                    }
                }

                // A scroll bar is needed only when more items match than the ten rows can hold.
                this.vScroll.Enabled = itemListIndex > this.lblItemList.Length;
                this.vScroll.Visible = this.vScroll.Enabled;

                if (this.vScroll.Enabled)
                {
                    // Keeps the form at least as wide as the control: 11 covers the 9-pixel bar
                    // plus the 2-pixel border added when the form is sized.
                    if (newWidth < this.Width - 11)
                        newWidth = this.Width - 11;

                    this.vScroll.Minimum = 0;
                    // Example: 30 matches give Maximum 20 and a thumb rate of 10/30; selected
                    // index 20 starts the view at 16, which puts it in the fifth row.
                    this.vScroll.Maximum = itemListIndex - this.lblItemList.Length;
                    this.vScroll.SmallChange = 1;
                    this.vScroll.ThumbSizeRate = (float)this.lblItemList.Length / (float)itemListIndex;
                    this.vScroll.Value = this._SelectedIndex - (this.lblItemList.Length - 1) / 2;
                    // Refills the rows from the scroll offset, replacing the first-ten fill done
                    // above.
                    this.vScroll_ValueChanged(this, EventArgs.Empty);

                    if (newWidth < this.Width - 11)
                        newWidth = this.Width - 11;
                }
                else
                {
                    // Without a bar, the 2-pixel border alone brings the form to the control's
                    // width.
                    if (newWidth < this.Width - 2)
                        newWidth = this.Width - 2;

                }

                for (int i = 0; i < this.lblItemList.Length; i++)
                {
                    // Only filled rows get a width; when the full list is shown, the selected row
                    // is highlighted as if the pointer were on it. pnlList.Controls[i] is
                    // lblItemList[i] because the constructor added only these labels, in order.
                    if ((int)this.lblItemList[i].Tag != -1)
                    {
                        this.lblItemList[i].SetBounds(0, 0, newWidth, 24, BoundsSpecified.Size);
                        if (key == "" && (int)this.lblItemList[i].Tag == this._SelectedIndex)
                            this.lblItem_MouseEnter(this.pnlList.Controls[i], EventArgs.Empty);
                    }
                }

                // Adds one 25-pixel band per shown row, capped at ten, and one empty band when
                // nothing matches. Example: a 30-pixel control with 3 matches gets height 105.
                newHeight = this.Height + (itemListIndex == 0 ? 25 : itemListIndex > this.lblItemList.Length ? 25 * this.lblItemList.Length : itemListIndex * 25);
            }

            // Form width is the list width plus the 2-pixel border and, with a scroll bar, its 9
            // pixels; the resize triggers frmList_SizeChanged, which lays out the panels.
            this.frmList.SetBounds(0, 0, newWidth + 2 + (this.vScroll.Enabled ? 9 : 0) , newHeight, BoundsSpecified.Size);
        }

        #region EventHandle
        /// <summary>
        /// Clearing the text collapses the list instead of showing every item.
        /// </summary>
        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            this.SetList(txtBox.Text == "" ? null : txtBox.Text);
        }

        private void txtBox_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        /// <summary>
        /// Offsets by the sender's position so coordinates land in this control's space; lblText
        /// uses this handler too. The list form starts at this control's left edge, so the X that
        /// the arrow tests read also matches for the search box.
        /// </summary>
        private void txtBox_MouseDown(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + control.Left, e.Y + control.Top, e.Delta));
        }

        private void txtBox_MouseUp(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            this.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + control.Left, e.Y + control.Top, e.Delta));
        }

        private void txtBox_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        /// <summary>
        /// Escape hides the search box and the list but leaves _State as it was.
        /// </summary>
        private void txtBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.lblText.Visible = true;
                this.txtBox.Visible = false;
                this.frmList.Visible = false;
            }
        }

        /// <summary>
        /// The wheel over the search box scrolls the list.
        /// </summary>
        private void txtBox_MouseWheel(object sender, MouseEventArgs e)
        {
            this.vScroll.SendMouseWheelEvent(sender, e);
        }

        /// <summary>
        /// Empty rows carry Tag -1 and do nothing. Selecting may raise SelectionChanged before the
        /// list closes.
        /// </summary>
        private void lblItem_Click(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            if ((int)control.Tag != -1)
            {
                this.SelectedIndex = (int)control.Tag;
                this.pnlList_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Highlights only the entered row and resets every other one, so at most one row is
        /// marked. Rows stay plain when no list colours are set.
        /// </summary>
        private void lblItem_MouseEnter(object sender, EventArgs e)
        {
            if (this._DropDownListColor != null)
            {
                Control control = (Control)sender;

                for (int i = 0; i < this.lblItemList.Length; i++)
                {
                    if (control.Equals(this.lblItemList[i]) && (int)control.Tag != -1)
                    {
                        this.lblItemList[i].BackColor = this._DropDownListColor[3];
                        this.lblItemList[i].ForeColor = Color.White;
                    }
                    else
                    {
                        this.lblItemList[i].BackColor = Color.Transparent;
                        this.lblItemList[i].ForeColor = this._ForeColorSet[0];
                    }
                }
            }
        }

        private void lblItem_MouseLeave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            control.BackColor = Color.Transparent;
            control.ForeColor = this._ForeColorSet[0];
        }

        private void pnlList_Paint(object sender, PaintEventArgs e)
        {
            // Separator lines fall on the last pixel of each 25-pixel band (y 24, 49 and so on),
            // between the ten rows.
            if (this._DropDownListColor != null)
            {
                using (Pen pnl = new Pen(this._DropDownListColor[2], 1))
                    for (int i = 1; i < this.lblItemList.Length; i++)
                        e.Graphics.DrawLine(pnl, 0, i * 25 - 1, pnlList.Width, i * 25 - 1);
            }
        }

        /// <summary>
        /// Shared closing path for item clicks and form deactivation: hides the list and search box
        /// and returns to idle.
        /// </summary>
        private void pnlList_Click(object sender, EventArgs e)
        {
            this.frmList.Visible = false;

            this.lblText.Visible = true;
            this.txtBox.Visible = false;

            this._State = 0;
            this._StateArrow = 0;
            this.UpdateBackgroundImage();
        }

        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < this.lblItemList.Length; i++)
            {
                // Row i shows item i + Value, or with a filter the (i + Value)-th match. Example:
                // Value 5 with no filter puts item 5 in row 0. Relies on Value staying within the
                // 0..Maximum range set in SetList.
                int index = this._SearchList.Count == 0 ? i + this.vScroll.Value : this._SearchList[i + this.vScroll.Value];
                this.lblItemList[i].Text = this._ObjectList[index].ToString();
                this.lblItemList[i].Tag = index;

                if (this._DropDownListColor != null)
                {
                    // While scrolling, rows change under a still pointer, so the highlight follows
                    // whichever row the pointer is now over.
                    Point point = this.lblItemList[i].PointToClient(Control.MousePosition);
                    Rectangle rect = new Rectangle(0, 0, this.lblItemList[i].Width, this.lblItemList[i].Height);

                    if (rect.Contains(point))
                    {
                        this.lblItemList[i].BackColor = this._DropDownListColor[3];
                        this.lblItemList[i].ForeColor = Color.White;
                    }
                    else
                    {
                        this.lblItemList[i].BackColor = Color.Transparent;
                        this.lblItemList[i].ForeColor = this._ForeColorSet[0];
                    }
                }
            }
        }

        private void pnlListMain_Paint(object sender, PaintEventArgs e)
        {
            // One-pixel frame around the whole list in colour 1; needs DropDownListColor set
            // before the list is shown.
            Pen pen = new Pen(this._DropDownListColor[1], 1);
            e.Graphics.DrawRectangle(pen, 0, 0, this.pnlListMain.Width - 1, this.pnlListMain.Height - 1);
            pen.Dispose();
        }

        /// <summary>
        /// With a scroll bar the rows give up 10 pixels, so the 9-pixel bar fits inside the 1-pixel
        /// border.
        /// </summary>
        private void pnlListMain_SizeChanged(object sender, EventArgs e)
        {
            if (this.vScroll.Enabled)
            {
                this.pnlList.SetBounds(1, 1, pnlListMain.Width - 11, pnlListMain.Height - 2);
                this.vScroll.SetBounds(this.pnlList.Right, 1, 9, this.pnlListMain.Height - 2);
            }
            else
                this.pnlList.SetBounds(1, 1, this.pnlListMain.Width - 2, this.pnlListMain.Height - 2);
        }

        /// <summary>
        /// Direction 0 puts the search box over the control at the top and the list below,
        /// overlapping the control's last pixel row; otherwise the list sits above and the search
        /// box at the bottom.
        /// </summary>
        private void frmList_SizeChanged(object sender, EventArgs e)
        {
            int arrowWidth = this._DropDownAreaImageSet != null && this._DropDownAreaImageSet[0] != null ? this._DropDownAreaImageSet[0].Width / 4 : 15;

            if (this._Direction == 0)
            {
                this.txtBox.SetBounds(this._HorizontalMargin, (this.Height - this.txtBox.Height) / 2,
                                        this.Width - this._HorizontalMargin * 2 - arrowWidth, this.txtBox.Height);
                this.pnlListMain.SetBounds(0, this.Height - 1, this.frmList.Width, this.frmList.Height - this.Height + 1);
            }
            else
            {
                this.pnlListMain.SetBounds(0, 0, this.frmList.Width, this.frmList.Height - this.Height + 1);
                this.txtBox.SetBounds(this._HorizontalMargin, this.pnlListMain.Height + (this.Height - this.txtBox.Height) / 2,
                                        this.Width - this._HorizontalMargin * 2 - arrowWidth, this.txtBox.Height);
            }
        }

        /// <summary>
        /// Runs on both show and hide; for any Direction other than 0, the form's bottom lines up
        /// with the control's bottom, so the list grows upward.
        /// </summary>
        private void frmList_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Point point = this._Direction == 0 ? this.PointToScreen(new Point(0, 0)) : this.PointToScreen(new Point(0, this.Height - this.frmList.Height));
                this.frmList.SetBounds(point.X, point.Y, 0, 0, BoundsSpecified.Location);
            }
        }

        /// <summary>
        /// Focus goes to the search box for typing, or else to the scroll bar when one is shown.
        /// </summary>
        private void frmList_Activated(object sender, EventArgs e)
        {
            if (this.txtBox.Visible)
                this.txtBox.Focus();
            else if (this.vScroll.Visible)
                this.vScroll.Focus();
        }

        private void frmList_Deactivate(object sender, EventArgs e)
        {
            // A press on the control itself is left to CustomComboBox_MouseDown, which toggles the list.
            if (Control.MouseButtons != MouseButtons.None && this.ClientRectangle.Contains(this.PointToClient(Control.MousePosition)))
                return;
            // Focus moving anywhere else closes the list.
            this.pnlList_Click(this, EventArgs.Empty);
        }
        #endregion EventHanlde

        /// <summary>
        /// frmList is a top-level form outside this control's Controls, so it is disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            if (disposing && (this.frmList != null))
                this.frmList.Dispose();

            base.Dispose(disposing);
        }
        #region
        /// <summary>
        /// lblText covers the middle of the control, so its mouse events are routed through the
        /// txtBox handlers to reach this control's own handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblText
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
            // 
            // CustomComboBox
            // 
            this.Controls.Add(this.lblText);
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
