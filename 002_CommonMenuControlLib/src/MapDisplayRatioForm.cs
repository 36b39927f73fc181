/*
 * Shows a small borderless popup of map screen-division buttons, marks the layout already in use
 * and applies the one the user picks. ActivateMapDisplayRatio must run first: it stores the
 * XScreen that every click handler later calls and shows the marker picture for that screen's
 * current pattern. Each click hides all markers, shows its own, sends one layout pattern to the
 * stored XScreen and closes the popup. The popup also closes itself when it loses activation, so
 * clicking elsewhere dismisses it without changing the layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonLib;
using CommonCustomControlLib;
using LogLib;
using XScreenCtrl;
namespace CommonMenuControlLib
{
    public partial class MapDisplayRatioForm : Form
    {
        /// <summary>
        /// Set only by ActivateMapDisplayRatio; every click handler dereferences it, so a click
        /// before that call would hit a null reference.
        /// </summary>
        private XScreen Ref_Xscreen;

        public void ActivateMapDisplayRatio(XScreen send_xscreen)
        {
            Ref_Xscreen = send_xscreen;

            // Only m_nPattern of the returned layout is read.
            CommonLib.Channels.Layout curLayout = Ref_Xscreen.GetLayout();

            // Markers are not cleared first; this relies on the designer leaving all ten hidden on
            // a new form. A pattern outside these ten leaves no marker shown. Each marker is 35x31
            // and sits 5 pixels up and left of its 25x21 button, so it frames the button, e.g.
            // pb_sel1 at (5,7) around the free button at (10,12).
            if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_FREE)
            {
                pb_sel1.Visible = true;
            }
            else if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_1_4)
            {
                pb_sel2.Visible = true;
            }
            else if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_1_7)
            {
                pb_sel3.Visible = true;
            }
            else if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_1_5)
            {
                pb_sel4.Visible = true;
            }
            else if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_1_12)
            {
                pb_sel5.Visible = true;
            }
            else if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_1_3)
            {
                pb_sel6.Visible = true;
            }
            else if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_16)
            {
                pb_sel7.Visible = true;
            }
            else if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_20)
            {
                pb_sel8.Visible = true;
            }
            else if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_9)
            {
                pb_sel9.Visible = true;
            }
            else if (curLayout.m_nPattern == LAYOUT_PATTERN.LAYOUT_MAP_11)
            {
                pb_sel10.Visible = true;
            }
        }

        public MapDisplayRatioForm()
        {
            InitializeComponent();

            StartPosition = FormStartPosition.CenterParent;

            // Runs after InitializeComponent so the localized tooltips replace the designer's
            // literal ones such as "FREE" and "1:3".
            Set_Language();
        }

        public void Set_Language()
        {
            Language lang = Language.GetInstance();

            btn_MapLayout_Free.ToolTipText = lang.GetText("IDS_CMS_MAP_FREESTYLE_DIVISION");
            btn_MapLayout_1_4.ToolTipText = lang.GetText("IDS_CMS_MAP_FOUR_DIVISION");
            btn_MapLayout_1_7.ToolTipText = lang.GetText("IDS_CMS_MAP_SEVEN_DIVISION");
            btn_MapLayout_1_5.ToolTipText = lang.GetText("IDS_CMS_MAP_FIVE_DIVISION");
            btn_MapLayout_1_12.ToolTipText = lang.GetText("IDS_CMS_MAP_TWENTY_DIVISION");
            btn_MapLayout_1_3.ToolTipText = lang.GetText("IDS_CMS_MAP_THREE_DIVISION");
            btn_MapLayout_1_16.ToolTipText = lang.GetText("IDS_CMS_MAP16_DIVISION");
            btn_MapLayout_1_20.ToolTipText = lang.GetText("IDS_CMS_MAP20_DIVISION");
            btn_MapLayout_1_9.ToolTipText = lang.GetText("IDS_CMS_MAP9_DIVISION");
            btn_MapLayout_1_11.ToolTipText = lang.GetText("IDS_CMS_MAP11_DIVISION");

        }

        /// <summary>
        /// Draws a 1-pixel black line on the left, right and bottom edges only, with no top line;
        /// with FormBorderStyle.None this is the popup's only frame.
        /// </summary>
        private void MapDisplayRatioForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Pen pen = new Pen(Color.Black, 1);

            e.Graphics.DrawLine(pen, new Point(0, this.Height), new Point(this.Width, this.Height));
            // Both bottom lines use the form's Height; with the 127x159 client size they fall at
            // y=159 and y=158, and only y=158 is inside rows 0 to 158.
            e.Graphics.DrawLine(pen, new Point(0, this.Height - 1), new Point(this.Width, this.Height - 1));

            e.Graphics.DrawLine(pen, new Point(0, 0), new Point(0, this.Height));
            // The right line uses Width - 1, i.e. x=126 for a width of 127, the last visible
            // column.
            e.Graphics.DrawLine(pen, new Point(this.Width - 1, 0), new Point(this.Width - 1, this.Height));

            pen.Dispose();

        }

        private void btn_MapLayout_Free_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel1.Visible = true;

            // The free layout is the only one sent with DIVIDE_SCREEN_MAP; every other button
            // sends DIVIDE_SCREEN_FIX.
            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_MAP, LAYOUT_PATTERN.LAYOUT_MAP_FREE);

            this.Close();
        }

        private void btn_MapLayout_1_4_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel2.Visible = true;

            // The marker is set before the layout call, and the form closes right after it
            // returns.
            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_FIX, LAYOUT_PATTERN.LAYOUT_MAP_1_4);

            this.Close();
        }

        private void btn_MapLayout_1_7_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel3.Visible = true;

            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_FIX, LAYOUT_PATTERN.LAYOUT_MAP_1_7);

            this.Close();
        }

        private void btn_MapLayout_1_5_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel4.Visible = true;

            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_FIX, LAYOUT_PATTERN.LAYOUT_MAP_1_5);
            
            this.Close();
        }

        private void btn_MapLayout_1_12_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel5.Visible = true;

            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_FIX, LAYOUT_PATTERN.LAYOUT_MAP_1_12);

            this.Close();
        }

        private void btn_MapLayout_1_3_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel6.Visible = true;

            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_FIX, LAYOUT_PATTERN.LAYOUT_MAP_1_3);


            this.Close();
        }

        private void btn_MapLayout_1_16_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel7.Visible = true;

            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_FIX, LAYOUT_PATTERN.LAYOUT_MAP_16);


            this.Close();
        }

        private void btn_MapLayout_1_20_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel8.Visible = true;

            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_FIX, LAYOUT_PATTERN.LAYOUT_MAP_20);


            this.Close();
        }

        /// <summary>
        /// Wired in the designer to btn_MapLayout_1_9; it applies LAYOUT_MAP_9 and shows pb_sel9.
        /// </summary>
        private void btn_MapLayout_1_19_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel9.Visible = true;

            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_FIX, LAYOUT_PATTERN.LAYOUT_MAP_9);


            this.Close();
        }

        private void btn_MapLayout_1_11_Click(object sender, EventArgs e)
        {
            setSelVisibleFalse();
            pb_sel10.Visible = true;

            Ref_Xscreen.SetLayoutPattern(SCREEN_MODE.DIVIDE_SCREEN_FIX, LAYOUT_PATTERN.LAYOUT_MAP_11);


            this.Close();
        }

        /// <summary>
        /// Hides all ten markers so that, once a click handler shows its own, exactly one is
        /// visible.
        /// </summary>
        private void setSelVisibleFalse()
        {
            pb_sel1.Visible = false;
            pb_sel2.Visible = false;
            pb_sel3.Visible = false;
            pb_sel4.Visible = false;
            pb_sel5.Visible = false;
            pb_sel6.Visible = false;
            pb_sel7.Visible = false;
            pb_sel8.Visible = false;
            pb_sel9.Visible = false;
            pb_sel10.Visible = false;
        }

        protected override void WndProc(ref Message m)
        {
            // WA_INACTIVE is the WM_ACTIVATE state that means the window is being deactivated.
            int WA_INACTIVE = 0;

            switch (m.Msg)
            {
                case Win32API.WM_ACTIVATE: //WM_ACTIVATE = 6;
                    // The whole WParam is compared with zero, so only a plain deactivation closes
                    // the form.
                    if (m.WParam == (IntPtr)WA_INACTIVE)
                    {
                        Close();

                    }
                    // The message is still passed to base.WndProc after Close so the default
                    // activation handling runs in both cases.
                    base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);

                    break;
            }

        }

        /// <summary>
        /// Disposes the designer container, then the base form, which disposes the controls it
        /// holds; after that the fields for pb_sel1 to pb_sel6 and six of the buttons are set to
        /// null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            pb_sel1 = null;
            btn_MapLayout_Free = null;
            pb_sel2 = null;
            pb_sel3 = null;
            pb_sel4 = null;
            pb_sel5 = null;
            pb_sel6 = null;
            btn_MapLayout_1_3 = null;
            btn_MapLayout_1_12 = null;
            btn_MapLayout_1_5 = null;
            btn_MapLayout_1_7 = null;
            btn_MapLayout_1_4 = null;
        }
    }
}
