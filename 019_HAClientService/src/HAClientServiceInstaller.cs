using System.ServiceProcess;
using System.ComponentModel;
using System.Configuration.Install;

namespace HAClientService
{
    /// <summary>
    /// RunInstaller makes installutil pick up this class to register the service.
    /// </summary>
    [RunInstaller(true)]
    public class HAClientServiceInstaller : Installer
    {
        private IContainer components = null;

        // 사용 중인 모든 리소스를 정리합니다.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Registers the service to start automatically under LocalSystem; the name must match what
        /// service control tools use.
        /// </summary>
        public HAClientServiceInstaller()
        {
            ServiceProcessInstaller serviceProcessInstaller;
            ServiceInstaller serviceInstaller;

            //Create Instance for Service Process Installer
            serviceProcessInstaller = new ServiceProcessInstaller();

            //Set the account as the local system account
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

            //Create Instance for Service Installer
            serviceInstaller = new ServiceInstaller();

            //Set the start type of the Service
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            //Set the name of the service
            serviceInstaller.ServiceName = "HA Client Service";

            //Add Installers.
            Installers.Add(serviceInstaller);
            Installers.Add(serviceProcessInstaller);
        }
        #endregion
    }
}
