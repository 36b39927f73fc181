/*
 * Registers the Windows service for installation: the RunInstaller attribute lets installation
 * tools find this installer, and the constructor adds an automatically started service named "HA
 * Rec File Recovery Service" that runs under the LocalSystem account.
 */
using System.Configuration.Install;
using System.ServiceProcess;

using HAUtility;

namespace HARecFileRecoveryService
{
    [System.ComponentModel.RunInstaller(true)]
    public partial class HARecFileRecoveryServiceInstaller : System.Configuration.Install.Installer
    {
        public HARecFileRecoveryServiceInstaller()
        {
            ServiceProcessInstaller spi = new ServiceProcessInstaller();
            spi.Account = ServiceAccount.LocalSystem;

            ServiceInstaller si = new ServiceInstaller();
            si.StartType = ServiceStartMode.Automatic;
            si.ServiceName = "HA Rec File Recovery Service";

            Installers.Add(si);
            Installers.Add(spi);
        }
    }
}
