using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonCustomControlLib
{
    /// <summary>
    /// Borderless form with its own title bar: FormHeader (drag it to move the form) holds the
    /// Close, Maximize/Restore and Minimize buttons, each painted from its image set (a four-frame
    /// strip); FormBody holds the content. SizeChangeMode shows Maximize/Restore and Minimize;
    /// Resizable lets the edges be dragged.
    /// </summary>
    public class CustomForm : Form
    {
        private const int HeaderHeight = 29;
        private const int ResizeBorder = 5;

        protected Panel FormHeader;
        protected Panel FormBody;
        private Point _DragStart;
        private bool _Dragging;
        private bool _SizeChangeMode;

        public CustomForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            FormBody = new Panel { Name = "FormBody", Dock = DockStyle.Fill };
            FormHeader = new Panel { Name = "FormHeader", Dock = DockStyle.Top, Height = HeaderHeight };
            Controls.Add(FormBody);
            Controls.Add(FormHeader);

            CloseButton = NewHeaderButton("CloseButton", (s, e) => Close());
            MaximizeButton = NewHeaderButton("MaximizeButton", (s, e) => { WindowState = FormWindowState.Maximized; UpdateHeaderButtons(); });
            RestoreButton = NewHeaderButton("RestoreButton", (s, e) => { WindowState = FormWindowState.Normal; UpdateHeaderButtons(); });
            MinimizeButton = NewHeaderButton("MinimizeButton", (s, e) => WindowState = FormWindowState.Minimized);

            FormHeader.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left && WindowState == FormWindowState.Normal) { _Dragging = true; _DragStart = e.Location; } };
            FormHeader.MouseMove += (s, e) => { if (_Dragging) Location = new Point(Location.X + e.X - _DragStart.X, Location.Y + e.Y - _DragStart.Y); };
            FormHeader.MouseUp += (s, e) => _Dragging = false;
            FormHeader.Resize += (s, e) => UpdateHeaderButtons();
            UpdateHeaderButtons();
        }

        public CustomButtonEx CloseButton { get; set; }
        public CustomButtonEx MaximizeButton { get; set; }
        public CustomButtonEx MinimizeButton { get; set; }
        public CustomButtonEx RestoreButton { get; set; }

        public Image CloseButtonImageSet { get { return GetImage(CloseButton); } set { SetImage(CloseButton, value); } }
        public Image MaximizeButtonImageSet { get { return GetImage(MaximizeButton); } set { SetImage(MaximizeButton, value); } }
        public Image MinimizeButtonImageSet { get { return GetImage(MinimizeButton); } set { SetImage(MinimizeButton, value); } }
        public Image RestoreButtonImageSet { get { return GetImage(RestoreButton); } set { SetImage(RestoreButton, value); } }

        /// <summary>When true the form's edges can be dragged to resize it.</summary>
        public bool Resizable { get; set; } = true;

        /// <summary>When true the header shows Minimize and Maximize (or Restore).</summary>
        public bool SizeChangeMode
        {
            get { return _SizeChangeMode; }
            set { _SizeChangeMode = value; UpdateHeaderButtons(); }
        }

        /// <summary>False shows Minimize and Maximize (Restore) beside Close, as SizeChangeMode does.</summary>
        protected bool m_bHideUpperIcons
        {
            get { return !SizeChangeMode; }
            set { SizeChangeMode = !value; }
        }

        private CustomButtonEx NewHeaderButton(string name, EventHandler click)
        {
            CustomButtonEx b = new CustomButtonEx { Name = name, Size = new Size(17, 17), Text = "", TabStop = false, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            b.Click += click;
            FormHeader.Controls.Add(b);
            return b;
        }

        private static Image GetImage(CustomButtonEx b)
        {
            return (b != null && b.BackgroundImageSet.Length > 3) ? b.BackgroundImageSet[3] : null;
        }

        private void SetImage(CustomButtonEx b, Image image)
        {
            if (b == null) return;
            b.BackgroundImageSet = new Image[] { null, null, null, image };
            if (image != null) b.Size = new Size(Math.Max(1, image.Width / 4), image.Height);
            UpdateHeaderButtons();
        }

        /// <summary>Lines the shown header buttons up from the right: Close, Maximize or Restore, Minimize.</summary>
        private void UpdateHeaderButtons()
        {
            if (FormHeader == null || CloseButton == null || MaximizeButton == null || RestoreButton == null || MinimizeButton == null) return;
            bool maximized = WindowState == FormWindowState.Maximized;
            MaximizeButton.Visible = _SizeChangeMode && !maximized;
            RestoreButton.Visible = _SizeChangeMode && maximized;
            MinimizeButton.Visible = _SizeChangeMode;
            int x = FormHeader.Width - 6;
            CustomButtonEx[] shown = _SizeChangeMode ? new[] { CloseButton, maximized ? RestoreButton : MaximizeButton, MinimizeButton } : new[] { CloseButton };
            foreach (CustomButtonEx b in shown)
            {
                x -= b.Width;
                b.Location = new Point(x, (FormHeader.Height - b.Height) / 2);
                x -= 2;
            }
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_NCHITTEST = 0x84;
            base.WndProc(ref m);
            if (m.Msg != WM_NCHITTEST || !Resizable || WindowState != FormWindowState.Normal) return;
            int lp = m.LParam.ToInt32();
            Point p = PointToClient(new Point((short)(lp & 0xFFFF), (short)((lp >> 16) & 0xFFFF)));
            bool left = p.X < ResizeBorder, right = p.X >= ClientSize.Width - ResizeBorder;
            bool top = p.Y < ResizeBorder, bottom = p.Y >= ClientSize.Height - ResizeBorder;
            int hit = top ? (left ? 13 : right ? 14 : 12) : bottom ? (left ? 16 : right ? 17 : 15) : left ? 10 : right ? 11 : 0;
            if (hit != 0) m.Result = (IntPtr)hit;
        }
    }
}
