using System.Windows.Forms;

namespace CommonCustomControlLib.CustomControls.EventControl
{
    /// <summary>
    /// Panel showing the details of a transaction-system (POS) event: its message and time.
    /// </summary>
    public class TSEventDetailControl : UserControl
    {
        private readonly Label m_lbDetail = new Label { Dock = DockStyle.Fill };

        public TSEventDetailControl()
        {
            Controls.Add(m_lbDetail);
        }

        public TSEventDetailControl(CommonLib.Control.Log log)
            : this()
        {
            SetData(log);
        }

        public void SetData(CommonLib.Control.Log log)
        {
            m_lbDetail.Text = log == null ? "" : log.m_strLogMsg;
        }
    }
}

namespace CommonCustomControlLib
{
    /// <summary>Device tree in a scrolling panel, as the calendar panel holds it.</summary>
    public class CustomScrollTree : UserControl
    {
        public CustomScrollTree()
        {
            AutoScroll = true;
        }
    }
}
