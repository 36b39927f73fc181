/*
 * Declares four callbacks: configuration change, HA server disable and enable, and status report
 * requests.
 */
namespace HAServerService.Handler
{
    interface IPipeListener
    {
        void OnConfigurationChange();
        void OnHAServerDisableRequest();
        void OnHAServerEnableRequest();
        void OnStatusReportRequest();
    }
}
