/*
 * Shows a dialog that collects a bookmark name for a camera and time, and optionally an
 * evidence-locking end date and time. Callers set the texts through the Set methods, show the
 * form, and then read GetBookmarkName, GetUsingEvidenceLocking and GetEndTime. The calendar button
 * creates a CalendarCtrl and CalendarPanel pair, which is kept in fields. When that panel is
 * disposed, its selected date is copied into the end-date picker and both fields are cleared. The
 * OK and Cancel handlers close any open calendar this way before setting DialogResult.
 */
using System;
using System.Windows.Forms;
using CommonLib;
using CommonMessageForms;

namespace XScreenCtrl
{
    public partial class BookmarkPopup : BaseForm
    {
        /// <summary>
        /// The form the popup centers on when it loads. Load falls back to centering on
        /// ParentScreeen when this is null or minimized.
        /// </summary>
        private System.Windows.Forms.Form m_ParentForm = null;

        /// <summary>
        /// Holds the calendar pair created by the calendar button. Both fields are null while no
        /// calendar is open, and every close path disposes them and sets them back to null.
        /// </summary>
        private CalendarCtrl m_CtrlCalendar = null;
        private CalendarPanel m_PanelCalendar = null;

        public BookmarkPopup(Form parentForm)
        {
            m_ParentForm = parentForm;
            // The screen is stored here so Load can still center the popup when the parent cannot
            // be used.
            this.ParentScreeen = Screen.FromControl(parentForm);

            InitializeComponent();
            this.titleBar.btn_TitleClose.Visible = false;

            // InitLanguage runs after InitializeComponent so the localized texts replace the
            // designer texts. The locking checkbox and the end-time label keep their designer
            // texts.
            InitLanguage();
        }

        private void InitLanguage()
        {
            this.TitleText = Language.GetInstance().GetText("IDS_CMS_BOOKMARK");
            m_lblName.Text = Language.GetInstance().GetText("IDS_CMS_NAME");
            m_lblCamera.Text = Language.GetInstance().GetText("IDS_CMS_CAMERA");
            m_lblTime.Text = Language.GetInstance().GetText("IDS_CMS_TIME");
            m_btnOK.Text = Language.GetInstance().GetText("IDS_CMS_OK");
            m_btnCancel.Text = Language.GetInstance().GetText("IDS_CMS_CANCEL");
        }

        /// <summary>
        /// Disposing an open panel raises its Disposed event while m_PanelCalendar is still set.
        /// The handler then copies the panel's date into the end-date picker and disposes and
        /// clears both fields. So pressing OK with the calendar open keeps the date that was
        /// picked, and the checks below then find null.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            if (m_CtrlCalendar != null)
            {
                m_CtrlCalendar.Dispose();
                m_CtrlCalendar = null;
            }

            if (m_PanelCalendar != null)
            {
                m_PanelCalendar.Dispose();
                m_PanelCalendar = null;
            }

            this.DialogResult = DialogResult.OK;
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            if (m_CtrlCalendar != null)
            {
                m_CtrlCalendar.Dispose();
                m_CtrlCalendar = null;
            }

            if (m_PanelCalendar != null)
            {
                m_PanelCalendar.Dispose();
                m_PanelCalendar = null;
            }

            this.DialogResult = DialogResult.Cancel;
        }

        public void SetHeaderText(string header)
        {
            this.TitleText = header;
        }

        /// <summary>
        /// SetName, SetCamera and SetTime replace the caption labels; the SetBookmark methods fill
        /// in the values.
        /// </summary>
        public void SetName(string name)
        {
            m_lblName.Text = name;
        }

        public void SetCamera(string camera)
        {
            m_lblCamera.Text = camera;
        }

        public void SetTime(string time)
        {
            m_lblTime.Text = time;
        }

        public void SetBookmarkName(string bookmarkName)
        {
            m_txtName.Text = bookmarkName;
        }

        public void SetBookmarkCamera(string bookmarkCamera)
        {
            m_lblInputCamera.Text = bookmarkCamera;
        }

        public void SetBookmarkTime(string bookmarkTime)
        {
            m_lblInputTime.Text = bookmarkTime;
        }
        public void SetOk(string ok)
        {
            m_btnOK.Text = ok;
        }

        public void SetCancel(string cancel)
        {
            m_btnCancel.Text = cancel;
        }
        public string GetBookmarkName()
        {
            return m_txtName.Text;
        }

        public bool GetUsingEvidenceLocking()
        {
            return m_chkUseLocking.Checked;
        }

        /// <summary>
        /// Takes the date part from the date picker and the time part from the time picker,
        /// dropping milliseconds. For example, "2014-01-05" with a time of 13:20:45 gives
        /// 2014-01-05 13:20:45. Convert.ToDateTime throws a FormatException when the picker text
        /// cannot be parsed.
        /// </summary>
        public DateTime GetEndTime()
        {
            string strDate = m_endDatePicker.GetCurrentDate();
            DateTime dt = Convert.ToDateTime(strDate);

            DateTime tm = m_endTimePicker.GetTime();
            return new DateTime(dt.Year, dt.Month, dt.Day, tm.Hour, tm.Minute, tm.Second);
        }

        private void BookmarkPopUp_Load(object sender, EventArgs e)
        {
            if (m_ParentForm == null)
            {
               CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
               return;
            }

            if (m_ParentForm.WindowState == FormWindowState.Minimized)
            {
                CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
                return;
            }
            
            //form center point calculation
            CommUtil.SetCenterParent(this, m_ParentForm.Location.X, m_ParentForm.Location.Y, m_ParentForm.Width, m_ParentForm.Height);
               
        }

        /// <summary>
        /// Draws a darker line at Height-41 with a lighter line just below it, 10 pixels in from
        /// each side, measured from the form's outer size.
        /// </summary>
        private void BookmarkPopUp_Paint(object sender, PaintEventArgs e)
        {

            System.Drawing.SolidBrush pointBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(179, 178, 178));
            System.Drawing.Pen linePen = new System.Drawing.Pen(pointBrush);

            System.Drawing.SolidBrush pointBrush2 = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(220, 220, 220));
            System.Drawing.Pen linePen2 = new System.Drawing.Pen(pointBrush2);

            e.Graphics.DrawLine(linePen, new System.Drawing.Point(10, this.Height - 41), new System.Drawing.Point(this.Width - 10, this.Height - 41));
            e.Graphics.DrawLine(linePen2, new System.Drawing.Point(10, this.Height - 40), new System.Drawing.Point(this.Width - 10, this.Height - 40));

            linePen.Dispose();
            linePen2.Dispose();
            pointBrush.Dispose();
            pointBrush2.Dispose();
        }

        /// <summary>
        /// The panel is 280 by 234 and is centered horizontally. For example, a Width of 296 gives
        /// X = (296-280)/2 = 8.
        /// </summary>
        private void m_btnCalendar_Click(object sender, EventArgs e)
        {
            m_CtrlCalendar = new CalendarCtrl();
            m_PanelCalendar = new CalendarPanel(m_CtrlCalendar);
            m_CtrlCalendar.SetCalendarPanelInstance(m_PanelCalendar);

            m_PanelCalendar.Size = new System.Drawing.Size(280, 234);
            m_PanelCalendar.Location = new System.Drawing.Point((this.Width - m_PanelCalendar.Width) / 2, 40);
            // This Disposed handler is the only path that brings the picked date back to
            // m_endDatePicker.
            m_PanelCalendar.Disposed += new EventHandler(m_PanelCalendar_Disposed);
            this.Controls.Add(m_PanelCalendar);
            m_PanelCalendar.BringToFront();

        }

        /// <summary>
        /// Runs for any disposal of the panel, including those started by OK or Cancel. Dispose is
        /// called again on the same panel here before the fields are cleared.
        /// </summary>
        private void m_PanelCalendar_Disposed(object sender, EventArgs e)
        {
            string strCurDate = "";

            if (m_PanelCalendar != null)
            {
                strCurDate = m_PanelCalendar.m_timeSelectedTime.ToString("yyyy-MM-dd");
                m_endDatePicker.SetCalendarText(strCurDate);
                m_PanelCalendar.Dispose();
                m_PanelCalendar = null;
            }
            if (m_CtrlCalendar != null)
            {
                m_CtrlCalendar.Dispose();
                m_CtrlCalendar = null;
            }
        }

        private void m_CalendarPanel_Disposed(object sender, EventArgs e)
        {
        }


        #region evidence locking
        /// <summary>
        /// The four end-time controls start disabled and follow the checkbox. On non-VMS licenses
        /// the designer hides them, so enabling them shows nothing.
        /// </summary>
        private void EnableEvidenceLockingUI()
        {
            m_lblEndTime.Enabled = m_chkUseLocking.Checked;
            m_btnCalendar.Enabled = m_chkUseLocking.Checked;
            m_endDatePicker.Enabled = m_chkUseLocking.Checked;
            m_endTimePicker.Enabled = m_chkUseLocking.Checked;
        }

        private void m_chkUseLocking_CheckedChanged(object sender, EventArgs args)
        {
            EnableEvidenceLockingUI();
        }
        #endregion //evidence locking

    }
}
