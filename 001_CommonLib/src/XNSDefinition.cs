/*
 * Holds fixed settings as members of two classes, DEF_NETWORK and DEF_MEDIA, with no logic:
 * default ports, fixed UIDs, device adapter ids, version numbers, and default strings for hardware
 * and network setup. Most members are const, but the registry paths and the media versions are
 * static fields, so those can be read and reassigned at run time.
 */
namespace CommonLib
{
    // Network Setting
    public class DEF_NETWORK
    {
        /// <summary>
        /// Static fields rather than const, so any code can overwrite them while running. The short
        /// form is a path under a registry hive, and the long form is the same path with the
        /// HKEY_LOCAL_MACHINE hive written first.
        /// </summary>
        public static string XNS_REG_SHORT_PATH = "Software\\Samsung\\VSS\\XNS SDK v2.512";
        public static string XNS_REG_LONG_PATH = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Samsung\\VSS\\XNS SDK v2.512";

        /// <summary>
        /// Port defaults are const. The compiler copies const values into every assembly that uses
        /// them, so a changed port only takes effect in callers once they are rebuilt.
        /// </summary>
        public const int DEFAULT_CONTROL_RECORD_PORT = 4501;
        public const int DEFAULT_MEDIA_RECORD_PORT = 4502;
        public const int DEFAULT_CONTROL_MASTER_PORT = 4505;
        public const int DEFAULT_CONTROL_STORAGE_PORT = 4506;
        public const int DEFAULT_MEDIA_STORAGE_PORT = 4507;
        public const int DEFAULT_REMOTE_STORAGE_PORT = 4508;
        public const int DEFAULT_RESERVED_PORT = 4509;
        public const int DEFAULT_HTTP_PORT = 80;
        public const int DEFAULT_RTSP_PORT = 1554;
        public const int DEFAULT_LOG_PORT = 21000;
        public const string DEFAULT_MULTICAST_ADDRESS = "224.0.0.1";
        public const int DEFAULT_MULTICAST_PORT = 4504;
        public const int DEFAULT_MULTICAST_TTL = 3;
        public const string LOCAL_ADDRESS = "127.0.0.1";

        /// <summary>
        /// Fixed UIDs. The eight values in this group are all different (1 to 7, and 9), so none of
        /// these constants collides with another one in the group.
        /// </summary>
        public const uint LOCAL_STORAGE_UID = 9;
        public const uint DEFAULT_ADMIN_GROUP_UID = 4;
        public const uint DEFAULT_ADMIN_UID = 5;
        public const uint DEFAULT_ALERT_SOUND1_UID = 6;
        public const uint DEFAULT_ALERT_SOUND2_UID = 7;
        public const uint ROOT_SCHEDULE_UID = 2;
        public const uint ROOT_USER_UID = 3;
        public const uint ROOT_SCHEDULE_REMOTE_BACKUP_UID = 1;

        public const int HEARTBEAT_TIME = 5000;
        public const int DEFAULT_MAX_USER_COUNT = 20;
        public const int PEER_ADDRESS_COUNT = 5;

        // define - NATIVE DEVICE ADAPTER
        public const int SVNP_DEVICE_ID = 9;
        /// <summary>
        /// These adapter ids, together with SVNP_DEVICE_ID just above (9, 5, 8, 14, 15), are the
        /// same DeviceID values that MSInfoSp.MakeDefault maps to adapter library files and that
        /// the MSInfoVendor factories set, so a change here has to be matched there.
        /// </summary>
        public const int SOLVIVIK_DEVICE_ID = 5;
        public const int SSNP_DEVICE_ID = 8;
        public const int ONVIF_DEVICE_ID = 14;
        public const int SUNAPI_DEVICE_ID = 15;

        // define - XNS version
        public const int COM_MAJOR_VERSION = 27;
        public const int COM_MINOR_VERSION = 1;

        // define - hardware    
        public const string HARDWARE_MONITORING_PORT = "Intel(R) 82566DM-2 Gigabit Network Connection";
        /// <summary>
        /// Default adapter names and network values for the hardware configuration. They are kept
        /// as plain strings, and whoever uses them has to parse or match them.
        /// </summary>
        public const string HARDWARE_SOURCE_PORT = "Intel(R) PRO/1000 PL Network Connection";
        public const string HARDWARE_CONFIG_PORT = "LAN9500 USB 2.0 to Ethernet 10/100 Adapter";
        public const string HARDWARE_DEFAULT_DNS1 = "168.126.63.1";
        public const string HARDWARE_DEFAULT_DNS2 = "168.126.63.2";
        public const string HARDWARE_DEFAULT_CONFIG_IP = "192.168.1.100";
        public const string HARDWARE_DEFAULT_CONFIG_SUBNETMASK = "255.255.255.0";
        public const string HARDWARE_DEFAULT_TIMEZONE = "GMT Standard Time";

        // default string
        public const string XNS_VERSION = "XNS SDK v2.512";

        // database encrypted password (information)
        public const string DATABASE_ENCRYPTED_PASSWORD = "ENCRYPTED_DATABASE_PASSWORD_PLACEHOLDER";

        // default XNSList password (live555)
        public const string DEFAULT_PASSWORD = "ENCRYPTED_DEFAULT_PASSWORD_PLACEHOLDER";
    }

    // Media Version
    public class DEF_MEDIA
    {
        // define - Media Version ( BIT )
        public static ushort VIDEO_VERSION = 1;     // = vidx(l)
        /// <summary>
        /// Static and not readonly, so a caller can change a version at run time, and every later
        /// reader sees the new value.
        /// </summary>
        public static ushort AUDIO_VERSION = 1;     // = auds(s)
        public static ushort METADATA_VERSION = 1;  // = rese(e)
    }
}
