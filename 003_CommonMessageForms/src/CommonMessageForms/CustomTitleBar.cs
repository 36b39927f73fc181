namespace CommonMessageForms
{
    #region Usings

    using System;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// A title bar with our style.
    /// </summary>
    public partial class CustomTitleBar : UserControl
    {
        #region Variables

        /// <summary>
        /// 撞的Form Title Text
        /// </summary>
        public string Title_Text = "Default";

        /// <summary>
        /// 撞的Form title Font
        /// </summary>
        private Font Title_Font;

        /// <summary>
        /// 撞的Form背景圖
        /// </summary>
        public Image[] BackgroundIamages;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomTitleBar"/> class. 
        /// </summary>
        public CustomTitleBar()
        {
            InitializeComponent();
            // ResizeRedraw repaints the whole bar on every resize, so the stretched image and the
            // right border line follow the new width. The other styles paint everything in OnPaint
            // into one buffer, which avoids flicker. OnPaint reads BackgroundIamages[0], so at
            // least one image must be assigned before the first paint.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                         ControlStyles.AllPaintingInWmPaint |
                         ControlStyles.DoubleBuffer,
                         true);
            //註冊Font
            Title_Font = new Font(CommonLib.CommUtil.GetDefaultFont(), (float)(10.0), FontStyle.Bold);
        }

        #region Overridden Methods

        /// <summary>
        /// OnPaint
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // draw background image
            CustomControls.CustomCommonLib.DrawImage(e.Graphics, this.BackgroundIamages[0], 0, 0, this.Width, this.Height, 0, 0, this.BackgroundIamages[0].Width, this.BackgroundIamages[0].Height);

            //Draw Text
            using (SolidBrush BrushImteriorColor1 = new SolidBrush(Color.White))
            {
                // The vertical offset uses this.Font's height, not Title_Font's. With a bar 35
                // pixels high and a font height of 12, the text starts at y = 11.
                e.Graphics.DrawString(this.Title_Text, Title_Font, BrushImteriorColor1, new Point(16, (this.Height - this.Font.Height) / 2));
            }
            // Draw line
            using (Pen LinePen = new Pen(Color.FromArgb(63, 81, 98), (float)(1.0)))
            {
                e.Graphics.DrawLine(LinePen, new Point(0, 0), new Point(this.Width, 0));
                e.Graphics.DrawLine(LinePen, new Point(0, 0), new Point(0, this.Height));
                // The line is drawn at Width - 1 because x = Width lies outside the client area
                // and would not be seen.
                e.Graphics.DrawLine(LinePen, new Point(this.Width - 1, 0), new Point(this.Width - 1, this.Height));
            }
        }

        #endregion

        /// <summary>
        /// 當title Bar改變大小時需重新定位按鈕位置
        /// </summary>
        /// <param name="sender">object type</param>
        /// <param name="e">EventArgs type</param>
        private void CustomTitleBar_SizeChanged(object sender, EventArgs e)
        {
            //當title Bar改變大小時需重新定位按鈕位置
            btn_TitleClose.Location = new Point(this.Width - btn_TitleClose.Width - 8, 8);
        }
    }
}
