using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CommonCustomControlLib.WPFControls.ReceiptControls.View
{
    /// <summary>
    /// WPF list of point-of-sale receipts, newest first, hosted by the instant viewer in an
    /// ElementHost. AddReceipt takes CommonLib's MetaFrame, which does not build yet: it is left
    /// out, so nothing fills the list.
    /// </summary>
    public class ReceiptListControl : UserControl
    {
        private readonly ListBox _List = new ListBox();
        private int _MaxReceiptCount = 10;

        public ReceiptListControl()
        {
            Content = _List;
        }

        public Thickness ListBoxMargin
        {
            get { return _List.Margin; }
            set { _List.Margin = value; }
        }

        public Brush ReceiptTitleFontColor
        {
            get { return _List.Foreground; }
            set { _List.Foreground = value; }
        }

        /// <summary>A POS receipt on top of the list: the POS name, then the receipt's text.</summary>
        public void AddReceipt(string strPosID, string strPosName, CommonLib.MetaFrame metadata)
        {
            string text = metadata == null || metadata.m_btFrame == null ? "" : System.Text.Encoding.UTF8.GetString(metadata.m_btFrame);
            _List.Items.Insert(0, strPosName + System.Environment.NewLine + text);
            while (_MaxReceiptCount >= 0 && _List.Items.Count > _MaxReceiptCount)
                _List.Items.RemoveAt(_List.Items.Count - 1);
        }

        /// <summary>Most receipts kept; lowering it drops the oldest.</summary>
        public int MaxReceiptCount
        {
            get { return _MaxReceiptCount; }
            set
            {
                _MaxReceiptCount = value;
                while (_MaxReceiptCount >= 0 && _List.Items.Count > _MaxReceiptCount)
                    _List.Items.RemoveAt(_List.Items.Count - 1);
            }
        }
    }
}
