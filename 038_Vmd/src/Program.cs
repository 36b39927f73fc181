using System;
using System.Windows.Forms;

namespace Vmd
{
    public static class Program
    {
        /// <summary>
        /// VMD.exe: with no arguments the standalone display agent; the IP video wall's watchdog
        /// starts it as "VMD.exe /serverip IP /serverport PORT /port N".
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateForm(args));
        }

        public static VmdForm CreateForm(string[] args)
        {
            string serverIP = null;
            int serverPort = 0;
            int port = 0;

            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i].ToLowerInvariant())
                {
                    case "/serverip": serverIP = args[i + 1]; break;
                    case "/serverport": int.TryParse(args[i + 1], out serverPort); break;
                    case "/port": int.TryParse(args[i + 1], out port); break;
                }
            }

            if (serverIP == null)
                return new VmdForm();

            return new VmdForm(serverIP, serverPort, port, Guid.Empty, Guid.Empty, false);
        }
    }
}
