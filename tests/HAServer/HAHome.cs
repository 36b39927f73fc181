using System;
using System.IO;

namespace Tests.HAServer
{
    /// <summary>
    /// 024's HAEnvironment reads %HA_HOME_PATH% once per process. The HA tests (server and client
    /// side) set it only when it is unset, to a fresh folder, and use whatever is set.
    /// </summary>
    internal static class HAHome
    {
        private static readonly object lockObj = new object();

        public static string Ensure()
        {
            lock (lockObj)
            {
                string home = Environment.GetEnvironmentVariable("HA_HOME_PATH");
                if (string.IsNullOrEmpty(home))
                {
                    home = Path.Combine(Path.GetTempPath(), "ha_tests_" + Guid.NewGuid().ToString("N"), "HA", "Bin", "Config"); // three below a root: the code reaches home\..\..\X
                    Environment.SetEnvironmentVariable("HA_HOME_PATH", home);
                }
                Directory.CreateDirectory(home);
                return home;
            }
        }
    }
}
