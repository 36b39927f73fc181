using System;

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

    /// <summary>Result of the SM server-side jobs (DB import/export/reset, downloads).</summary>
    public enum WEBSERVER_RESULT
    {
        OK = 0,
        ERROR_CONNECTION_LINE_FAIL = 5001,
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
    /// Errors of the SM web server. E_CODE_JSON_RESTART and E_CODE_CALDAVIO_UNAUTHORIZED are the
    /// HTTP statuses the readers compare the failed response's status with; the others are results.
    /// </summary>
    public enum WEB_SERVER_ERROR
    {
        EE_OK = 0,
        E_CODE_CALDAVIO_UNAUTHORIZED = 401,
        E_CODE_JSON_RESTART = 500,
        E_SERVER_UNAVAILABLE = 6001,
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
