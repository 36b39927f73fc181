using System;
using System.IO;
using System.Reflection;
using HAUtility.SolralixInfo;
using Xunit;

namespace Tests.Units
{
    public class InstallRootTests
    {
        // Runs in a domain of its own, where CommonLib is loaded from the install's Bin/Service
        // folder, as the installed programs load it.
        static void ReadInstalledSettings()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            Type manager = Assembly.LoadFile((string)domain.GetData("dll")).GetType(typeof(SolralixInfoManager).FullName);
            domain.SetData("root", manager.GetField("Path").GetValue(null));
            domain.SetData("channels", manager.GetMethod("IniReadValue", new[] { typeof(string), typeof(string) }).Invoke(null, new object[] { "Common", "SearchChannel" }));
        }

        [Fact]
        public void InstalledUnderBinServiceTheSettingsComeFromTheRootsConfigFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "Install_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(root + "Bin/Service");
            Directory.CreateDirectory(root + "Config");
            File.Copy(typeof(SolralixInfoManager).Assembly.Location, root + "Bin/Service/CommonLib.dll");
            File.WriteAllText(root + "Config/MSInfo.ini", "[Common]\nSearchChannel=9\n");
            AppDomain domain = AppDomain.CreateDomain("installed", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                domain.SetData("dll", root + "Bin/Service/CommonLib.dll");
                domain.DoCallBack(ReadInstalledSettings);

                Assert.Equal(root, domain.GetData("root"));
                Assert.Equal("9", domain.GetData("channels"));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(root, true);
            }
        }
    }
}
