using System.ServiceProcess;

namespace HARecFileRecoveryService
{
    internal static class Program
    {
        /// <summary>
        /// Runs the recovery service under the service host until it is stopped.
        /// </summary>
        private static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new HARecFileRecoveryService() });
        }
    }

    /// <summary>
    /// The "HA Rec File Recovery Service": starts and ends the recovery controller.
    /// </summary>
    public class HARecFileRecoveryService : ServiceBase
    {
        public HARecFileRecoveryService()
        {
            this.ServiceName = HAUtility.HAEnvironment.HA_RECOVERY_SERVICE_NAME;
        }

        protected override void OnStart(string[] args)
        {
            RecFileRecoveryController.Inst.Start();
        }

        protected override void OnStop()
        {
            RecFileRecoveryController.Inst.Dispose();
        }
    }
}
