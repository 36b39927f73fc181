// Stands in for the VMG gateway agent, which is not in the tree (and, copied as VMD.exe, for the
// VMD display agent, which does not run here): a process that only writes its heartbeat, the
// LastCheckTicks value the Service Manager's watchdogs read, under its own registry key.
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
        /// when started as VMD.exe; "LastCheckTicks:N" when started with "/port N"), until killed.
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
