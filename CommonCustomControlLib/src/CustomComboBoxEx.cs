using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonCustomControlLib
{
    /// <summary>
    /// Owner-drawn combo box. The box is painted from BackgroundImageSet (0 left cap, 1 stretched
    /// centre) with the arrow from DropDownAreaImageSet[1] at the right; a click opens the item list
    /// below or above the box (Direction). Items are any objects, shown by ToString().
    /// DropDownListColor: list background, border, separator, highlighted row.
    /// </summary>
    public class CustomComboBoxEx : Control, System.ComponentModel.ISupportInitialize
    {
        public static class ComboBoxStyle
        {
            public const CustomComboBox.COMBO_STYLE DROPDOWN = CustomComboBox.COMBO_STYLE.MANUAL;
        }

        public Collection<object> _ObjectList = new Collection<object>();
        public Label lblText;

        private int _SelectedIndex = -1;
        private Image[] _BackgroundImageSet = new Image[2];
        private Image[] _DropDownAreaImageSet = new Image[2];
        private Color[] _DropDownListColor = new Color[] { Color.White, Color.Gray, Color.LightGray, Color.FromArgb(31, 141, 226) };
        private Color[] _ForeColorSet = new Color[] { Color.Black, Color.Black, Color.Black, Color.Gray };
        private int _HorizontalMargin = 5;
        private ToolStripDropDown _DropDown;
        private ListBox _List;

        public event EventHandler SelectionChanged;

        public CustomComboBoxEx()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            lblText = new Label { AutoSize = false, AutoEllipsis = true, BackColor = Color.Transparent, TextAlign = ContentAlignment.MiddleLeft, Text = "" };
            lblText.Click += (s, e) => OnClick(e);
            Controls.Add(lblText);
            LayoutLabel();
        }

        public CustomComboBox.COMBO_STYLE Style { get; set; }
        public CustomComboBox.ItemDirection Direction { get; set; }
        public bool SearchEnabled { get; set; }
        /// <summary>Most rows the open list shows before it scrolls; 0 means 10.</summary>
        public int nMaxDefaultViewer { get; set; }
        // Set by the designers; no caller reads it back.
        public int EditAbleIndex { get; set; }
        /// <summary>When true the open list widens to fit its longest item.</summary>
        public bool ExType { get; set; }

        public Image ScrollAreaImage { get; set; }
        public Image ThumbTopImage { get; set; }
        public Image ThumbTopSpanImage { get; set; }
        public Image ThumbMiddleImage { get; set; }
        public Image ThumbBottomImage { get; set; }
        public Image ThumbBottomSpanImage { get; set; }

        public Image[] BackgroundImageSet { get { return _BackgroundImageSet; } set { _BackgroundImageSet = value ?? new Image[2]; Invalidate(); } }
        public Image[] DropDownAreaImageSet { get { return _DropDownAreaImageSet; } set { _DropDownAreaImageSet = value ?? new Image[2]; LayoutLabel(); Invalidate(); } }
        public Color[] DropDownListColor { get { return _DropDownListColor; } set { _DropDownListColor = value; } }
        public Color[] ForeColorSet { get { return _ForeColorSet; } set { _ForeColorSet = value; UpdateText(); } }
        public int HorizontalMargin { get { return _HorizontalMargin; } set { _HorizontalMargin = value; LayoutLabel(); } }

        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; if (lblText != null) lblText.Font = value; }
        }

        public int Count { get { return _ObjectList.Count; } }

        /// <summary>
        /// An index outside the list is ignored (the designers set 0 before any item is added);
        /// Clear empties the selection. A change raises SelectionChanged; setting the same index
        /// only refreshes the text.
        /// </summary>
        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            set
            {
                if (value < 0 || value >= _ObjectList.Count) return;
                if (_SelectedIndex == value) { UpdateText(); return; }
                _SelectedIndex = value;
                UpdateText();
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Add(object obj)
        {
            _ObjectList.Add(obj);
            if (_SelectedIndex == -1) UpdateText();
        }

        public void Insert(int index, object obj)
        {
            _ObjectList.Insert(index, obj);
            if (_SelectedIndex >= index) _SelectedIndex++;
            UpdateText();
        }

        public void Clear()
        {
            _ObjectList.Clear();
            _SelectedIndex = -1;
            UpdateText();
        }

        /// <summary>The text of the item at index, "" for a missing or null item.</summary>
        public string GetItemText(int index)
        {
            if (index < 0 || index >= _ObjectList.Count || _ObjectList[index] == null) return "";
            return _ObjectList[index].ToString();
        }

        /// <summary>The text of the selected item, "" when nothing is selected.</summary>
        public string GetSelectedItemText()
        {
            return GetItemText(_SelectedIndex);
        }

        private void UpdateText()
        {
            if (lblText == null) return;
            lblText.Text = GetSelectedItemText();
            int state = Enabled ? 0 : 3;
            if (_ForeColorSet != null && state < _ForeColorSet.Length) lblText.ForeColor = _ForeColorSet[state];
            Invalidate();
        }

        private int ArrowWidth
        {
            get { return (_DropDownAreaImageSet != null && _DropDownAreaImageSet.Length > 1 && _DropDownAreaImageSet[1] != null) ? _DropDownAreaImageSet[1].Width : 15; }
        }

        private void LayoutLabel()
        {
            if (lblText == null) return;
            lblText.SetBounds(_HorizontalMargin, 0, Math.Max(0, Width - _HorizontalMargin - ArrowWidth), Height);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutLabel();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            UpdateText();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Image[] set = _BackgroundImageSet;
            if (set != null && set.Length > 1 && set[0] != null && set[1] != null)
            {
                g.DrawImage(set[0], new Rectangle(0, 0, set[0].Width, Height));
                g.DrawImage(set[1], new Rectangle(set[0].Width, 0, Math.Max(0, Width - set[0].Width), Height));
            }
            else
            {
                g.Clear(_DropDownListColor[0]);
                using (Pen p = new Pen(_DropDownListColor[1])) g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }
            if (_DropDownAreaImageSet != null && _DropDownAreaImageSet.Length > 1 && _DropDownAreaImageSet[1] != null)
                g.DrawImage(_DropDownAreaImageSet[1], Width - ArrowWidth, (Height - _DropDownAreaImageSet[1].Height) / 2);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Enabled && _ObjectList.Count > 0) ShowList();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!SearchEnabled) return;
            for (int i = 0; i < _ObjectList.Count; i++)
            {
                string text = GetItemText(i);
                if (text.Length > 0 && char.ToUpperInvariant(text[0]) == char.ToUpperInvariant(e.KeyChar)) { SelectedIndex = i; e.Handled = true; return; }
            }
        }

        private void ShowList()
        {
            if (_DropDown == null)
            {
                _List = new ListBox { BorderStyle = BorderStyle.None, IntegralHeight = false };
                _List.Click += (s, e) => { int i = _List.SelectedIndex; _DropDown.Close(); if (i >= 0) SelectedIndex = i; };
                _DropDown = new ToolStripDropDown { Padding = Padding.Empty };
                _DropDown.Items.Add(new ToolStripControlHost(_List) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false });
            }
            _List.BeginUpdate();
            _List.Items.Clear();
            for (int i = 0; i < _ObjectList.Count; i++) _List.Items.Add(GetItemText(i));
            _List.EndUpdate();
            _List.Font = Font;
            _List.BackColor = _DropDownListColor[0];
            _List.SelectedIndex = _SelectedIndex;
            int rows = Math.Min(_ObjectList.Count, nMaxDefaultViewer > 0 ? nMaxDefaultViewer : 10);
            int width = Width;
            if (ExType)
                for (int i = 0; i < _ObjectList.Count; i++)
                    width = Math.Max(width, TextRenderer.MeasureText(GetItemText(i), Font).Width + _HorizontalMargin * 2 + SystemInformation.VerticalScrollBarWidth);
            Size size = new Size(width, rows * _List.ItemHeight + 2);
            _List.Size = size;
            _DropDown.Items[0].Size = size;
            Point at = Direction == CustomComboBox.ItemDirection.UP ? new Point(0, -size.Height) : new Point(0, Height);
            _DropDown.Show(this, at);
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _DropDown != null) _DropDown.Dispose();
            base.Dispose(disposing);
        }
    }
}
