using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonCustomControlLib
{
    /// <summary>
    /// IPv4 input of four octet boxes. Text is the four octets joined by dots, so an empty box
    /// reads "...". Setting Text splits on dots, keeps the digits of each part and caps an octet
    /// at 255. A typed dot, or a third digit, moves to the next octet; Backspace in an empty octet
    /// moves back. OnClickIPTextBox is raised when the user clicks or types in an octet.
    /// </summary>
    public class CustomIPInputBoxEx : UserControl
    {
        private readonly TextBox[] _Octets = new TextBox[4];
        private readonly Label[] _Dots = new Label[3];
        private Image[] _BackgroundImageSet = new Image[3];
        private Color[] _ForeColorSet = new Color[] { Color.Black, Color.Black, Color.Black, Color.Gray };
        private bool _Setting;

        public event EventHandler OnClickIPTextBox;

        public CustomIPInputBoxEx()
        {
            for (int i = 0; i < 4; i++)
            {
                TextBox t = new TextBox { BorderStyle = BorderStyle.None, MaxLength = 3, TextAlign = HorizontalAlignment.Center, Tag = i };
                t.KeyPress += Octet_KeyPress;
                t.KeyDown += Octet_KeyDown;
                t.TextChanged += Octet_TextChanged;
                t.MouseDown += (s, e) => OnClickIPTextBox?.Invoke(this, EventArgs.Empty);
                _Octets[i] = t;
                Controls.Add(t);
            }
            for (int i = 0; i < 3; i++)
            {
                _Dots[i] = new Label { Text = ".", AutoSize = false, TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.Transparent };
                Controls.Add(_Dots[i]);
            }
            LayoutOctets();
        }

        public CustomTextBox.TextStyle Style { get; set; }
        public Image[] BackgroundImageSet { get { return _BackgroundImageSet; } set { _BackgroundImageSet = value ?? new Image[3]; Invalidate(); } }
        public Color[] ForeColorSet { get { return _ForeColorSet; } set { _ForeColorSet = value; ApplyColors(); } }

        public override string Text
        {
            get { return string.Join(".", Array.ConvertAll(_Octets, t => t.Text)); }
            set
            {
                string[] parts = (value ?? "").Split('.');
                _Setting = true;
                for (int i = 0; i < 4; i++)
                    _Octets[i].Text = i < parts.Length ? NormalizeOctet(parts[i]) : "";
                _Setting = false;
            }
        }

        /// <summary>The digits of part, at most three, capped at 255; "" when it has none.</summary>
        private static string NormalizeOctet(string part)
        {
            string digits = "";
            foreach (char c in part)
                if (c >= '0' && c <= '9' && digits.Length < 3) digits += c;
            if (digits.Length == 0) return "";
            return Math.Min(int.Parse(digits), 255).ToString();
        }

        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; foreach (TextBox t in _Octets) t.Font = value; foreach (Label l in _Dots) l.Font = value; LayoutOctets(); }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; ApplyColors(); }
        }

        private void ApplyColors()
        {
            if (_Octets[0] == null) return;
            int state = Enabled ? 0 : 3;
            Color fore = (_ForeColorSet != null && state < _ForeColorSet.Length) ? _ForeColorSet[state] : ForeColor;
            foreach (TextBox t in _Octets) { t.BackColor = BackColor; t.ForeColor = fore; }
        }

        private void Octet_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox t = (TextBox)sender;
            int i = (int)t.Tag;
            OnClickIPTextBox?.Invoke(this, EventArgs.Empty);
            if (e.KeyChar == '.')
            {
                e.Handled = true;
                if (i < 3 && t.Text.Length > 0) { _Octets[i + 1].Focus(); _Octets[i + 1].SelectAll(); }
                return;
            }
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true;
        }

        private void Octet_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox t = (TextBox)sender;
            int i = (int)t.Tag;
            if (e.KeyCode == Keys.Back && t.Text.Length == 0 && i > 0)
            {
                _Octets[i - 1].Focus();
                _Octets[i - 1].SelectionStart = _Octets[i - 1].Text.Length;
            }
        }

        private void Octet_TextChanged(object sender, EventArgs e)
        {
            if (_Setting) return;
            TextBox t = (TextBox)sender;
            int i = (int)t.Tag;
            string normal = NormalizeOctet(t.Text);
            if (normal != t.Text) { t.Text = normal; t.SelectionStart = normal.Length; }
            if (t.Text.Length == 3 && i < 3 && t.Focused) { _Octets[i + 1].Focus(); _Octets[i + 1].SelectAll(); }
            OnTextChanged(EventArgs.Empty);
        }

        private void LayoutOctets()
        {
            if (_Octets[3] == null || _Dots[2] == null) return;
            int dotW = 6;
            int w = Math.Max(0, (Width - 3 * dotW - 8) / 4);
            int h = _Octets[0].PreferredHeight;
            int y = (Height - h) / 2;
            int x = 4;
            for (int i = 0; i < 4; i++)
            {
                _Octets[i].SetBounds(x, y, w, h);
                x += w;
                if (i < 3) { _Dots[i].SetBounds(x, y, dotW, h); x += dotW; }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutOctets();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            ApplyColors();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            SkinPainter.PaintThreePart(e.Graphics, _BackgroundImageSet, ClientRectangle);
        }
    }
}
