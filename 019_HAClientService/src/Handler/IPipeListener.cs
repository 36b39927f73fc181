using HAUtility;
using log4net;

namespace HAClientService.Handler
{
    /// <summary>
    /// Callbacks raised for requests that arrive over the pipe. Implementers handle registration,
    /// unregistration, status reporting and HA disable.
    /// </summary>
    public interface IPipeListener
    {
        /// <summary>
        /// Called when client registration request.
        /// </summary>
        void OnRegistrationRequest();

        /// <summary>
        /// Called when client unregistraion request.
        /// </summary>
        void OnUnregistrationRequest();

        /// <summary>
        /// Called when client status report request.
        /// </summary>
        void OnStatusReportRequest();
        
        /// <summary>
        /// Called when client HA Disable request.
        /// </summary>
        void OnHADisableRequest();
    }   
}
