using System;
using System.Windows.Forms;

namespace HAServerUi
{
    static class Program
    {
        /// <summary>The tray (SystemTray) holds the HAServer form.</summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new SystemTray());
        }
    }
}
