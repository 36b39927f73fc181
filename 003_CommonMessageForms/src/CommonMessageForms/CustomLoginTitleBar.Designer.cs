using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonMessageForms
{
    public partial class CustomLoginTitleBar : UserControl
    {
        Font Title_Font;
        public Image[] BackgroundIamages;
        public String Title_Text = "";

        public CustomLoginTitleBar()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint
                   | ControlStyles.ResizeRedraw
                   | ControlStyles.AllPaintingInWmPaint
                   | ControlStyles.DoubleBuffer
                   , true);
            Title_Font = new Font(Font, FontStyle.Bold);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.RUNIX_TWINS)
            {
                LogInTitlePictureBox.Visible = true;
            }
            CustomControls.CustomCommonLib.DrawImage(e.Graphics, CommonMessageForms.Properties.Resources.login_header_center, 0, 0, Width, Height, 0, 0, CommonMessageForms.Properties.Resources.login_header_center.Width, CommonMessageForms.Properties.Resources.login_header_center.Height);

            using (SolidBrush _brush = new SolidBrush(System.Drawing.Color.White))
            {
                e.Graphics.DrawString(Title_Text, Title_Font, _brush, new System.Drawing.Point(16, (this.Height - this.Font.Height) / 2));
            }
        }
    }
}
