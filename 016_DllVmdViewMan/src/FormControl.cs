/*
 * Lets a user read and change another form's desktop location, outer size and window state through
 * text fields, with each Get/Set pair converting between a form property and "a:b" or name text.
 * The constructor stores the target form and runs the three Get handlers so the fields start with
 * its current values. The size handler and the multiple-move handler cast the target to
 * VmdViewForm, so those two throw InvalidCastException for any other form. Resizing also re-lays
 * the target's m_xScreen inside the new outer size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DllVmdViewMan
{
    /// <summary>
    /// 窗口控制窗口
    /// </summary>
    public partial class FormControl : Form
    {
        /// <summary>
        /// Form that every handler reads or writes; it is assigned once, in the constructor.
        /// </summary>
        private Form targetWindow;

        public FormControl(Form targetForm)
        {
            InitializeComponent();

            this.targetWindow = targetForm;
            // The handlers ignore sender and e, so calling them with nulls just fills the text
            // boxes from the target's current state.
            button_GetPosition_Click(null, null);
            button_GetWindowSize_Click(null, null);
            button_GetWindowState_Click(null, null);
        }

        /// <summary>
        /// 获得窗口的位置数据
        /// </summary>
        private void button_GetPosition_Click(object sender, EventArgs e)
        {
            textBox_WindowPosition.Text = targetWindow.DesktopLocation.X.ToString() + ":" + targetWindow.DesktopLocation.Y.ToString();
        }

        /// <summary>
        /// 设置窗口的位置数据
        /// </summary>
        private void button_SetPosition_Click(object sender, EventArgs e)
        {
            // Text must be "x:y" with integers. A missing colon throws IndexOutOfRangeException, a
            // non-numeric part throws FormatException, and parts after the second are ignored.
            string[] coordinate = textBox_WindowPosition.Text.Split(':');
            targetWindow.DesktopLocation = new Point(Convert.ToInt32(coordinate[0]), Convert.ToInt32(coordinate[1]));
        } 

        /// <summary>
        /// 获得窗口的大小数据
        /// </summary>
        private void button_GetWindowSize_Click(object sender, EventArgs e)
        {
            textBox_WindowSize.Text = (targetWindow).Size.Width.ToString() + ":" + (targetWindow).Size.Height.ToString();
        }

        /// <summary>
        /// 设置窗口的大小数据
        /// </summary>
        private void button_SetWindowSize_Click(object sender, EventArgs e)
        {
            // Same "width:height" parsing rules as the position handler.
            string[] coordinate = textBox_WindowSize.Text.Split(':');
            targetWindow.Size = new Size(Convert.ToInt32(coordinate[0]), Convert.ToInt32(coordinate[1]));
            VmdViewForm targetVmdForm = (VmdViewForm)targetWindow;
            targetVmdForm.m_xScreen.HoldXScreenDisplay();
            // 3 << 1 is 6, a 3-pixel margin on the left and right. For example, 1024:768 gives
            // m_xScreen bounds (3, 3, 1018, 733), since 768 - 35 = 733.
            targetVmdForm.m_xScreen.SetBounds(3, 3, targetVmdForm.Size.Width - (3 << 1), targetVmdForm.Size.Height - 35);
            targetVmdForm.m_xScreen.SetFullRect(new Rectangle(3, 3, targetVmdForm.Size.Width - (3 << 1), targetVmdForm.Size.Height - 35));
            // Width and Height are read after SetBounds, so the display rectangle matches the new
            // screen area at origin 0,0.
            targetVmdForm.m_xScreen.SetDispRect(new Rectangle(0, 0, targetVmdForm.m_xScreen.Width, targetVmdForm.m_xScreen.Height));
        }

        /// <summary>
        /// 获得窗口的状态
        /// </summary>
        private void button_GetWindowState_Click(object sender, EventArgs e)
        {
            switch (targetWindow.WindowState)
            {
                case FormWindowState.Normal:
                    textBox_WindowState.Text = "Normal";
                    break;
                case FormWindowState.Maximized:
                    textBox_WindowState.Text = "Maximized";
                    break;
                case FormWindowState.Minimized:
                    textBox_WindowState.Text = "Minimized";
                    break;
            }
        }

        /// <summary>
        /// 设置窗口的状态
        /// </summary>
        private void button_SetWindowState_Click(object sender, EventArgs e)
        {
            // Matching is exact and case-sensitive; any other text leaves the window state
            // unchanged.
            switch (textBox_WindowState.Text)
            {
                case "Normal":
                    targetWindow.WindowState = FormWindowState.Normal;
                    break;
                case "Maximized":
                    targetWindow.WindowState = FormWindowState.Maximized;
                    break;
                case "Minimized":
                    targetWindow.WindowState = FormWindowState.Minimized;
                    break;
            }
        }

        /// <summary>
        /// 设置窗口在屏幕上出现的位置
        /// </summary>
        private void button_SetWindowMultipleMove_Click(object sender, EventArgs e)
        {
            ((VmdViewForm)targetWindow).SetXScreenPositionSize(Convert.ToUInt32(textBox_1_WindowMultipleMove.Text),
                                                               Convert.ToUInt32(textBox_2_WindowMultipleMove.Text),
                                                               Convert.ToUInt32(textBox_3_WindowMultipleMove.Text),
                                                               Convert.ToUInt32(textBox_4_WindowMultipleMove.Text));
        }

    }
}
