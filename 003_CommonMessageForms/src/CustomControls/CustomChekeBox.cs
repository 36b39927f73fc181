/*
 * A picture box drawn as a checkbox: a press flips the checked flag, and the control draws a frame
 * from one of two four-frame sprite strips. The mouse handlers set a private state of 0 (idle), 1
 * (hover or just released) or 3 (pressed), and that state picks the frame column.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    class CustomChekeBox : PictureBox
    {
        /// <summary>
        /// Writing this field directly skips the repaint that the Checked setter does.
        /// </summary>
        public bool Ischeked;       //체크 유무
        private int state = 0; //체크박스 안에 있는 이미지
        public Image CheckSelect;
        public Image UnCheck;

        public bool Checked
        {
            get { return Ischeked; }

            set
            {
                Ischeked = value;
                Invalidate();
            }
        }

        public CustomChekeBox()
        {
            // User painting with double buffering lets OnPaint draw every pixel and redraw on
            // resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            CheckSelect = CommonMessageForms.Properties.Resources.login_check_select;
            UnCheck = CommonMessageForms.Properties.Resources.login_check_unselect;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            //체크 이벤트
            state = 3;
            // Toggles on press, not on release.
            if (Ischeked == true)
            {
                Ischeked = false;
            }
            else
            {
                Ischeked = true;
            }
            Invalidate();

            base.OnMouseDown(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            //마우스 오버했을 때 나오는 이펙트(색상바뀜)
            state = 1;

            base.OnMouseHover(e);
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            //마우스가 떠났을 때
            state = 0;
            base.OnMouseHover(e);
            base.OnMouseLeave(e);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            state = 1;
            base.OnMouseHover(e);
            base.OnMouseUp(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Source x is one frame width times state, and the frame width comes from the
            // login_check_select resource for both images. Example: with a 60-pixel strip and
            // state 3, reading starts at x 45. The frame is stretched over the whole control.
            int width = global::CommonMessageForms.Properties.Resources.login_check_select.Width / 4 * state;
            if (Ischeked)
            {
                CustomCommonLib.DrawImage(e.Graphics, CheckSelect, 0, 0, this.Width, this.Height, width, 0, CheckSelect.Width / 4, CheckSelect.Height);
            }
            else
            {
                CustomCommonLib.DrawImage(e.Graphics, UnCheck, 0, 0, this.Width, this.Height, width, 0, UnCheck.Width / 4, UnCheck.Height);
            }
        }
    }
}
