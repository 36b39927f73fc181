/*
 * A picture box that tiles a background image across its width, then draws a bar image stretched
 * to a width set by SetProgress.
 */
using System.Drawing;
using System.Windows.Forms;
using CommonMessageForms.Properties;

namespace CustomControls
{
    public class CustomProgressBar : PictureBox
    {
        Image Progress_Bg;
        Image Progress_Bar;
        int Progress_Bar_Width = 1;

        public CustomProgressBar()
        {
            Progress_Bg = Resources.popup_progress_bg;
            Progress_Bar = Resources.popup_progress;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.AliceBlue;
        }

        /// <summary>
        /// True once the bar is exactly as wide as the control, for example after SetProgress(100).
        /// </summary>
        public bool IsFull { get { return (Width == Progress_Bar_Width);} }

        // 진행상황값: 0~100
        public void SetProgress(int progress)
        {
            // Bar width is a percentage of the current width, using integer division: width 150
            // and progress 99 give 148 pixels. Zero or negative progress keeps a 1-pixel bar. The
            // width is not recomputed when the control resizes.
            if (progress > 0)
                Progress_Bar_Width = (Width * progress) / 100;
            else
                Progress_Bar_Width = 1;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int i = 0;
            // Tiles repeat from x 0 in steps of the background's width; the last tile may extend
            // past the right edge.
            while (i < Width)
            {
                //타일링
                CustomCommonLib.DrawImage(g, Progress_Bg, i, 0, Progress_Bg.Width, Progress_Bg.Height, 0, 0, Progress_Bg.Width, Progress_Bg.Height);
                i += Progress_Bg.Width;
            }
            //가운데
            CustomCommonLib.DrawImage(g, Progress_Bar, 0, 0, Progress_Bar_Width, Progress_Bar.Height, 0, 0, Progress_Bar.Width, Progress_Bar.Height);
        }

    }
}
