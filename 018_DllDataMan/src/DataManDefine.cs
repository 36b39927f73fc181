using System;
using CommonLib;

namespace DllDataMan
{
    // Result and error codes of the SM client (WebServiceImplementation, LoginFunc, DataMan) that
    // the files use and no file held. 0 is success in each, as the callers test it.

    /// <summary>Result of the SM REST helpers that report success or failure only.</summary>
    public enum ExceptionCode
    {
        EX_SUCCESS = 0,
        EX_FAIL = 1,
        EX_NULL_INSTANCE = 2,
        EX_NOT_MATCH_INSTALL_KEY = 3
    }

    /// <summary>
    /// Result of the SM server-side jobs (DB import/export/reset, downloads). A connection
    /// failure is the 1091 the SM calls return for it (ERROR_CODE.MGMT_ERR_FAIL_CONN), which
    /// LoginFunc tests IsAliveServer_withSSL's result against.
    /// </summary>
    public enum WEBSERVER_RESULT
    {
        OK = 0,
        ERROR_CONNECTION_LINE_FAIL = 1091,
        ERROR_DB_EXPORT = 5002,
        ERROR_DB_IMPORT = 5003,
        ERROR_DB_RESET = 5004,
        ERROR_GET_VQ_LICENSE = 5005,
        ERROR_GET_SERVER_BASIC_INFO = 5006,
        ERROR_CHANNEL_MAPPING_FILE_DOWNLOAD_FAIL = 5007,
        ERROR_CERTIFICATE_MISSING = 5008,
        PROCESS_IMG_DOWNLOAD = 5009
    }

    /// <summary>
    /// Errors of the SM web server; E_SERVER_UNAVAILABLE (no answer) is the connection failure
    /// of WEBSERVER_RESULT, which IsAliveServer_withSSL passes on. E_CODE_JSON_RESTART and E_CODE_CALDAVIO_UNAUTHORIZED are the
    /// HTTP statuses the readers compare the failed response's status with; the others are results.
    /// </summary>
    public enum WEB_SERVER_ERROR
    {
        EE_OK = 0,
        E_CODE_CALDAVIO_UNAUTHORIZED = 401,
        E_CODE_JSON_RESTART = 500,
        E_SERVER_UNAVAILABLE = WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL,
        E_SERVER_NOT_AVAILABLE_SSL = 6002,
        E_SERVER_FEDE_INVALID_COOKIE = 6003,
        E_CODE_ERROR_REQUESTED_ID_IS_REGISTERED = 6004,
        E_CODE_ERROR_MODEL_RESTART_REQUIRED = 6005,
        E_CODE_ERROR_MODEL_RELOADING = 6006
    }

    /// <summary>Shared constants of the data manager; the log file index its log lines name.</summary>
    public static class CommonData
    {
        public enum E_LOG_FILE_INDEX
        {
            E_LOG_DATAMAN = 0
        }
    }

    /// <summary>Error code of the broker client (0 is success).</summary>
    public enum CMErrorCode
    {
        EC_SUCCESS = 0,
        EC_FAIL = 1,
        EC_NOT_CONNECTED = 2
    }

    /// <summary>Broker events queued beside the messages; the code is the queued type text.</summary>
    public enum MQEventLog
    {
        MQ_EVENT_ACTIVEMQ_EXE_COMMUNICATION_ERROR = MQClient.ActiveMQMessageClient.COMMUNICATION_ERROR
    }

    /// <summary>Progress report of a long SM job (import, export, upload): job type, percent, error.</summary>
    public delegate void Dele_WebServCallBack(int nCallFuncType, uint nProgress, int nErrorCode);
}

namespace DllDataMan
{
    /// <summary>The data manager's result codes that LoginFunc compares with the int results of the SM calls.</summary>
    public static class ERROR_CODE
    {
        public const int OK = 0;
        public const int ERR_SUCCESS = 0;
        /// <summary>The SM did not answer (connection failed).</summary>
        public const int MGMT_ERR_FAIL_CONN = 1091;
        /// <summary>The user closed the login dialog.</summary>
        public const int MGMT_ERR_CANCEL_APP = 1092;
    }

    /// <summary>Session check result of the REST calls made without a session.</summary>
    public enum RESULT_CODE
    {
        E_CODE_CALDAVIO_UNAUTHORIZED = WEB_SERVER_ERROR.E_CODE_CALDAVIO_UNAUTHORIZED
    }

    /// <summary>Results of the SM login and data calls; the login errors are LoginFunc's codes.</summary>
    public enum CM_ERROR
    {
        DEF_MSG_SUCCESS = 0,
        ERROR_LOG_IN_INVAILD_ID = LoginFunc.LOGIN_ID_ERROR,
        ERROR_LOG_IN_INVAILD_PW = LoginFunc.LOGIN_PASSWORD_ERROR,
        DBA_QUERY_FAIRLURE = 5100
    }

    public enum NVRINFO_ERROR
    {
        DBA_QUERY_FAIRLURE = CM_ERROR.DBA_QUERY_FAIRLURE
    }

    /// <summary>The confirm states a log query asks for, as the SM's status ids.</summary>
    public static class EVENT_STATUS
    {
        public const CONFIRM_STATUS UNCONFIRMED = CONFIRM_STATUS.NEW;
        public const CONFIRM_STATUS CONFIRMD = CONFIRM_STATUS.CONFIRMED;
        public const CONFIRM_STATUS VCA = CONFIRM_STATUS.LOG;
    }

    /// <summary>The long SM job a progress callback (Dele_WebServCallBack) reports on.</summary>
    public enum INFO_CALLBACK_TYPE
    {
        EXPORT_FILE_DOWNLOAD = 1,
        IMPORT_FILE_UPLOAD = 2
    }

    /// <summary>The kind of client a login announces to the SM (as SERVICE_TYPE).</summary>
    public enum ACTIVITY_CLASS
    {
        CONSOLE = SERVICE_TYPE.CONSOLE,
        SCHEDULE = SERVICE_TYPE.SCHEDULE,
        CONFIG_MAN = SERVICE_TYPE.CONFIG_MAN,
        ONETIME_SCHEDULE_BACKUP = SERVICE_TYPE.ONETIME_SCHEDULE_BACKUP,
        CLIENT_SDK = SERVICE_TYPE.CLIENT_SDK
    }

    /// <summary>Entity type of a channel's entity (EntityStubModel.type).</summary>
    public enum MQ_ENTITY_TYPE
    {
        MQ_ENTITYTYPE_LIVEVIDEO = 1,
        MQ_ENTITYTYPE_PLAYBACKVIDEO = 2,
        MQ_ENTITYTYPE_TALK = 3
    }

    /// <summary>Source type of a log the SM's transaction events name.</summary>
    public enum LOG_SOURCE_TYPE
    {
        TYPE_SYSTEM = 1,
        TYPE_SENSOR_MODULE = 2
    }
}
