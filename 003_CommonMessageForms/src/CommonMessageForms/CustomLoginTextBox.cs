/*
 * A Panel that hosts a borderless TextBox and paints a skinned background behind it in three
 * pieces: left cap, stretched middle and right cap. Each background image is a strip of four
 * equal-width frames. A hover or press state field picks which frame OnPaint copies. The mouse
 * overrides change that state and invalidate, and OnSizeChanged keeps the inner TextBox inset
 * within the frame. The Text property and the TextChanged handler keep m_Text equal to the box
 * contents. CustomLoginTextBoxEx fills BackgroundImageSet from resources through its Style setter.
 * The base class never assigns the images, so they must be set before the first paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonMessageForms.Properties;

namespace CommonMessageForms
{
    public class CustomLoginTextBox : Panel
    {
        /// <summary>
        /// Reads come from m_Text, which txtBox_TextChanged keeps equal to whatever the user types,
        /// so both directions stay in sync.
        /// </summary>
        public string Text
        { 
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
                txtBox.Text = value;
            }
        }
        public char PasswordChar
        {
            get
            {
                return txtBox.PasswordChar;
            }
            set
            {
                txtBox.PasswordChar = value;
            }
        }

        /// <summary>
        /// Index 0 is the left cap, 1 the middle and 2 the right cap; OnPaint reads only these
        /// three and divides each width by 4 to get one frame.
        /// </summary>
        public Image[] BackgroundImageSet;
        public Color[] ForeColorSet;

        /// <summary>
        /// Frame index used by OnPaint: 0 normal, 1 hover, 2 pressed. Only these three are set
        /// here, so the fourth frame of each strip is never chosen.
        /// </summary>
        private int state;
        private bool IsActivated = false;
        private Panel ViewPanel = new Panel();
        public TextBox txtBox;
        public string m_Text = "";

        public CustomLoginTextBox()
        {
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.DoubleBuffer, true);

            txtBox = new TextBox();
            txtBox.Name = "txtBox";
            txtBox.Font = new Font(CommonLib.CommUtil.GetDefaultFont(), 11);
            txtBox.BorderStyle = BorderStyle.None;
            txtBox.ForeColor = Color.FromArgb(115, 196, 252);
            txtBox.BackColor = Color.FromArgb(55, 55, 55);
            txtBox.MouseEnter += new EventHandler(txtBox_MouseEnter);
            txtBox.TextChanged +=new EventHandler(txtBox_TextChanged);
            this.Controls.Add(txtBox);
        }

        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            m_Text = txtBox.Text;
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            int srcX = 0;
            // With a 40 px wide left strip and a 60 px right strip, the caps draw 10 and 15 px
            // wide, and a 200 px control leaves 175 px for the stretched middle.
            int leftWidth = BackgroundImageSet[0].Width / 4;        //first 
            int rightWidth = BackgroundImageSet[2].Width / 4;      //third
            int middleWidth = this.Width - (leftWidth + rightWidth);      //Between

            int destX = 0;
            int destY = 0;

            srcX = leftWidth;
            int rightStart = leftWidth + middleWidth;

            //first BackgroundImage
            srcX = ((BackgroundImageSet[0].Width / 4) * state);
            // srcX selects the current state's frame: a 40 px strip in state 2 starts copying at x
            // = 20.
            CustomControls.CustomCommonLib.DrawImage(e.Graphics, BackgroundImageSet[0],
                destX, destY, leftWidth, this.Height,
                srcX, 0, BackgroundImageSet[0].Width / 4, BackgroundImageSet[0].Height
            );

            //Between BackgroundImage
            srcX = ((BackgroundImageSet[1].Width / 4) * state);
            // The middle frame is stretched horizontally to fill whatever width the two caps
            // leave.
            CustomControls.CustomCommonLib.DrawImage(e.Graphics, BackgroundImageSet[1],
                destX + leftWidth, destY, middleWidth, this.Height,
                srcX, 0, BackgroundImageSet[1].Width / 4, BackgroundImageSet[1].Height
            );

            //third BackgroundImage
            srcX = ((BackgroundImageSet[2].Width / 4) * state);
            CustomControls.CustomCommonLib.DrawImage(e.Graphics, BackgroundImageSet[2],
                destX + rightStart, destY, rightWidth, this.Height,
                srcX, 0, BackgroundImageSet[2].Width / 4, BackgroundImageSet[2].Height
            );

            // The base call comes after the skin, so any handlers attached to Paint draw on top of
            // it.
            base.OnPaint(e);
        }

        /// <summary>
        /// The box is placed at (9, 6) and made 12 px narrower than the panel, so the left and
        /// right edges of the skin stay visible. A 200 px panel gives a 188 px box.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            //set TextBox's width
            this.txtBox.Size = new Size(this.Width - 12, this.Height);
            this.txtBox.Location = new Point(9, 6);
            Invalidate();
            base.OnSizeChanged(e);
        }

        #region Control domain
        
        protected override void OnMouseEnter(EventArgs e)
        {
            state = 1;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            state = 0;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            state = 2;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Keeps the hover frame while the pointer is over the inner TextBox, which takes the mouse
        /// events there instead of the panel.
        /// </summary>
        private void txtBox_MouseEnter(object sender, EventArgs e)
        {
            state = 1;
            this.Invalidate();

        }
        #endregion

    }

    /// <summary>
    /// Skinned variant whose constructor runs the Style setter, so BackgroundImageSet is filled
    /// before the control can paint.
    /// </summary>
    public class CustomLoginTextBoxEx : CustomLoginTextBox
    {
        private int _Sytle;

        public CustomLoginTextBoxEx()
        {
            this.Style = GraphicStyle.Popup;
        }


        //set control's graphic, it doesn't have much meaning
        public int Style
        {
            get
            {
                return _Sytle;
            }
            set
            {
                _Sytle = value;
                switch (_Sytle)
                {
                    case GraphicStyle.Popup:
                        // The trailing null fills a fourth slot that OnPaint never reads.
                        this.BackgroundImageSet = new Image[] { global::CommonMessageForms.Properties.Resources.login_input_left, global::CommonMessageForms.Properties.Resources.login_input_center, global::CommonMessageForms.Properties.Resources.login_input_right, null };
                        break;
                }
            }
        }
    }


}
