/*
 * A radio button that paints itself from a 17-by-17 bitmap holding one frame of a four-frame
 * strip, with a child label at x 20 showing the text. Mouse and enabled events set _State (0
 * normal, 1 hovered, 2 pressed, 3 disabled). Every paint re-renders the frame for that state and
 * the checked flag before blitting it. Clicks on the label are passed on to the button's own click
 * handling.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CommonMessageForms.Properties;

namespace CustomControls
{
    public class CustomRadioButton : RadioButton
    {
        public CustomRadioButton()
        {
            InitializeComponent();
            _lblText.BackColor = Color.Transparent;
            _lblText.TextAlign = ContentAlignment.MiddleLeft;
            _lblText.Click += new EventHandler(_lblText_Click);

            this.Controls.Add(_lblText);
            _ControlImage = new Bitmap(17, 17);
            // Going through the overridden Font setter also copies the font to the label.
            Font = new Font(CommonLib.CommUtil.GetDefaultFont(), 12f);
        }

        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; _lblText.Font = value; }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            // The disabled gray is chosen only when ForeColor is assigned; a later Enabled change
            // does not recolor the label.
            set { base.ForeColor = value; _lblText.ForeColor = (Enabled) ? ForeColor : Color.FromArgb(0xC9, 0xC9, 0xC9); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; _lblText.Text = value; }
        }

        public Image[] BackgroundImageSet
        {
            get { return _BackgroundImageSet; }
            set { _BackgroundImageSet = value; Invalidate(); }
        }

        /// <summary>
        /// Passes label clicks to the radio button's click processing, so clicking the text acts
        /// like clicking the button.
        /// </summary>
        void _lblText_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
        }

        void CustomRadioButton_SizeChanged(object sender, EventArgs e)
        {
            int ucWidth = 17;
            if (!Checked && _BackgroundImageSet[0] != null)
                ucWidth = _BackgroundImageSet[0].Width;
            else if (Checked && _BackgroundImageSet[1] != null)
                ucWidth = _BackgroundImageSet[1].Width;
            // The label starts at x 20 and is given the full control width and height.
            _lblText.SetBounds(20, 0, Width, Height);
        }

        void CustomRadioButton_EnabledChanged(object sender, EventArgs e)
        {
            // Disabling sets frame 3; re-enabling returns to 0.
            if (!Enabled)
                _State = 3;
            else
                _State = 0;
            UpdateBackgroundImage();
        }

        void CustomRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateBackgroundImage();
        }

        void CustomRadioButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (_State != 2)
            {
                _State = 2;
                UpdateBackgroundImage();
            }
        }

        void CustomRadioButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (_State != 1)
            {
                _State = 1;
                UpdateBackgroundImage();
            }
        }

        void CustomRadioButton_MouseEnter(object sender, EventArgs e)
        {
            // Entering does not replace the pressed frame.
            if (_State != 1 && _State != 2)
            {
                _State = 1;
                UpdateBackgroundImage();
            }
        }

        void CustomRadioButton_MouseLeave(object sender, EventArgs e)
        {
            if (_State != 0)
            {
                _State = 0;
                UpdateBackgroundImage();
            }
        }

        #region private members
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            CheckedChanged += new EventHandler(CustomRadioButton_CheckedChanged);
            EnabledChanged += new EventHandler(CustomRadioButton_EnabledChanged);
            MouseLeave += new EventHandler(CustomRadioButton_MouseLeave);
            MouseEnter += new EventHandler(CustomRadioButton_MouseEnter);
            MouseUp += new MouseEventHandler(CustomRadioButton_MouseUp);
            MouseDown += new MouseEventHandler(CustomRadioButton_MouseDown);
            SizeChanged += new EventHandler(CustomRadioButton_SizeChanged);
        }
        #endregion

        #region protected members
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The frame is re-rendered on every paint, before the background is filled and the bitmap
        /// drawn at the origin.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateBackgroundImage();
            base.OnPaintBackground(e);
            e.Graphics.DrawImage(_ControlImage, 0, 0);
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Frame width is a quarter of image 0's width, and the source x is _State times that
        /// width. A 68-pixel strip gives 17-pixel frames, so the disabled state 3 reads from x 51.
        /// Image 0 is drawn when Checked and image 1 otherwise. Nothing is drawn unless both images
        /// are present, and the bitmap is not cleared first.
        /// </summary>
        void UpdateBackgroundImage()
        {
            if (_BackgroundImageSet == null)
                return;
            Graphics gScreen = Graphics.FromImage(_ControlImage);

            if (_BackgroundImageSet[0] != null && _BackgroundImageSet[1] != null)
            {
                //타일링
                int nWidth = _BackgroundImageSet[0].Width / 4;
                int nHeight = _BackgroundImageSet[0].Height;
                int nState = _State * nWidth;

                if (Checked)
                    CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[0], 0, 0, nWidth, nHeight, nState, 0, nState + nWidth, nHeight);
                else
                    CustomCommonLib.DrawImage(gScreen, _BackgroundImageSet[1], 0, 0, nWidth, nHeight, nState, 0, nState + nWidth, nHeight);
            }

            gScreen.Dispose();
        }
        #endregion

        #region private members
        /// <summary>
        /// Index 0 is the checked image and index 1 the unchecked one.
        /// </summary>
        private Image[] _BackgroundImageSet = new Image[2];
        private System.ComponentModel.Container components;
        private int _State;
        private bool _StartPaint;
        private Image _ControlImage;

        Label _lblText = new Label();
        #endregion
    }
}
