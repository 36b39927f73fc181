using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CommonCustomControlLib.CustomDateTimePicker
{
    /// <summary>
    /// Time (or date) field with spin buttons: a masked DateTimePicker and two image buttons
    /// (SpinUp / SpinDown, painted from their image sets) that step the field by one.
    /// </summary>
    public class CustomDateTimePicker : UserControl
    {
        public enum PickerStyle { Time = 0, Date = 1 }

        private readonly DateTimePicker _Picker;
        private readonly CustomButtonEx _SpinUp;
        private readonly CustomButtonEx _SpinDown;
        private PickerStyle _Style;

        public CustomDateTimePicker()
        {
            _Picker = new DateTimePicker { ShowUpDown = true };
            _SpinUp = new CustomButtonEx { Text = "", TabStop = false, Size = new Size(23, 11) };
            _SpinDown = new CustomButtonEx { Text = "", TabStop = false, Size = new Size(23, 11) };
            _SpinUp.Click += (s, e) => Step(1);
            _SpinDown.Click += (s, e) => Step(-1);
            Controls.Add(_SpinUp);
            Controls.Add(_SpinDown);
            Controls.Add(_Picker);
            Style = PickerStyle.Time;
            LayoutParts();
        }

        public PickerStyle Style
        {
            get { return _Style; }
            set
            {
                _Style = value;
                _Picker.Format = DateTimePickerFormat.Custom;
                _Picker.CustomFormat = value == PickerStyle.Time ? "HH:mm:ss" : "yyyy-MM-dd";
            }
        }

        public Image[] SpinUpBackgroundImageSet { get { return _SpinUp.BackgroundImageSet; } set { _SpinUp.BackgroundImageSet = value; } }
        public Image[] SpinDownBackgroundImageSet { get { return _SpinDown.BackgroundImageSet; } set { _SpinDown.BackgroundImageSet = value; } }
        public Size SpinUpBtSize { get { return _SpinUp.Size; } set { _SpinUp.Size = value; _SpinDown.Size = value; LayoutParts(); } }
        public Point SpinDownLocation { get { return _SpinDown.Location; } set { _SpinDown.Location = value; } }

        /// <summary>The value shown: the time of day for the time style, the date for the date style.</summary>
        public DateTime GetTime()
        {
            return _Picker.Value;
        }

        private void Step(int delta)
        {
            DateTime v = _Picker.Value;
            DateTime next = _Style == PickerStyle.Time ? v.AddSeconds(delta) : v.AddDays(delta);
            if (next >= _Picker.MinDate && next <= _Picker.MaxDate) _Picker.Value = next;
        }

        private void LayoutParts()
        {
            if (_SpinUp == null || _SpinDown == null || _Picker == null) return;
            int bw = _SpinUp.Width;
            _Picker.SetBounds(0, 0, Math.Max(0, Width - bw), Height);
            _SpinUp.Location = new Point(Width - bw, 0);
            _SpinDown.Location = new Point(Width - bw, _SpinUp.Height);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutParts();
        }

        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; if (_Picker != null) _Picker.Font = value; }
        }
    }

    /// <summary>Date field showing "yyyy-MM-dd"; the callers' calendar panel writes the chosen day into it.</summary>
    public class CustomCalendarPicker : UserControl
    {
        private readonly TextBox _Text;

        public CustomCalendarPicker()
        {
            _Text = new TextBox { ReadOnly = true, Dock = DockStyle.Fill, Text = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) };
            Controls.Add(_Text);
        }

        /// <summary>The date text shown, "yyyy-MM-dd".</summary>
        public string GetCurrentDate()
        {
            return _Text.Text;
        }

        public void SetCalendarText(string text)
        {
            _Text.Text = text ?? "";
        }
    }
}
