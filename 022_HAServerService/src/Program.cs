/*
 * Entry point: it hands one HAServerService instance to ServiceBase.Run, which blocks while the
 * service control manager runs the service.
 */
using System.ServiceProcess;
using System.Configuration.Install;

using log4net;
using log4net.Appender;

namespace HAServerService
{
    static class Program
    {
        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new HAServerService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
