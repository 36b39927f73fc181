/*
 * Registers the service with Windows at install time. The process installer runs it under
 * LocalSystem, and the service installer sets it to start automatically. The ServiceName here must
 * equal the one set in HAServerService.InitializeComponent, or the installed entry won't match the
 * running service.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace HAServerService
{
    [RunInstaller(true)]
    public class HAServerServiceInstaller : Installer
    {
        private IContainer components;

        public HAServerServiceInstaller()
        {
            var processInstaller = new ServiceProcessInstaller();

            // Set the account to run under.
            processInstaller.Account = ServiceAccount.LocalSystem;

            var serviceInstaller = new ServiceInstaller();

            // Set it to start automatically.
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            // Server
            serviceInstaller.ServiceName = "HA Server Service";

            //add both installers to the current installation context.
            this.Installers.Add(serviceInstaller);
            // Both installers are added to this installer, so install and uninstall handle the
            // account and the service entry together.
            this.Installers.Add(processInstaller);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
