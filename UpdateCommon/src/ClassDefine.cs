using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace UpdateCommon
{
    /// <summary>
    /// Names, message texts and small helpers shared by the updater: the server folder group, the
    /// update history file and its field delimiter, and the release-note preview.
    /// </summary>
    public static class ClassDefine
    {
        // Top folder of every model on the update server: <group>/Layer2/Layer3/Layer4/Layer5.
        public const string NETI_GROUP_NAME = "NetI";

        // History file in the model folder; one line per version:
        // version|yyyyMMdd|HHmmss|force(Y/N)|confirm(Y/N)|program file|release note file
        public const string INFO_FILE_NAME = "UpdateInfo.txt";
        public const char UPDATE_DELIMETER = '|';

        // Values of [Update] ServerType.
        public const string SERVER_ADDRESS_TYPE_IP = "IP";
        public const string SERVER_ADDRESS_TYPE_URL = "URL";

        /// <summary>
        /// The text of a numbered message; an unknown number gives "".
        /// </summary>
        public static string GetMessage(int nIndex)
        {
            switch (nIndex)
            {
                case 21: return "Cannot connect to the update server.";
                case 23: return "Sunday";
                case 24: return "Monday";
                case 25: return "Tuesday";
                case 26: return "Wednesday";
                case 27: return "Thursday";
                case 28: return "Friday";
                case 29: return "Saturday";
                case 33: return "There is no release note.";
                case 35: return "Checking the server lock...";
                case 36: return "The update server is being updated. Try again later.";
                case 37: return "Downloading the update information...";
                case 38: return "Cannot download %s.";
                case 39: return "The update information could not be loaded.";
                case 41: return "Analysing the update history...";
                case 42: return "Version %s is available.";
                case 43: return " started.";
                case 44: return " could not be started.";
                case 45: return "] update failed.";
                case 46: return "A new version is available.";
                case 51: return "Update to version %s now?";
                case 53: return "Update";
                case 55: return "Stopping the running programs...";
                case 56: return "A running program could not be stopped.";
                case 57: return "Close it and try again.";
                case 58: return "Update";
                case 59: return "Cannot download %s.";
                case 60: return "The program download failed.";
                case 65: return "Cannot download the release note %s.";
                case 66: return "The release note download failed.";
                case 70: return "Release note";
                case 71: return "Close";
                case 72: return "Open";
                case 78: return "The update server address is not set.";
                case 87: return "The update was cancelled.";
                case 88: return "The update check is finished.";
                case 89: return "Yes";
                case 90: return "Release note";
                case 91: return "No";
                case 92: return "day";
                case 94: return "The running programs will be closed for the update.";
                case 95: return "Save your work first.";
                case 96: return "Continue?";
                case 97: return "Update";
                case 98: return "This version is already downloaded.";
                case 99: return "There is no newer version.";
                case 105: return "Downloading";
                default: return "";
            }
        }

        /// <summary>
        /// "yyyyMMddHHmmss" (or its first 12 or 8 digits) as a date and time.
        /// </summary>
        public static DateTime DTFormat(string szDateTime)
        {
            return DateTime.ParseExact(szDateTime.Trim(), new string[] { "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMdd" },
                                       CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>
        /// The first IPv4 address the host of a URL resolves to ("" when it does not resolve).
        /// "http://update.example.com:8080/x" and "update.example.com" both look up update.example.com.
        /// </summary>
        public static string GetURLIPaddress(string szURL)
        {
            string szHost = szURL.Trim();
            int nScheme = szHost.IndexOf("://");
            if (nScheme >= 0) szHost = szHost.Substring(nScheme + 3);
            int nEnd = szHost.IndexOfAny(new char[] { '/', ':' });
            if (nEnd >= 0) szHost = szHost.Substring(0, nEnd);

            try
            {
                foreach (IPAddress ip in Dns.GetHostAddresses(szHost))
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                        return ip.ToString();
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Shows a release note in a window: text ("txt") and HTML ("html") in the window itself,
        /// anything else as a file name; the second button opens the file with its own program.
        /// </summary>
        public static void PreviewReleaseNote(string szFileName, string szType, string szTitle, string szClose, string szOpen)
        {
            Form frmNote = new Form();
            frmNote.Text = szTitle;
            frmNote.Width = 640;
            frmNote.Height = 480;
            frmNote.StartPosition = FormStartPosition.CenterScreen;

            TextBox textNote = new TextBox();
            textNote.Multiline = true;
            textNote.ReadOnly = true;
            textNote.ScrollBars = ScrollBars.Both;
            textNote.Dock = DockStyle.Fill;
            if (szType == "txt" || szType == "html")
                textNote.Text = File.ReadAllText(szFileName);
            else
                textNote.Text = szFileName;

            FlowLayoutPanel panelButtons = new FlowLayoutPanel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Height = 35;

            Button buttonClose = new Button();
            buttonClose.Text = szClose;
            buttonClose.Click += delegate { frmNote.Close(); };
            Button buttonOpen = new Button();
            buttonOpen.Text = szOpen;
            buttonOpen.Click += delegate { System.Diagnostics.Process.Start(szFileName); };
            panelButtons.Controls.Add(buttonClose);
            panelButtons.Controls.Add(buttonOpen);

            frmNote.Controls.Add(textNote);
            frmNote.Controls.Add(panelButtons);
            frmNote.ShowDialog();
        }
    }
}
