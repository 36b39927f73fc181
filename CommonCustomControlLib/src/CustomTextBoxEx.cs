using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomDatePicker
{
    /// <summary>
    /// Text box whose background is blended with its parent: BackAlpha 255 is the plain back
    /// colour, lower values let the parent's colour through.
    /// </summary>
    public class AlphaBlendTextBox : TextBox
    {
        private int _BackAlpha = 255;
        private Color _SetBackColor = SystemColors.Window;

        public int BackAlpha
        {
            get { return _BackAlpha; }
            set { _BackAlpha = Math.Max(0, Math.Min(255, value)); ApplyBackColor(); }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { _SetBackColor = value; ApplyBackColor(); }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            ApplyBackColor();
        }

        private void ApplyBackColor()
        {
            Color under = Parent != null ? Parent.BackColor : SystemColors.Window;
            int a = _BackAlpha;
            base.BackColor = Color.FromArgb(
                (_SetBackColor.R * a + under.R * (255 - a)) / 255,
                (_SetBackColor.G * a + under.G * (255 - a)) / 255,
                (_SetBackColor.B * a + under.B * (255 - a)) / 255);
        }
    }
}

namespace CommonCustomControlLib
{
    /// <summary>
    /// Skinned single-line text box: BackgroundImageSet 0 left cap, 1 stretched centre, 2 right
    /// cap; the text sits HorizontalMargin in from the sides. CharacterSet, when not empty, is the
    /// only characters that can be typed; UpperCaseOnly turns typed letters to capitals.
    /// </summary>
    public class CustomTextBoxEx : UserControl
    {
        private readonly CustomDatePicker.AlphaBlendTextBox txtBox;
        private Image[] _BackgroundImageSet = new Image[3];
        private Color[] _ForeColorSet = new Color[] { Color.Black, Color.Black, Color.Black, Color.Gray };
        private int _HorizontalMargin = 5;

        public new event EventHandler TextChanged;

        public CustomTextBoxEx()
        {
            txtBox = new CustomDatePicker.AlphaBlendTextBox { BorderStyle = BorderStyle.None };
            txtBox.TextChanged += (s, e) => TextChanged?.Invoke(this, e);
            txtBox.KeyPress += TxtBox_KeyPress;
            txtBox.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(txtBox);
            LayoutTextBox();
        }

        public CustomDatePicker.AlphaBlendTextBox TextBox { get { return txtBox; } }
        public CustomTextBox.TextStyle Style { get; set; }
        public string CharacterSet { get; set; } = "";
        public bool UpperCaseOnly { get; set; }

        public Image[] BackgroundImageSet { get { return _BackgroundImageSet; } set { _BackgroundImageSet = value ?? new Image[3]; Invalidate(); } }
        public Color[] ForeColorSet { get { return _ForeColorSet; } set { _ForeColorSet = value; ApplyForeColor(); } }
        public int HorizontalMargin { get { return _HorizontalMargin; } set { _HorizontalMargin = value; LayoutTextBox(); } }

        public int BackAlpha { get { return txtBox.BackAlpha; } set { txtBox.BackAlpha = value; } }
        public override string Text { get { return txtBox.Text; } set { txtBox.Text = value; } }
        public override Font Font { get { return base.Font; } set { base.Font = value; txtBox.Font = value; LayoutTextBox(); } }
        public HorizontalAlignment TextAlign { get { return txtBox.TextAlign; } set { txtBox.TextAlign = value; } }
        public char PasswordChar { get { return txtBox.PasswordChar; } set { txtBox.PasswordChar = value; } }
        public int MaxLength { get { return txtBox.MaxLength; } set { txtBox.MaxLength = value; } }
        public bool MultiLine { get { return txtBox.Multiline; } set { txtBox.Multiline = value; LayoutTextBox(); } }
        public bool UseSystemPasswordChar { get { return txtBox.UseSystemPasswordChar; } set { txtBox.UseSystemPasswordChar = value; } }
        public bool ReadOnly { get { return txtBox.ReadOnly; } set { txtBox.ReadOnly = value; } }
        public bool ShortcutsEnabled { get { return txtBox.ShortcutsEnabled; } set { txtBox.ShortcutsEnabled = value; } }

        private void TxtBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar)) return;
            if (!string.IsNullOrEmpty(CharacterSet) && CharacterSet.IndexOf(e.KeyChar) < 0) { e.Handled = true; return; }
            if (UpperCaseOnly && char.IsLower(e.KeyChar)) e.KeyChar = char.ToUpperInvariant(e.KeyChar);
        }

        private void ApplyForeColor()
        {
            int state = Enabled ? 0 : 3;
            if (_ForeColorSet != null && state < _ForeColorSet.Length) txtBox.ForeColor = _ForeColorSet[state];
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            ApplyForeColor();
        }

        private void LayoutTextBox()
        {
            if (txtBox == null) return;
            if (txtBox.Multiline)
                txtBox.SetBounds(_HorizontalMargin, 2, Math.Max(0, Width - _HorizontalMargin * 2), Math.Max(0, Height - 4));
            else
                txtBox.SetBounds(_HorizontalMargin, (Height - txtBox.Height) / 2, Math.Max(0, Width - _HorizontalMargin * 2), txtBox.Height);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutTextBox();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            SkinPainter.PaintThreePart(e.Graphics, _BackgroundImageSet, ClientRectangle);
        }
    }

    internal static class SkinPainter
    {
        /// <summary>Left cap, stretched centre, right cap; does nothing while any part is missing.</summary>
        public static void PaintThreePart(Graphics g, Image[] set, Rectangle r)
        {
            if (set == null || set.Length < 3 || set[0] == null || set[1] == null || set[2] == null) return;
            g.DrawImage(set[0], new Rectangle(r.X, r.Y, set[0].Width, r.Height));
            g.DrawImage(set[1], new Rectangle(r.X + set[0].Width, r.Y, Math.Max(0, r.Width - set[0].Width - set[2].Width), r.Height));
            g.DrawImage(set[2], new Rectangle(r.Right - set[2].Width, r.Y, set[2].Width, r.Height));
        }
    }

    public class CustomCheckBoxEx : CheckBox
    {
        public CustomCheckBox.CheckBoxStyle Style { get; set; }
    }
}
