/*
 * Shows a log list and lets the user empty it. Log rows live in a static collection of
 * LogListData, shared by every instance and guarded by a static lock object. The delete button
 * calls ClearLog, which empties that collection under the lock. UpdateLanguage relabels the header
 * text, tooltip and grid column headers from the language table, then aligns the thread culture
 * and the control's language.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CommonCustomControlLib;
using System.Net.NetworkInformation;
using CommonLib;
using CommonLib.Control;
using CommonLib.Channels;
using System.Net.Sockets;
using System.Threading;


namespace VMM
{
    /// <summary>
    /// Interaction logic for ucLog.xaml
    /// </summary>
    public partial class ucLog : UserControl
    {
        public ucLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared by every instance; ClearLog holds it for the whole removal, so no other holder of
        /// this lock can change the collection between its steps.
        /// </summary>
        public static object LogListDataCollectionLock = new object();
        /// <summary>
        /// Static, so every ucLog instance shows the same rows.
        /// </summary>
        public static ObservableCollection<LogListData> LogListDataCollection = new ObservableCollection<LogListData>();

        private void buttonLogDelete_Click(object sender, RoutedEventArgs e)
        {
            ClearLog();
            return;
        }

        public void ClearLog()
        {
            lock (ucLog.LogListDataCollectionLock)
            {
                // Removes from the last index down so each remaining index stays valid as Count
                // shrinks; the Clear that follows then finds the collection already empty.
                for (int i = ucLog.LogListDataCollection.Count - 1; i >= 0; i--)
                {
                    ucLog.LogListDataCollection.RemoveAt(i);
                }
                ucLog.LogListDataCollection.Clear();
            }
        }

        /// <summary>
        /// Function that update UI's different language 
        /// </summary>
        internal void UpdateLanguage()
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            textblockLogList.Text = lang.GetText("IDS_SVM_LOG");
            Button_DeleteLog.ToolTip = lang.GetText("IDS_SVM_DELETE");

            datagridWallName.Header = lang.GetText("IDS_SVM_WALL_NAME");
            datagridTime.Header = lang.GetText("IDS_SVM_TIME");
            datagridType.Header = lang.GetText("IDS_SVM_TYPE");
            datagridItem.Header = lang.GetText("IDS_SVM_ITEM");
            datagridDesc.Header = lang.GetText("IDS_SVM_CONTENTS");

            // Rebuilds the thread culture and UI culture from the current culture's IETF tag, and
            // sets the control's XmlLanguage to the same tag so bound values are formatted in that
            // culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
        }

    }

    /// <summary>
    /// One row of the log grid; IsSelected is not set by the constructor and starts false.
    /// </summary>
    public class LogListData
    {
        public string WallName { get; set; }
        public string Time { get; set; }
        public string DeviceType { get; set; }
        public string ItemName { get; set; }
        public string Details { get; set; }
        public bool IsSelected { get; set; }

        public LogListData(string wallName, string time, string deviceType, string itemName, string details)
        {
            WallName = wallName;
            Time = time;
            DeviceType = deviceType;
            ItemName = itemName;
            Details = details;
        }

    }

}
