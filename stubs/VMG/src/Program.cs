// Stands in for the VMG gateway agent, which is not in the tree (and, copied as VMD.exe, for the
// VMD display agent, which does not run here): a process that writes its heartbeat, the
// LastCheckTicks value the Service Manager's watchdogs read, under its own registry key; as the
// VMG it also takes the VMM's SVM requests (SvmServer.cs) on its port. It commands no VMD.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace VMG
{
    static class Program
    {
        private const int HEARTBEAT_MS = 5000;

        /// <summary>
        /// Writes DateTime.Now.Ticks every five seconds to HKLM\...\SVM(VMG) "LastCheckTicks" (SVM(VMD)
        /// when started as VMD.exe; "LastCheckTicks:N" when started with "/port N"), until killed. As
        /// the VMG it listens for the VMM on the port of its Vmgconfig.ini (current folder) meanwhile.
        /// </summary>
        static void Main(string[] args)
        {
            string name = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName).ToUpper();
            if (name != "VMD") name = "VMG";
            string valueName = "LastCheckTicks";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i].ToLower() == "/port") valueName = "LastCheckTicks:" + args[i + 1];
            }
            string keyName = @"SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(" + name + ")";
            if (name == "VMG")
                SvmServer.Start(Path.Combine(Directory.GetCurrentDirectory(), "Vmgconfig.ini"));

            while (true)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
                {
                    key.SetValue(valueName, DateTime.Now.Ticks.ToString());
                }
                Thread.Sleep(HEARTBEAT_MS);
            }
        }
    }
}
