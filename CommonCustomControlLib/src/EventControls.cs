using System.Windows.Forms;

namespace CommonCustomControlLib.CustomControls.EventControl
{
    /// <summary>
    /// Panel showing the details of a transaction-system (POS) event. Its constructor and SetData
    /// take CommonLib's Log, which does not build yet: they are left out.
    /// </summary>
    public class TSEventDetailControl : UserControl
    {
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
