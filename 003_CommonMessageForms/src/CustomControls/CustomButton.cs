/*
 * Draws a WinForms button from sprite strips instead of the system look. Each background, icon and
 * colour array holds four states side by side, and one state index picks the frame. Mouse and
 * enabled events move ButtonState between 0 (idle), 1 (hover), 2 (pressed) and 3 (disabled) unless
 * ManualStateChange is set, and ButtonToggled pins the frame at 2. OnPaint composes the
 * background, icon and text onto an off-screen bitmap in that order, applies the transparent
 * color, and then copies the result to the screen. Setters for images, text and layout call
 * Refresh or OnSizeChanged, and the SizeChanged handler refreshes, so each change repaints at
 * once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class CustomButton : Button
    {
        /// <summary>
        /// Icon sprite strip whose width holds four equal frames; setting it sizes IconBounds to
        /// one frame.
        /// </summary>
        private Image _IconImageSet = null;


        private bool _UsingTextShadow = false;
        /// <summary>
        /// Current frame index, 0 to 3. It is the column in every sprite strip and the index into
        /// ForeColorSet and ShadowForeColorSet, so those arrays need at least four entries.
        /// </summary>
        private int _ButtonState = 0;

        /// <summary>
        /// When true, every paint uses frame 2 whatever ButtonState holds.
        /// </summary>
        private bool _ToggleState = false;

        /// <summary>
        /// When true, the mouse and EnabledChanged handlers leave ButtonState alone, and the owner
        /// must set it.
        /// </summary>
        private bool _ManualStateChange = false;
        #region Components declare
        private System.ComponentModel.IContainer components = null;
        #endregion
        /// <summary>
        /// Slots 0, 1 and 2 are the left cap, the stretched middle and the right cap. Slot 3 is a
        /// single image, used only when one of the first three is null.
        /// </summary>
        private Image[] _BackgroundImageSet = new Image[4];

        private Rectangle _IconBounds = Rectangle.Empty;

        private Color[] _ForeColorSet = new Color[] { Color.Empty, Color.Empty, Color.Empty, Color.Empty };

        private Color[] _ShadowForeColorSet = new Color[] { Color.Empty, Color.Empty, Color.Empty, Color.Empty };
        private Rectangle _TextBounds = Rectangle.Empty;

        /// <summary>
        /// One tooltip per button; its text is attached again on every mouse enter.
        /// </summary>
        private ToolTip _ButtonToolTip = new ToolTip();

        private string _ToolTipText = "";

        /// <summary>
        /// Transparent Color 설정
        /// </summary>
        private Color _TransparentColor = Color.Empty;



        /// <summary>
        /// Read only by the Text setter, so changing it has no effect until Text is set again.
        /// </summary>
        private bool _bMultiline = false;
        /// <summary>
        /// 생성자
        /// </summary>
        public CustomButton()
        {
            this.InitializeComponent();
        }

        #region Property
        /// <summary>
        /// 버튼에 들어가는 배경화면
        /// </summary>
        public System.Drawing.Image[] BackgroundImageSet
        {
            get { return _BackgroundImageSet; }
            set
            {
                _BackgroundImageSet = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 버튼에 들어가는 아이콘
        /// </summary>
        public System.Drawing.Image IconImageSet
        {
            get { return _IconImageSet; }
            set
            {
                _IconImageSet = value;
                if (_IconImageSet != null)
                {
                    // Example: a 64x16 icon strip gives 16x16 bounds. The icon position is left as
                    // it was.
                    _IconBounds.Width = _IconImageSet.Width / 4;
                    _IconBounds.Height = _IconImageSet.Height;
                }
                // Goes through OnSizeChanged so that the SizeChanged handlers repaint and a
                // subclass can lay out again.
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        public bool bMultiLine
        {
            get { return this._bMultiline; }
            set { this._bMultiline = value; }
        }
        public Rectangle IconBounds
        {
            get { return _IconBounds; }
            set
            {
                _IconBounds = value;
                this.Refresh();
            }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                 // Only the size is measured again; the text position stays where the last layout
                 // put it.
                 _TextBounds.Size = CommonLib.CommUtil.MeasureString(this.Text, this.Font);

                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;

                // Single-line mode only measures the text. Positioning is left to a SizeChanged
                // handler such as the one in CustomButtonEx.
                if (!_bMultiline)
                {
                    _TextBounds.Size = CommonLib.CommUtil.MeasureString(this.Text, this.Font);
                }
                else
                {
                    Size mysize = CommonLib.CommUtil.MeasureString(this.Text, this.Font);
                    // Centres the measured text and clamps each coordinate to 0 when the text is
                    // larger than the button. Example: a 53x48 button with 40x12 text gives
                    // location (6,18).
                    int newX = (this.Width - mysize.Width) / 2;
                    int newY = (this.Height - mysize.Height) / 2;

                    if (newX < 0)
                        newX = 0;

                    if (newY < 0)
                        newY = 0;

                    _TextBounds.Location = new Point(newX, newY);
                    // Doubling the height leaves room for a second line when DrawString wraps
                    // inside the layout rectangle. In the example the bounds become 40x24.
                    _TextBounds.Size = new Size(mysize.Width, mysize.Height * 2);
                }

                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        public bool UsingTextShadow
        {
            get { return _UsingTextShadow; }
            set
            {
                _UsingTextShadow = value;
                this.Refresh();
            }
        }

        public Rectangle TextBounds
        {
            get { return _TextBounds; }
            set
            {
                _TextBounds = value;
                this.Refresh();
            }
        }

        public Color[] ForeColorSet
        {
            get { return _ForeColorSet; }
            set
            {
                _ForeColorSet = value;
                this.Refresh();
            }
        }

        public Color[] ShadowForeColorSet
        {
            get { return _ShadowForeColorSet; }
            set
            {
                _ShadowForeColorSet = value;
                this.Refresh();
            }
        }

        public Color TransparentColor
        {
            get { return _TransparentColor; }
            set
            {
                _TransparentColor = value;
                this.Refresh();
            }
        }

        public string ToolTipText
        {
            get { return _ToolTipText; }
            set
            {
                // Empty or null clears the text and removes the tooltip at once. Other text is
                // only stored, and it is attached on the next mouse enter.
                if (value != null && value != "")
                {
                    _ToolTipText = value;
                }
                else
                {
                    _ToolTipText = "";
                    _ButtonToolTip.RemoveAll();
                }
            }
        }

        public bool ButtonToggled
        {
            get
            {
                return _ToggleState;
            }
            set
            {
                // Repaints only on a real change.
                if (_ToggleState != value)
                {
                    _ToggleState = value;
                    this.Refresh();
                }
            }
        }

        public int ButtonState
        {
            get
            {
                return _ButtonState;
            }
            set
            {
                if (_ButtonState != value)
                {
                    _ButtonState = value;
                    // While toggled, the frame stays at 2, so a repaint would show nothing new.
                    if (!_ToggleState)
                        this.Refresh();
                }
            }
        }

        public bool ManualStateChange
        {
            get { return _ManualStateChange; }
            set { _ManualStateChange = value; }
        }

        #endregion

        #region Paint Method

        /// <summary>
        /// Uses the three-slice layout when slots 0 to 2 are all set: the caps keep one frame
        /// width, the middle is stretched between them, and all three fill the control height.
        /// Otherwise it falls back to slot 3, drawn one frame wide. With neither, nothing is drawn.
        /// </summary>
        protected void PaintBackgruond(Graphics g)
        {
            if (_BackgroundImageSet[0] != null &&
                _BackgroundImageSet[1] != null &&
                _BackgroundImageSet[2] != null)
            {
                // Each strip is divided by four. Example: a 40-pixel-wide left strip gives
                // 10-pixel frames, and state 1 reads from source x 10.
                int partWidth = _BackgroundImageSet[0].Width / 4;
                int centerWidth = _BackgroundImageSet[1].Width / 4;
                int lastWidth = _BackgroundImageSet[2].Width / 4;
                // Height comes from the left strip only, and all three strips are read with that
                // height.
                int imageHeight = _BackgroundImageSet[0].Height;
                int state = _ToggleState ? 2 : _ButtonState;

                CustomCommonLib.DrawImage(g, _BackgroundImageSet[0], 0, 0, partWidth, this.Height, partWidth * state, 0, partWidth, imageHeight);
                CustomCommonLib.DrawImage(g, _BackgroundImageSet[1], partWidth, 0, this.Width - partWidth - lastWidth, this.Height, centerWidth * state, 0, centerWidth, imageHeight);
                CustomCommonLib.DrawImage(g, _BackgroundImageSet[2], this.Width - lastWidth - 1, 0, lastWidth, this.Height, lastWidth * state, 0, lastWidth, imageHeight);
            }
            else if (_BackgroundImageSet[3] != null)
            {
                int imageWidth = _BackgroundImageSet[3].Width / 4;
                int imageHeight = _BackgroundImageSet[3].Height;
                int state = _ToggleState ? 2 : _ButtonState;
                CustomCommonLib.DrawImage(g, _BackgroundImageSet[3], 0, 0, imageWidth, this.Height, imageWidth * state, 0, imageWidth, imageHeight);
            }
        }

        protected void PaintIcon(Graphics g)
        {
            if (_IconImageSet != null)
            {
                int imageWidth = _IconImageSet.Width / 4;
                int imageHeight = _IconImageSet.Height;
                int state = _ToggleState ? 2 : _ButtonState;

                // MakeTransparent changes the icon bitmap itself, so the color stays transparent
                // on later paints. The cast requires the icon to be a Bitmap.
                if (_TransparentColor != Color.Empty)
                    ((Bitmap)_IconImageSet).MakeTransparent(_TransparentColor);

                CustomCommonLib.DrawImage(g, _IconImageSet, _IconBounds.X, _IconBounds.Y, _IconBounds.Width, _IconBounds.Height, imageWidth * state, 0, imageWidth, imageHeight);
            }
        }

        protected void PaintText(Graphics g)
        {
            if (this.Text != "")
            {
                int state = _ToggleState ? 2 : _ButtonState;
                // The text rectangle runs from its left edge to the right edge of the button, so
                // long text wraps or clips there. The shadow copy is shifted 1 pixel right and
                // down and drawn first, so the main text sits on top.
                Rectangle drawTextRect = new Rectangle(_TextBounds.X, _TextBounds.Y, this.Width - _TextBounds.X, _TextBounds.Height);
                Rectangle drawTextRectShadow = new Rectangle(_TextBounds.X + 1, _TextBounds.Y + 1, this.Width - _TextBounds.X - 1, _TextBounds.Height);

                if (_UsingTextShadow)
                {
                    using (SolidBrush shadowTextBrush = new SolidBrush(_ShadowForeColorSet[state]))
                        g.DrawString(this.Text, this.Font, shadowTextBrush, drawTextRectShadow);
                }
                using (SolidBrush textBrush = new SolidBrush(_ForeColorSet[state]))
                    g.DrawString(this.Text, this.Font, textBrush, drawTextRect);
            }
        }

        #endregion
        #region Overrode Method
        protected override void OnPaint(PaintEventArgs e)
        {
            // A BackgroundImage set by the designer or a caller is cleared, and this pass draws
            // nothing. Only the sprite sets are used for the background.
            if (this.BackgroundImage != null)
                this.BackgroundImage = null;
            else
            {
                this.OnPaintBackground(e);
                // Composing off-screen lets the transparent color be removed from the finished
                // picture, text and icon included, before a single copy to the screen.
                Image baseImage = new Bitmap(this.Width, this.Height);
                Graphics baseGraphic = Graphics.FromImage(baseImage);

                PaintBackgruond(baseGraphic);
                PaintIcon(baseGraphic);
                PaintText(baseGraphic);


                if (_TransparentColor != Color.Empty)
                    ((Bitmap)baseImage).MakeTransparent(_TransparentColor);



                e.Graphics.DrawImage(baseImage, 0, 0);


                baseGraphic.Dispose();
                baseImage.Dispose();
            }
        }

        #endregion

        #region BtnEvent

        //클릭 된 상태
        public void CustomButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Disabled buttons never show the pressed frame.
            if (!_ManualStateChange && this.Enabled)
                this.ButtonState = 2;
        }


        //클릭했다 떼었을 때
        private void CustomButton_MouseUp(object sender, MouseEventArgs e)
        {
            // Release returns a pressed button to the hover frame, not to idle; MouseLeave sets 0
            // later.
            if (!_ManualStateChange && ButtonState == 2)
                this.ButtonState = 1;
        }
        //마우스가 마우스 위에 올라간 상태
        private void CustomButton_MouseEnter(object sender, EventArgs e)
        {
            if (!_ManualStateChange && this.Enabled)
                this.ButtonState = 1;

            // Hiding and then setting the text applies any ToolTipText change made since the last
            // enter.
            _ButtonToolTip.Hide(this);
            _ButtonToolTip.SetToolTip(this, _ToolTipText);
        }
        //마우스가 마우스 위에 올라가지 않은 상태
        public void CustomButton_MouseLeave(object sender, EventArgs e)
        {
            if (!_ManualStateChange && this.Enabled)
            {
                this.ButtonState = 0;
            }
        }
        private void CustomButton_EnabledChanged(object sender, EventArgs e)
        {
            if (!this._ManualStateChange)
            {
                // Enabling resets to idle, and disabling selects the fourth frame and the fourth
                // colour entry.
                this.ButtonState = this.Enabled ? 0 : 3;
            }
        }

        private void CustomButton_SizeChanged(object sender, EventArgs e)
        {
            // Every size change repaints at once, including the OnSizeChanged calls from the
            // property setters.
            this.Refresh();
        }

        #endregion



        #region Components Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomButton
            // 
            this.MouseLeave += new EventHandler(this.CustomButton_MouseLeave);
            this.MouseDown += new MouseEventHandler(this.CustomButton_MouseDown);
            this.MouseUp += new MouseEventHandler(this.CustomButton_MouseUp);
            this.EnabledChanged += new EventHandler(this.CustomButton_EnabledChanged);
            this.SizeChanged += new EventHandler(this.CustomButton_SizeChanged);
            this.MouseEnter += new EventHandler(this.CustomButton_MouseEnter);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
