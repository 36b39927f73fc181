/*
 * Fixed names for connections between the client, server, user interface, tray icon and recovery
 * processes; both ends must use the same string.
 */
namespace HAUtility.DataDefinition
{
    public class PIPE_NAME
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the value at run
        /// time instead of copying it in when compiled.
        /// </summary>
        public static readonly string HA_SERVICE_PIPE = "HAClientService";
        public static readonly string HA_SERVER_SERVICE_PIPE = "HAServerService";

        public static readonly string HA_UI_PIPE = "HAClientUserInterface";
        public static readonly string HA_SERVER_UI_PIPE = "HAServerUserInterface";

        public static readonly string HA_REC_FILE_RECOVERY_UI_TO_SERVICE_PIPE = "HARecFileRecoveryUIToService";
        public static readonly string HA_REC_FILE_RECOVERY_SERVICE_TO_UI_PIPE = "HARecFileRecoveryServiceToUI";

        public static readonly string HA_CLIENT_TRAYICON_PIPE = "HAClientTrayIconInterface";
        public static readonly string HA_SERVER_TRAYICON_PIPE = "HAServerTrayIconInterface";
    }
}
