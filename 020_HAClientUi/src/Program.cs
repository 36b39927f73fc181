using System;
using System.Threading;
using System.Windows.Forms;

using log4net.Config;
using System.IO;


using HAClientUi.Handler;

namespace HAClientUi
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The relative path resolves against the working directory, not the executable's
            // folder.
            XmlConfigurator.Configure(new FileInfo("log4net.xml"));

            bool bIsCreated;
            // This is an initially owned named mutex; only the first instance gets bIsCreated
            // true.
            Mutex m = new Mutex(true, Application.ProductName, out bIsCreated);
            if (bIsCreated)
            {
                // POINT: DON'T MOVE BELOW
                // LINE FOR STARTING SYSTEM TRAY UI
                //
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                SystemTray tray = new SystemTray();
                Application.Run(tray);

                // Releasing after Run keeps the mutex reachable, so it stays held while the tray
                // runs.
                m.ReleaseMutex();
            }
            else
            {
                // POINT: ALREADY THINKS SYSTEM TRAY UI IS RUNNING,
                // SO WITHOUT RUNNING PROCESS FOR STARTING SYSTEM TRAY UI,
                // REQUEST THAT HCLSERVICE TO SHOW SYSTEM TRAY UI(USING PIPE)
                //
                PipeHandler.RequestTrayIconPopup();
                Application.Exit();
            }
        }
    }
}
