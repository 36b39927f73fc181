/*
 * Draws a horizontal slider on a PictureBox that springs back to center. Pressing or dragging the
 * thumb away from the middle stores a signed value in the parent's SlideValue, and releasing the
 * button snaps the thumb back to center. Each mouse step moves the thumb, clamps it and picks
 * which half to highlight. CalcValue then turns the thumb position into a value before SliderDown
 * or SliderMove reports it. The thumb image is a strip of four equal frames, so Width / 4 is one
 * frame and Width / 8 is half a frame. _state picks which frame OnPaint draws.
 */
namespace LannoRia
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class CustomSlide : PictureBox
    {
        public event OnSliderDown SliderDown;
        public event OnSliderMove SliderMove;
        public event OnSliderUP SliderUP;

        public delegate void OnSliderDown(object Sender, int value);

        public delegate void OnSliderMove(object Sender, int value);

        public delegate void OnSliderUP(object Sender, int value);

        private enum SEL_AREA
        {
            CENTER,
            LEFT,
            RIGHT
        }
        /// <summary>
        /// Which half of the bar is highlighted. It also decides the sign adjustment CalcValue
        /// applies.
        /// </summary>
        SEL_AREA SelectedArea;

        /// <summary>
        /// Index 0 is the center fill, 1 the left cap, 2 the right cap and 3 the selection overlay;
        /// OnPaint relies on this order.
        /// </summary>
        System.Drawing.Image[] BackgroundImageSet;
        Image ThunmbImage;
        CustomSliderEx m_Parent;

        /// <summary>
        /// Left edge of the thumb frame in client pixels; while dragging, Limited_Edge keeps it
        /// between 0 and Width minus one frame.
        /// </summary>
        int ThumbPosition;

        public string ToolTipText = "";
        ToolTip tooltip = new ToolTip();

        public CustomSlide(CustomSliderEx parent)
        {
            m_Parent = parent;

            this.Size = new Size(64, 19);

            this.BackColor = Color.FromArgb(45, 45, 45);
            SelectedArea = SEL_AREA.CENTER;

            BackgroundImageSet = new System.Drawing.Image[4]{Properties.Resources.mapview_zoom_bar_bg_center,
                Properties.Resources.mapview_zoom_bar_bg_left,
                Properties.Resources.mapview_zoom_bar_bg_right,
                Properties.Resources.mapview_zoom_bar_select_area};
            ThunmbImage = Properties.Resources.mapview_zoom_bar_btn_control;

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            // Subtracting half a frame centers the thumb on the given X, which here is the middle
            // of the control.
            SetThumbPosition(this.Width / 2 - ThunmbImage.Width / 8);

            this.MouseDown += new MouseEventHandler(CustomSlide_MouseDown);
            this.MouseUp += new MouseEventHandler(CustomSlide_MouseUp);
            this.MouseMove += new MouseEventHandler(CustomSlide_MouseMove);

            this.MouseEnter += new EventHandler(CustomSlide_MouseEnter);
            this.MouseLeave += new EventHandler(CustomSlide_MouseLeave);
        }

        private void CustomSlide_MouseLeave(object sender, EventArgs e)
        {
            tooltip.SetToolTip(this, "");
        }

        private void CustomSlide_MouseEnter(object sender, EventArgs e)
        {
            tooltip.SetToolTip(this, ToolTipText);
        }
        /// <summary>
        /// Thumb frame index: 0 when idle, 1 while the pointer is over the thumb, 2 while dragging,
        /// 3 while the parent is disabled.
        /// </summary>
        int _state = 0;
        /// <summary>
        /// Switches the thumb to frame 3 while the parent is disabled and back to frame 0 when it
        /// is enabled, then repaints.
        /// </summary>
        public void CheckEnable()
        {
            if (m_Parent.Enabled)
            {
                this._state = 0;
            }
            else
            {
                this._state = 3;
            }
            this.Invalidate();
        }
        private void CustomSlide_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                _state = 2;
                // Order matters. The thumb is centered on the pointer and clamped before the value
                // is calculated, and SelectSlideBar must run before CalcValue because the chosen
                // half sets the sign adjustment.
                SetThumbPosition(e.X - ThunmbImage.Width / 8);
                Limited_Edge();
                SelectSlideBar(e.X);
                CalcValue();

                SliderDown(this, m_Parent.SlideValue);
            }
        }

        private void CustomSlide_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a drag started by a left press (state 2) moves the thumb. Otherwise the pointer
            // is hit-tested against the thumb's frame rectangle to show or clear the hover frame.
            if (_state == 2)
            {
                SetThumbPosition(e.X - ThunmbImage.Width / 8);
                Limited_Edge();
                SelectSlideBar(e.X);
                CalcValue();
                SliderMove(this, m_Parent.SlideValue);
            }
            else if ((e.X >= ThumbPosition && e.X <= ThumbPosition + ThunmbImage.Width / 4) && (e.Y >= (this.Height - ThunmbImage.Height) / 2 && e.Y <= (this.Height - ThunmbImage.Height) / 2 + ThunmbImage.Height))
            {
                _state = 1;
                this.Invalidate();
            }
            else
            {
                _state = 0;
                this.Invalidate();
            }
        }

        private void CustomSlide_MouseUp(object sender, MouseEventArgs e)
        {
            // The thumb returns to center without calling CalcValue, so SliderUP reports the value
            // last computed during the press or drag.
            _state = 0;
            SetThumbPosition(this.Width / 2 - ThunmbImage.Width / 8);
            SelectSlideBar(this.Width / 2);
            // After snapping back, the hover frame is shown only if the pointer now lies over the
            // centered thumb.
            if ((e.X >= ThumbPosition && e.X <= ThumbPosition + ThunmbImage.Width / 4) && (e.Y >= (this.Height - ThunmbImage.Height) / 2 && e.Y <= (this.Height - ThunmbImage.Height) / 2 + ThunmbImage.Height))
            {
                _state = 1;
                this.Invalidate();
            }
            SliderUP(this, m_Parent.SlideValue); 
        }
        /// <summary>
        /// Clamps ThumbPosition so the whole thumb frame stays inside the control.
        /// </summary>
        private void Limited_Edge()
        {
            if (ThumbPosition < 0)
            {
                ThumbPosition = 0;
            }
            else if (ThumbPosition > this.Width - ThunmbImage.Width / 4)
            {
                ThumbPosition = this.Width - ThunmbImage.Width / 4;
            }
        }

        private void SetThumbPosition(int X)
        {
            ThumbPosition = X;
        }

        /// <summary>
        /// X is the raw pointer position, not the clamped thumb, so a press exactly at Width / 2
        /// selects CENTER and yields a value of zero.
        /// </summary>
        public void SelectSlideBar(int X)
        {
            if (X < this.Width / 2)
            {
                SelectedArea = SEL_AREA.LEFT;
            }
            else if (X > this.Width / 2)
            {
                SelectedArea = SEL_AREA.RIGHT;
            }
            else
            {
                SelectedArea = SEL_AREA.CENTER;
            }
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The center fill is stretched between the two caps, and every background piece is
            // centered vertically.
            CommonFunc.DrawImage(e.Graphics, BackgroundImageSet[0], BackgroundImageSet[1].Width, (this.Height - BackgroundImageSet[0].Height) / 2, this.Width - BackgroundImageSet[1].Width * 2, BackgroundImageSet[0].Height, 0, 0, BackgroundImageSet[0].Width, BackgroundImageSet[0].Height);
            CommonFunc.DrawImage(e.Graphics, BackgroundImageSet[1], 0, (this.Height - BackgroundImageSet[1].Height) / 2, BackgroundImageSet[1].Width, BackgroundImageSet[1].Height, 0, 0, BackgroundImageSet[1].Width, BackgroundImageSet[1].Height);
            CommonFunc.DrawImage(e.Graphics, BackgroundImageSet[2], this.Width - BackgroundImageSet[2].Width, (this.Height - BackgroundImageSet[2].Height) / 2, BackgroundImageSet[2].Width, BackgroundImageSet[2].Height, 0, 0, BackgroundImageSet[2].Width, BackgroundImageSet[2].Height);

            // The overlay covers the half running from the middle toward the selected side; CENTER
            // draws no overlay.
            switch (SelectedArea)
            {
                case SEL_AREA.LEFT:
                    CommonFunc.DrawImage(e.Graphics, BackgroundImageSet[3], 1, (this.Height - BackgroundImageSet[3].Height) / 2, this.Width / 2 - 1, BackgroundImageSet[3].Height, 0, 0, BackgroundImageSet[3].Width, BackgroundImageSet[3].Height);
                    break;
                case SEL_AREA.RIGHT:
                    CommonFunc.DrawImage(e.Graphics, BackgroundImageSet[3], this.Width / 2, (this.Height - BackgroundImageSet[3].Height) / 2, this.Width / 2 - 1, BackgroundImageSet[3].Height, 0, 0, BackgroundImageSet[3].Width, BackgroundImageSet[3].Height);
                    break;
            }

            // The source x is _state times one frame width. For example, state 2 with a 40-pixel
            // strip reads pixels 20 to 29.
            CommonFunc.DrawImage(e.Graphics, ThunmbImage, ThumbPosition, (this.Height - ThunmbImage.Height) / 2, ThunmbImage.Width / 4, ThunmbImage.Height, (_state) * (ThunmbImage.Width / 4), 0, ThunmbImage.Width / 4, ThunmbImage.Height);

            base.OnPaint(e);
        }

        private void CalcValue()
        {
            // haf_dist is the number of pixels per unit of MaxValue across one half. last_Width is
            // the thumb center's offset from the control center, which equals the pointer offset
            // when the thumb is not clamped. Example: Width 64 and MaxValue 10 give 3.2 pixels per
            // unit. A pointer at 48 gives offset 16, and 16 / 3.2 = 5, plus 1 on the right is 6. A
            // pointer at 16 gives -5 minus 1, so -6. The cast truncates toward zero before the
            // one-unit adjustment is applied.
            float haf_Width = this.Width / 2.0f;
            float haf_dist = haf_Width / m_Parent.MaxValue;

            float last_Width = (float)ThumbPosition - (float)(this.Width / 2) + ThunmbImage.Width / 8;


            switch (SelectedArea)
            {
                case SEL_AREA.LEFT:
                    m_Parent.SlideValue = (int)(last_Width / haf_dist) - 1;
                    break;
                case SEL_AREA.RIGHT:
                    m_Parent.SlideValue = (int)(last_Width / haf_dist) + 1;
                    break;
                case SEL_AREA.CENTER:
                    m_Parent.SlideValue = 0;
                    break;
            }
        }
    }
}
