/*
 * Shows a borderless, always-on-top splash window at a caller-given screen point and animates a
 * trail of " >" marks in its status label. The constructor creates and starts a timer, and each
 * tick adds one mark. CloseForm sets the cancel flag and closes the form, and the closing handler
 * stops the timer.
 */
using CommonLib;
using CommonMessageForms.Properties;

using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonMessageForms
{
    public partial class SplashForm : Form
    {
        private uint m_nCnt;
        private string m_strLogInstatus;
        private bool m_bCancel;

        public SplashForm(int x, int y)
        {
            InitializeComponent();

            // Location is honoured only with a Manual start position, so this must be set before
            // the point is applied.
            StartPosition = FormStartPosition.Manual;
            Point ptLocation = new Point(x, y);
            Location = ptLocation;
            TopMost = true;

            m_bCancel = false;

            // Replaces the designer's 583×199 client size with a 500×216 window.
            Size = new Size(500, 216);
            m_strLogInstatus = LogInStatusLabel.Text;
            
            // The designer declares this timer but never creates it, so it exists only from here,
            // with the default interval.
            LogInTimer = new Timer();
            LogInTimer.Tick += LogInTimer_Tick;
            LogInTimer.Start();
        }

        void LogInTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while the tick runs and is restarted at the end, unless the
            // window is closing.
            if (LogInTimer != null)
            {
                LogInTimer.Stop();
            }

            if (m_bCancel)
            {
                CloseWindow();
                return;
            }

            m_nCnt++;
            
            // Counts 1 to 20 each add one mark. On tick 21 the count returns to 1 and the trail
            // restarts, so at most 20 marks show.
            if(m_nCnt > 20)
            {
                m_nCnt = 1;
                m_strLogInstatus = "";
            }

            m_strLogInstatus += " >";
            DrawStatus();

            if (LogInTimer != null)
            {
                LogInTimer.Start();
            }
        }
        private delegate void CloseWindowDele();
        private void CloseWindow()
        {
            // Calls from another thread are marshalled to the UI thread before Close runs.
            if (InvokeRequired)
            {
                CloseWindowDele closeWindow = new CloseWindowDele(CloseWindow);
                Invoke(closeWindow);
                return;
            }

            Close();
        }

        private delegate void DrawStatusDele();
        private void DrawStatus()
        {
            if (LogInStatusLabel.InvokeRequired)
            {
                DrawStatusDele draw = new DrawStatusDele(DrawStatus);
                Invoke(draw);
                return;
            }

            LogInStatusLabel.Text = m_strLogInstatus;
            LogInStatusLabel.Refresh();
        }

        public void CloseForm()
        {
            // This sets the flag that IsCancel reports and that makes any later tick close the
            // window.
            m_bCancel = true;
            Close();
        }
        void SplashForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (LogInTimer != null)
            {
                LogInTimer.Stop();
            }
        }


        public bool IsCancel()
        {
            return m_bCancel;
        }

        public void RefreshALL()
        {
            LogInStatusLabel.Refresh();
        }
    }
}
