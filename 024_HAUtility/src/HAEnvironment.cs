/*
 * Holds process-wide static settings for the HA programs: file and folder paths built from the
 * HA_HOME_PATH environment variable, service and UI names, event code strings, delimiters and
 * timing values. Every path is computed once, when the class is first touched, from the variable's
 * value at that moment, so later changes to the variable are not seen. Static field initializers
 * run top to bottom, so HA_HOME_PATH must stay declared above every field that reads it, or those
 * fields would see null.
 */
using System;
using System.IO;

namespace HAUtility
{
    #region HAManager Environment Path
    public class HAEnvironment
    {
        /// <summary>
        /// Read once at type initialization. If the variable is unset this is null: the
        /// concatenated paths below then begin with a bare backslash. Each Path.Combine call below
        /// throws ArgumentNullException, which surfaces as TypeInitializationException on first use
        /// of any member.
        /// </summary>
        public static readonly string HA_HOME_PATH = Environment.GetEnvironmentVariable("HA_HOME_PATH");
        public static readonly int MAX_STANDBY_CLIENT = 1;
        // HAServer, HAClient 로그인 상태 파일경로
        public static readonly string LOGIN_STATUS_FILE_PATH = HA_HOME_PATH + @"\LOGON";

        public static readonly string SERVER_PASSWORD_DEFAULT = "DEFAULT_PASSWORD_PLACEHOLDER";
        // Redis
        public static readonly string SERVER_REDIS_EXECUTION_PATH = HA_HOME_PATH + @"\redis-server.exe";
        public static readonly string SERVER_REDIS_CONFIGURATION_PATH = HA_HOME_PATH + @"\redis.conf";
        public static readonly string SERVER_REDIS_LOG_PATH = HA_HOME_PATH + @"\HARedis.log";
        // Config File Path
        public static readonly string CLIENT_CONFIGURATION_FILE_NAME = "HAClient.ini";
        public static readonly string SERVER_CONFIGURATION_FILE_NAME = "HAServer.ini";
        public static readonly string RECOVERY_CONFIGURATION_FILE_NAME = "HARecFileRecovery.ini";
        public static readonly string CLIENT_TARGETSERVICE_FILE_NAME = "HATargetServiceList.ini";

        /// <summary>
        /// Path.Combine adds a separator only when HA_HOME_PATH lacks a trailing one, while the
        /// concatenated paths always insert a backslash, so a trailing separator in the variable
        /// doubles it there.
        /// </summary>
        public static readonly string CLIENT_CONFIGURATION_PATH = Path.Combine(HA_HOME_PATH, CLIENT_CONFIGURATION_FILE_NAME);
        public static readonly string SERVER_CONFIGURATION_PATH = Path.Combine(HA_HOME_PATH, SERVER_CONFIGURATION_FILE_NAME);

        public static readonly string RECOVERY_CONFIGURATION_PATH = Path.Combine(HA_HOME_PATH, RECOVERY_CONFIGURATION_FILE_NAME);
        public static readonly string CLIENT_TARGETSERVICE_PATH = Path.Combine(HA_HOME_PATH, CLIENT_TARGETSERVICE_FILE_NAME);

        /// <summary>
        /// Plain concatenation: these paths assume HA_HOME_PATH has no trailing backslash.
        /// </summary>
        public static readonly string SERVICE_LIST_CONFIGURATION_PATH = HA_HOME_PATH + @"\HAServiceConfig.ini";
        public static readonly string SERVICE_LIST_CONFIGURATION_PATH_SOLRALIX = HA_HOME_PATH + @"\HAServiceConfig_solralix.ini";
        /// <summary>
        /// The x86 and x64 sets share file names and differ only in the subfolder.
        /// </summary>
        public static readonly string LOAD_FILE_CONFIGURATION_PATH_X86 = HA_HOME_PATH + @"\x86\HALoadFileconfig.ini";
        public static readonly string LOAD_FILE_CONFIGURATION_PATH_SOLRALIX_X86 = HA_HOME_PATH + @"\x86\HALoadFileconfig_solralix.ini";
        public static readonly string LANG_CONFIGURATION_PATH_X86 = HA_HOME_PATH + @"\x86\HALangConfig.ini";

        public static readonly string LOAD_FILE_CONFIGURATION_PATH_X64 = HA_HOME_PATH + @"\x64\HALoadFileconfig.ini";
        public static readonly string LOAD_FILE_CONFIGURATION_PATH_SOLRALIX_X64 = HA_HOME_PATH + @"\x64\HALoadFileconfig_solralix.ini";
        public static readonly string LANG_CONFIGURATION_PATH_X64 = HA_HOME_PATH + @"\x64\HALangConfig.ini";

        // Client Service List Path
        public static readonly string CLIENT_SERVICE_LIST_START_PATH = "";
        public static readonly string CLIENT_SERVICE_LIST_STOP_PATH = "";
        public static readonly string CLIENT_CONFIG_FILE_LIST_PATH = "";

        // Active State File Path
        public static readonly string CLIENT_FAKEACTIVE_STATE_FILENAME = "FAKEACTIVE";
        /// <summary>
        /// The file name and the full path are separate fields, so code that needs only the name
        /// can use it in another folder.
        /// </summary>
        public static readonly string CLIENT_FAKEACTIVE_STATE_FILEPATH = Path.Combine(HA_HOME_PATH, CLIENT_FAKEACTIVE_STATE_FILENAME);
        public static readonly string CLIENT_COMPLETE_REGISTRATION_FILENAME = "REGISTERED";

        // Backup File Path
        public static readonly string CLIENT_BACKUP_FILE_PATH = HA_HOME_PATH + @"\..\..\Backup";

        // HA Service Names
        public static readonly string HA_SERVER_SERVICE_NAME = "HA Server Service";
        public static readonly string HA_CLIENT_SERVICE_NAME = "HA Client Service";
        public static readonly string HA_RECOVERY_SERVICE_NAME = "HA Rec File Recovery Service";

        // HA Ui Info
        public static readonly string HA_SERVER_UI_FILE_NAME = "HAServerUi";
        public static readonly string HA_CLIENT_UI_FILE_NAME = "HAClientUi";
        /// <summary>
        /// Kept relative and not normalized: for a home of C:\Root\Prod\HA\Bin this stays
        /// C:\Root\Prod\HA\Bin\..\HAServerUi, which the file system resolves to
        /// C:\Root\Prod\HA\HAServerUi.
        /// </summary>
        public static readonly string HA_SERVER_UI_PATH = HA_HOME_PATH + @"\..\HAServerUi";
        public static readonly string HA_CLIENT_UI_PATH = HA_HOME_PATH + @"\..\HAClientUi";

        // Interface Info
        public static readonly string RECORDINGSERVER_CLIENTINFO_INI = HA_HOME_PATH + @"\..\..\..\Recording Server\Config\ClientInfo.ini";
        public static readonly string RECORDINGSERVER_FOLDER = HA_HOME_PATH + @"\..\..\..\Recording Server\Bin";
        public static readonly string NETI_WARE_FOLDER = HA_HOME_PATH + @"\..\..\..\NET-i ware\Bin";

        // File Info
        public static readonly string FILENAME_MSINFO = "MSInfo.ini";
        public static readonly string FILENAME_RECORDCONFIG = "RecordConfig.ini";
        public static readonly string FILENAME_RECOVERY_COMPLETED = "RecoveryCompleted.dat";
        /// <summary>
        /// These three paths append the FILENAME_ constants above to the Recording Server Config
        /// folder, so renaming a FILENAME_ constant also moves its path.
        /// </summary>
        public static readonly string PATH_MSINFO = HA_HOME_PATH + @"\..\..\..\Recording Server\Config\" + FILENAME_MSINFO;
        public static readonly string PATH_RECORDCONFIG = HA_HOME_PATH + @"\..\..\..\Recording Server\Config\" + FILENAME_RECORDCONFIG;
        public static readonly string PATH_RECOVERY_COMPLETED = HA_HOME_PATH + @"\..\..\..\Recording Server\Config\" + FILENAME_RECOVERY_COMPLETED;
        /// <summary>
        /// Climbs two levels: with home C:\Root\Prod\HA\Bin this resolves to
        /// C:\Root\Prod\Language\HA.
        /// </summary>
        public static readonly string PATH_HA_LANGFILE = HA_HOME_PATH + @"\..\..\Language\HA";

        // HA Event Code
        public static readonly string HA_EVENT_SERVER_STARTED = "7001";
        public static readonly string HA_EVENT_SERVER_STOPPED = "7002";
        public static readonly string HA_EVENT_STANDBY_CLIENT_NOT_EXIST = "7003";
        public static readonly string HA_EVENT_STANDBY_CLIENT_BROKEN = "7004";
        public static readonly string HA_EVENT_FAILOVER_REQUEST = "7005";
        public static readonly string HA_EVENT_FAILOVER_SUCCEEDED = "7006";
        public static readonly string HA_EVENT_FAILOVER_FAILED = "7007";
        public static readonly string HA_EVENT_FAILBACK_REQUEST = "7008";
        public static readonly string HA_EVENT_FAILBACK_SUCCEEDED = "7009";
        public static readonly string HA_EVENT_FAILBACK_FAILED = "7010";
        public static readonly string HA_EVENT_ACTIVE_ENABLE = "7011";
        public static readonly string HA_EVENT_ACTIVE_DISABLE = "7012";
        public static readonly string HA_EVENT_STANDBY_ENABLE = "7013";
        public static readonly string HA_EVENT_STANDBY_DISABLE = "7014";

        public static readonly string HA_EVENT_RECOVERY_ACTIVE_REQUEST = "7015";
        public static readonly string HA_EVENT_RECOVERY_ACTIVE_SUCCEED = "7016";
        public static readonly string HA_EVENT_RECOVERY_ACTIVE_FAIL_DISCONNECT = "7017";
        public static readonly string HA_EVENT_RECOVERY_ACTIVE_FAIL_DISKFULL = "7018";
        public static readonly string HA_EVENT_RECOVERY_ACTIVE_FAIL_NORESPONSE = "7019";
        public static readonly string HA_EVENT_RECOVERY_ACTIVE_STOP_USER = "7020";

        public static readonly string HA_EVENT_RECOVERY_STANDBY_RESPONSE = "7021";
        public static readonly string HA_EVENT_RECOVERY_STANDBY_FAIL_DISCONNECT = "7022";
        public static readonly string HA_EVENT_RECOVERY_STANDBY_STOP_USER = "7023";
        public static readonly string HA_EVENT_RECOVERY_STANDBY_FAIL_NOTEXISTFILE = "7024";
        public static readonly string HA_EVENT_RECOVERY_NO_SETTING_RESTORE_DISK = "7025";
        /// <summary>
        /// The event codes are numeric strings from 7001 to 7026. 7026 is also the base that
        /// HARecFileRecoveryServiceCommonErrorCode multiplies by 100 for its detailed codes, e.g.
        /// 702601.
        /// </summary>
        public static readonly string HA_EVENT_RECOVERY_COMMON_FAIL = "7026";

        /// <summary>
        /// "@@" is two characters long, so splitting on it needs the string overload of Split, not
        /// a single char.
        /// </summary>
        public static readonly string DELIMITER = "@@";
        public static readonly string DELIMITER_IP_ADDRESS = "/";
        public static readonly string DELIMITER_MAC_NUMBER = ":";
        /// <summary>
        /// A /24 mask.
        /// </summary>
        public static readonly string DEFAULT_SUBNET_MASK = "255.255.255.0";
        public static readonly int HA_START_TIMEOUT = 20;

        // HA Timeout
        public static readonly int MODULE_CHANGE_STATUS_TIMEOUT_MAX_COUNT = 10;
        public static readonly int MODULE_CHANGE_STATUS_TIMEOUT_CHECKTIME = 500;
        public static readonly int FAILURE_REPAIR_PERIOD = 1000;
        public static readonly int TARGET_SERVICE_CONTROL_PERIOD = 5000;

        // HA File Interface Path
        public static readonly string FILE_INTERFACE_FOLDER_PATH = HA_HOME_PATH + @"\..\..\FileMessage";

        // HA Custom Cipher Key
        public static readonly string AES256_CIPHER_KEY = "PLACEHOLDER_AES256_CIPHER_KEY_32";
        public static readonly string REDIS_PASSWORD = "REDIS_PASSWORD_PLACEHOLDER";
    }
    #endregion
}
