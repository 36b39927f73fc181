using CommonLib;

namespace DllSystemMan
{
    /// <summary>Stream capabilities of a channel, as flags of the unit's ENTITY_CAPABILITY.</summary>
    public static class CHANNEL_CAP
    {
        public const ENTITY_CAPABILITY LIVE_STREAM = ENTITY_CAPABILITY.LIVE;
        public const ENTITY_CAPABILITY PLAY_STREAM = ENTITY_CAPABILITY.PLAYBACK;
        public const ENTITY_CAPABILITY DOWNLOAD_STREAM = ENTITY_CAPABILITY.BACKUP;
        public const ENTITY_CAPABILITY NOTIFY_LISTEN = ENTITY_CAPABILITY.LISTEN;
    }

    /// <summary>Connection state flags of a unit, as flags of its ENTITY_STATUS.</summary>
    public static class CHANNEL_STATUS
    {
        public const ENTITY_STATUS CONNECTED = ENTITY_STATUS.CONNECTED;
        public const ENTITY_STATUS CONN_CREATED = (ENTITY_STATUS)0x100000;
    }

    /// <summary>Section (high word) and command (low word) of the user/site-configuration sub-commands.</summary>
    public enum SUB_SEC_TYPE
    {
        SEC_SIT_CONG = 0x01000000,
        SEC_SIT_UUM = 0x02000000,
        SEC_SIT_USM = 0x03000000,

        REQ_DELETE_USR_LEVEL = 0x0001,
        DELETE_LAYOUT = 0x0002,
        DEL_USER_GROUP = 0x0003,
        DELETE_USER_ACCOUNT = 0x0004,
        DEL_USER_LEVEL = REQ_DELETE_USR_LEVEL,
    }

    /// <summary>Sub-commands of SYSTEM_EVENT_MULTI_MONITOR the viewers send and get.</summary>
    public enum gc_event_sub_type
    {
        EVENT_MAIN_VIEWER_MULTI_MONITOR_CLICK = 1,
        EVENT_MAIN_VIEWER_MULTI_MONITOR_BTN,
        EVENT_MAIN_VIEWER_MULTI_MONITOR_ENTER,
        EVENT_MAIN_VIEWER_MULTI_MONITOR_BTN_ENTER,
        EVENT_MAIN_VIEWER_MULTI_MONITOR_EXIT,
    }

    /// <summary>Kinds of function unit an event's m_nParam names.</summary>
    public static class FUNCTION_UNIT_TYPE
    {
        public const int CHANNEL = 1;
    }

    /// <summary>Where a get-object request reads from (m_nParam).</summary>
    public enum SELECT_PARAM
    {
        DB_LOCAL = 0,
        DB_REMOTE,
    }

    /// <summary>Result codes of the event handlers.</summary>
    public enum EVT_CODE
    {
        SUCCESS = 0,
        ERROR = -1,
    }

    /// <summary>The event log entry an instant player is started for (REQ_EVENT_COME).</summary>
    [System.Serializable]
    public class EventLogTagObj : BaseObj
    {
    }
}
