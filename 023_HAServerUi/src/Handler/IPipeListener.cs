namespace HAServerUi.Handler
{
    using HAUtility.DataDefinition;

    /// <summary>
    /// What the UI does with the service's notices over the pipe, and with a message to the tray
    /// icon's pipe.
    /// </summary>
    public interface IPipeListener
    {
        void OnUpdateServiceStatus(HAServerStatus status);
        void OnUpdateConfigFile();
        void OnUpdateClinetStatus();
        void OnChangeLicense(bool isLicenseAuthorized);
        void OnPipeMessageForTrayIcon(byte[] message);
    }
}
