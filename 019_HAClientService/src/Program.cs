using System.ServiceProcess;

namespace HAClientService
{
    /// <summary>
    /// Entry point for the Windows service host; ServiceBase.Run blocks until the service control
    /// manager stops every listed service.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        private static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new HAClientService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
