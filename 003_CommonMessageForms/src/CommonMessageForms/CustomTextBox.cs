/*
 * A panel that hosts a borderless AlphaBlendTextBox and paints a skinned frame behind it. It picks
 * one of four frames from each strip image according to a visual state kept in _State. Mouse
 * enter, leave, down and up on either the panel or the inner box move _State between 0, 1 and 2.
 * Each change rebuilds a cached bitmap through UpdateBackgroundImage, which then invalidates so
 * that OnPaint blits it. Nothing is drawn into the cache until the first paint has run, so skin
 * properties set before then are only stored. Most text properties pass straight through to the
 * inner box, whose typing is filtered by CharacterSet and whose text changes and focus loss are
 * re-raised from the panel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CommonMessageForms.Properties;
using CustomControls;
using CustomDatePicker;

namespace CommonMessageForms
{
    /*
     *  이미지 설명: [TextBox Normal 이미지][TextBox mouse over 이미지][TextBox miuse down 이미지][TextBox Disable 이미지](우>상>하)
     * */
    public class CustomTextBox : Panel
    {
        /// <summary>
        /// Raised with the panel as sender whenever the inner box reports a text change.
        /// </summary>
        public event EventHandler TextChanged; //Win32 Message 없이 강제로 TextChanged Event발생
        /// <summary>
        /// Raised when the inner box loses focus.
        /// </summary>
        public event EventHandler OnLostEdit;

        #region private members
        /// <summary>
        /// Skin images: indexes 0 to 2 are the left, center and right slices, and index 3 is a
        /// single whole-control image used only when any of the first three is null. Each image is
        /// a horizontal strip of four equal-width frames.
        /// </summary>
        Image[] _BackgroundImageSet;
        /// <summary>
        /// Text colors indexed by _State, so the array needs entries for at least states 0 to 2.
        /// </summary>
        Color[] _ForeColorSet;
        AlphaBlendTextBox txtBox;
        /// <summary>
        /// 0 normal, 1 hovered, 2 pressed; the disabled frame 3 is chosen from Enabled at draw time
        /// and is never stored here.
        /// </summary>
        int _State;
        bool _UpperCaseOnly;
        /// <summary>
        /// Set by the first OnPaint; until then UpdateBackgroundImage returns at once.
        /// </summary>
        bool _StartPaint;
        /// <summary>
        /// Skin rendered at the current size and state, drawn as-is by OnPaint.
        /// </summary>
        private Image _ControlImage;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region public properties
        public AlphaBlendTextBox TextBox { get { return txtBox; } }

        public Image[] BackgroundImageSet
        {
            get { return _BackgroundImageSet; }
            // Setting the skin rebuilds the cached image, which takes effect only once the first
            // paint has happened.
            set { _BackgroundImageSet = value; UpdateBackgroundImage(); }
        }

        public Color[] ForeColorSet
        {
            get { return _ForeColorSet; }
            set { _ForeColorSet = value; UpdateBackgroundImage(); }
        }

        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; txtBox.Font = value; }
        }

        public override string Text
        {
            get { return txtBox.Text; }
            set { txtBox.Text = value; }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; txtBox.BackColor = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return txtBox.TextAlign; }
            set { txtBox.TextAlign = value; }
        }

        string _CharacterSet = "";
        private int _HorizontalMargin = 3;
        public int HorizontalMargin
        {
            get { return _HorizontalMargin; }
            // Re-running the size handler lays out the inner box again with the new margin; it
            // does nothing while the panel is hidden.
            set { _HorizontalMargin = value; CustomTextBox_SizeChanged(this, EventArgs.Empty); }
        }

        public char PasswordChar
        {
            get { return txtBox.PasswordChar; }
            set { txtBox.PasswordChar = value; }
        }

        public int MaxLength
        {
            get { return txtBox.MaxLength; }
            set { txtBox.MaxLength = value; }
        }

        public bool MultiLine
        {
            get { return txtBox.Multiline; }
            // Turning multiline on first gives the inner box a fixed size of 352 by 0x21; turning
            // it off leaves the size as it is.
            set { if (value == true) txtBox.Size = new Size(352, 0x21); txtBox.Multiline = value; }
        }

        public bool UseSystemPasswordChar
        {
            get { return txtBox.UseSystemPasswordChar; }
            set { txtBox.UseSystemPasswordChar = value; }
        }

        public bool ReadOnly
        {
            get { return txtBox.ReadOnly; }
            set { txtBox.ReadOnly = value; }
        }

        public bool UpperCaseOnly
        {
            get { return _UpperCaseOnly; }
            set { _UpperCaseOnly = value; }
        }

        /// <summary>
        /// An empty string turns key filtering off; otherwise only characters in this string, plus
        /// backspace, reach the inner box.
        /// </summary>
        public string CharacterSet
        {
            get { return _CharacterSet; }
            set { _CharacterSet = value; }
        }

        public bool ShortcutsEnabled
        {
            get { return txtBox.ShortcutsEnabled; }
            set { txtBox.ShortcutsEnabled = value; }
        }

        public int BackAlpha
        {
            get { return txtBox.BackAlpha; }
            set { txtBox.BackAlpha = value; }
        }
        #endregion

        #region public functions
        public CustomTextBox()
        {
            InitializeComponent();
        }
        #endregion

        #region protected functions
        /// <summary>
        /// The first paint only marks painting as started and builds the cache; because
        /// UpdateBackgroundImage invalidates, the next paint draws it. Later paints fill the
        /// background and draw the cache at the origin.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!_StartPaint)
            {
                _StartPaint = true;
                UpdateBackgroundImage();
                return;
            }
            base.OnPaintBackground(e);
            if (_ControlImage != null)
                e.Graphics.DrawImage(_ControlImage, 0, 0);
        }
        #endregion

        #region private functions
        /// <summary>
        /// Renders the skin for the current state into a new bitmap the size of the panel. The
        /// frame index is 3 when disabled, 0 when enabled but read-only, and _State otherwise, and
        /// it selects one quarter of each strip.
        /// </summary>
        void UpdateBackgroundImage()
        {
            if (!_StartPaint) return;
            if (_BackgroundImageSet == null) return;

            _ControlImage = new Bitmap(Width, Height);
            Graphics gScreen = Graphics.FromImage(_ControlImage);
            if (_BackgroundImageSet[0] != null && _BackgroundImageSet[1] != null && _BackgroundImageSet[2] != null)
            {
                // Example: a 40-pixel-wide left image gives 10-pixel frames, so the pressed state
                // 2 reads from source x 20.
                int leftWidth = _BackgroundImageSet[0].Width / 4;
                int centerWidth = _BackgroundImageSet[1].Width / 4;
                int rightWidth = _BackgroundImageSet[2].Width / 4;
                int subHeight = _BackgroundImageSet[0].Height;
                int nState = (!Enabled) ? 3 : (Enabled && ReadOnly) ? 0 : _State;

                // Each slice is drawn in three bands: the top 3 source rows, a single source row
                // at y 3 stretched over the height minus 6, and the bottom 3 rows. A 30-pixel-high
                // control therefore gets a 24-pixel middle band.
                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[0], 0, 0, leftWidth, 3, leftWidth * nState, 0, leftWidth, 3);
                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[0], 0, 3, leftWidth, _ControlImage.Height - 6, leftWidth * nState, 3, leftWidth, 1);
                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[0], 0, _ControlImage.Height - 3, leftWidth, 3, leftWidth * nState, subHeight - 3, leftWidth, 3);

                // The center slice fills the width left between the left and right frames, for
                // example 100 - 10 - 10 = 80 pixels.
                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[1], leftWidth, 0, _ControlImage.Width - leftWidth - rightWidth, 3, centerWidth * nState, 0, centerWidth, 3);
                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[1], leftWidth, 3, _ControlImage.Width - leftWidth - rightWidth, _ControlImage.Height - 6, centerWidth * nState, 3, centerWidth, 1);
                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[1], leftWidth, _ControlImage.Height - 3, _ControlImage.Width - leftWidth - rightWidth, 3, centerWidth * nState, subHeight - 3, centerWidth, 3);

                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[2], _ControlImage.Width - rightWidth, 0, rightWidth, 3, rightWidth * nState, 0, rightWidth, 3);
                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[2], _ControlImage.Width - rightWidth, 3, rightWidth, _ControlImage.Height - 6, rightWidth * nState, 3, rightWidth, 1);
                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[2], _ControlImage.Width - rightWidth, _ControlImage.Height - 3, rightWidth, 3, rightWidth * nState, subHeight - 3, rightWidth, 3);
            }
            else if (_BackgroundImageSet[3] != null)
            {
                int width = _BackgroundImageSet[3].Width / 4;
                int subHeight = _BackgroundImageSet[3].Height;
                int nState = (!Enabled) ? 3 : (Enabled && ReadOnly) ? 0 : _State;
                // The single image stretches its chosen frame over the whole control.
                CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[3], 0, 0, _ControlImage.Width, _ControlImage.Height, width * nState, 0, width, subHeight);
            }

            // Text color follows _State even when the frame is forced to 0 by ReadOnly or to 3 by
            // disabling.
            if (_ForeColorSet != null)
                txtBox.ForeColor = _ForeColorSet[_State];

            Invalidate();

            gScreen.Dispose();
        }
        /// <summary>
        /// Filters only when CharacterSet is non-empty. Backspace (char 8) always passes, and a
        /// character found in the set passes, upper-cased if it is lowercase and UpperCaseOnly is
        /// on. Anything else is swallowed by setting Handled. Example: the set "abc" with
        /// UpperCaseOnly lets 'a' through as 'A' and blocks 'd'. With an empty set, UpperCaseOnly
        /// has no effect.
        /// </summary>
        private void txtBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_CharacterSet != "" && e.KeyChar != (char)8)
            {
                for (int i = 0; i < _CharacterSet.Length; i++)
                {
                    if (_CharacterSet[i] == e.KeyChar)
                    {
                        if (_UpperCaseOnly && char.IsLower(e.KeyChar))
                            e.KeyChar = char.ToUpper(e.KeyChar);
                        return;
                    }
                }
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Forwards key-downs from the inner box to the panel's own KeyDown processing, so KeyDown
        /// handlers on the panel see typed keys.
        /// </summary>
        private void txtBox_KeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }
        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            if (TextChanged != null)
                TextChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Layout is skipped while the panel is hidden, so it is redone here when the panel becomes
        /// visible.
        /// </summary>
        private void CustomTextBox_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                CustomTextBox_SizeChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Centers the inner box vertically and spans it between the horizontal margins. A
        /// 100-by-30 panel with a 20-pixel box and margin 3 gives bounds (3, 5, 94, 20). The skin
        /// is then rebuilt for the new size.
        /// </summary>
        private void CustomTextBox_SizeChanged(object sender, EventArgs e)
        {
            if (!Visible) return;
            txtBox.SetBounds(_HorizontalMargin, (Height - txtBox.Height) / 2, Width - (_HorizontalMargin * 2), txtBox.Height);
            UpdateBackgroundImage();
        }
        /// <summary>
        /// A press switches to the pressed frame and moves focus to the inner box.
        /// </summary>
        private void CustomTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (_State != 2)
            {
                _State = 2;
                UpdateBackgroundImage();
                txtBox.Focus();
            }
        }

        /// <summary>
        /// Public form of a mouse press that applies the pressed state and focus even when the
        /// control is already pressed.
        /// </summary>
        public void SetTextBox_MouseDownClick()
        {
            _State = 2;
            UpdateBackgroundImage();
            txtBox.Focus();
        }
        private void CustomTextBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (_State != 1)
            {
                _State = 1;
                UpdateBackgroundImage();
            }
        }
        private void CustomTextBox_MouseEnter(object sender, EventArgs e)
        {
            if (_State != 1)
            {
                _State = 1;
                UpdateBackgroundImage();
            }
        }
        /// <summary>
        /// Also wired to the inner box, so leaving the text area restores the normal frame.
        /// </summary>
        private void CustomTextBox_MouseLeave(object sender, EventArgs e)
        {
            if (_State != 0)
            {
                _State = 0;
                UpdateBackgroundImage();
            }
        }
        private void CustomTextBox_Click(object sender, EventArgs e)
        {
            txtBox.Focus();
        }
        /// <summary>
        /// Redraws so the disabled frame 3 appears or disappears.
        /// </summary>
        private void CustomTextBox_EnabledChanged(object sender, EventArgs e)
        {
            UpdateBackgroundImage();
        }
        #endregion

        #region 컴포넌트 디자이너 생성 코드
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Routes the inner box's mouse, key, text and focus events through the panel's handlers.
        /// The panel's own handlers are wired for the same mouse events plus click, size,
        /// visibility and enabled changes.
        /// </summary>
        protected void InitializeComponent()
        {
            txtBox = new AlphaBlendTextBox();
            SuspendLayout();
            //
            // txtBox
            //
            txtBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtBox.TabIndex = 0;
            txtBox.TextChanged += new EventHandler(txtBox_TextChanged);
            txtBox.MouseLeave += new EventHandler(CustomTextBox_MouseLeave);
            txtBox.KeyDown += new KeyEventHandler(txtBox_KeyDown);
            txtBox.KeyPress += new KeyPressEventHandler(txtBox_KeyPress);
            txtBox.MouseDown += new MouseEventHandler(CustomTextBox_MouseDown);
            txtBox.MouseUp += new MouseEventHandler(CustomTextBox_MouseUp);
            txtBox.MouseEnter += new EventHandler(CustomTextBox_MouseEnter);
            txtBox.LostFocus += new EventHandler(txtBox_LostFocus);
            Controls.Add(txtBox);
            //
            // CurstomTextBox
            // 
            MouseLeave += new EventHandler(CustomTextBox_MouseLeave);
            Click += new EventHandler(CustomTextBox_Click);
            MouseDown += new MouseEventHandler(CustomTextBox_MouseDown);
            MouseUp += new MouseEventHandler(CustomTextBox_MouseUp);
            SizeChanged += new EventHandler(CustomTextBox_SizeChanged);
            MouseEnter += new EventHandler(CustomTextBox_MouseEnter);
            VisibleChanged += new EventHandler(CustomTextBox_VisibleChanged);
            EnabledChanged += new EventHandler(CustomTextBox_EnabledChanged);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Reports the end of editing to OnLostEdit subscribers, with the panel as sender.
        /// </summary>
        private void txtBox_LostFocus(object sender, EventArgs e)
        {
            if (OnLostEdit != null)
            {
                EventArgs _e = new EventArgs();
                OnLostEdit(this, _e);
            }
        }

        #endregion
    }
}
