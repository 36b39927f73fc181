namespace LogLib
{
    // The levels and sub types the callers hand to LogManager.OutputDebugString (only the members they name).

    public enum SUB_LOG_TYPE
    {
        NORMAL, COMMON, ERROR, ERR, WARNING, SEVERE, EXCEPTION, IMPORTANT, LOG_ERROR, LOG_ERR, LOG_DEBUG,
        LOG_SEND, LOG_RECV, LOG_LEVEL_2, LOG_TYPE_BIZ, LOG_TYPE_FILE, LOGLIB_SIMPLE, LogSubMsgDebug,
        E_LOG_DEBUG, E_LOG_ERROR, EXCEPTION_LOG, EXP_LOG, VERBOSE_LOG, ALL_SUB, CONSOLE, CONTROLLER_MANAGER,
        CONT_NETWORK, LOGIN, MONITORING, SEQUENCE, SERVICE, SUBLOG_TYPE_CLIENT, SUB_DAEMON, SUB_ERROR, SUB_EXCEP,
        SUB_INFO, SUB_LOG_DEBUG, SUB_LOG_TYPE_DETAIL, SUB_LOG_TYPE_END_POINT, SVC_LOG_TYPE_NORMAL, VIDEO, WEBSERVICE
    }

    public enum LOG_LEVEL
    {
        DEBUG, DEBUG_LOG, DEBUG_LOG_4, LOG_LEVEL_INFO, LEVEL_NORMAL, LEVEL_4, ERR, ERROR, LEVEL_ERROR, LOG_ERROR
    }

    public enum LOG_TYPE { LOG, MAIN, VIEW, LT_USER, Vlog, DEBUG, DBG_LOW, DBG_INFO, DBG_WARN, ERROR, ERROR_LOG }

    public enum LogType { LOG_SYSTEM, LOG_TYPE_INFO, DEVICE, DEBUG_ERROR, ERROR, Error }

    public enum LogLevel { ERR, EXCEPTION }

    public enum LVL { DEBUG, INFO, HEAT, ERROR }

    public enum LOG_SWITCH { DEBUG, FUNCTION }

    public enum LOG_DEPTH { eLD_Error }

    public enum LOG_ID { UI_VMM }

    public enum LOG_LEVEL_TYPE { INFO }

    public enum MSG_CLASS { REC_MEDIA }

    public enum LOG_CLASS { LOG_EXAM_MAN }

    public enum NLOG_TYPE { NLOG_DEBUG }

    public enum Category { PanoramaViews }

    public enum LDConst { ENABLE }

    public enum SYSTEM_TYPE { CONSOLE }

    public enum FLAGS { eLOG_ERROR }

    public enum SrcLevels { ERROR }

    public enum EnumErrLevel { ERR }

    public enum DBG_LOG_LEVEL { VERB }

    public enum DEBUG_LEVEL { ERROR }

    public enum DEBUG_LOG_TYPE { CALLTRACKING, BASIC_LOG, EXCEPTION, THREAD_REPORT }
}

namespace LogLib
{
    /// <summary>
    /// Debug-log categories (043 logs map orders and media play under them).
    /// </summary>
    public enum CATEGORY_TYPE : uint { CATEGORY_TEST = 0, CATEGORY_MEDIA_PLAY = 1 }
}
