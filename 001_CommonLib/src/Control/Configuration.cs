/*
 * Holds two serializable configuration records based on BaseObj: a table that maps each model
 * capability key to a support value, and the settings for NTP time synchronisation. ModelCap.Init
 * rebuilds its table from scratch and marks every listed capability SUPPORT. NTPInfo.Initialize
 * resets only the address-mode settings and leaves the status and date/time fields as they were.
 * ModelCap does not create its own dictionary, and neither class checks the values that callers
 * write into the public fields.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Units;

namespace CommonLib.Control
{
    [Serializable]
    public class ModelCap : BaseObj
    {
        /// <summary>
        /// The class never creates this dictionary, so it must be assigned before Init runs,
        /// because Init starts by calling Clear on it. Dictionary.Add throws on a duplicate key, so
        /// each capability appears at most once.
        /// </summary>
        public Dictionary<MODEL_CAP, MODEL_CAP_VALUE> m_dicModelCap;

        /// <summary>
        /// Clearing first lets Init run more than once. Without the Clear, the second call would
        /// reach Add with a key that already exists and throw ArgumentException. After Init
        /// returns, the table holds 61 entries, one for each Add below, and every one is SUPPORT. A
        /// key that is not listed stays absent, so the indexer throws KeyNotFoundException for it
        /// and TryGetValue returns false.
        /// </summary>
        public void Init()
        {
            m_dicModelCap.Clear();
            m_dicModelCap.Add(MODEL_CAP.SETUP,                   MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.MANUAL_BACKUP,           MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HARDWARE,                MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.RECORD,                  MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.EVENT,                   MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.BACKUP,                  MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NETWORK,                 MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYSTEM,                  MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HW_REGISTER,             MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HW_ACTIVATE,             MODEL_CAP_VALUE.SUPPORT);            
            m_dicModelCap.Add(MODEL_CAP.HW_CAMERA,               MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HW_VIDEO,                MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.REC_SOLRALIX,                 MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.REC_SCHEDULE,            MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.REC_EVENT,               MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.REC_CAMERA,              MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.EVT_CAMERA,              MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.EVT_EMAIL,               MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.EVT_ALERT,               MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.EVT_PRESET,              MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.BACK_SCHEDULE,           MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.BACK_NAS,                MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NET_NETWORK,             MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NET_DDNS,                MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_USER,                MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_SET,                 MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG,                 MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.DATETIME,                MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HW_FIRMWARE_UPDATE,      MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HW_SHOW_DEVICEPAGE,      MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HW_IP_INSTALL,           MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NET_NIC1,                MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NET_NIC2,                MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NET_REMOTE,              MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NET_DDNS_DALBEREX,         MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NET_DDNS_QUAVILOR,        MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NET_DDNS_PUBLIC,         MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_USERGROUP_ADD,       MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_USERGROUP_DELETE,    MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_USERGROUP_MODIFY,    MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_USER_AUTHENTICATION, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LANGUAGE,            MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_DATE_FORMAT,         MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_WIN_LOGON,           MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_OVERWRITE_OPTION,    MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_IP_FILTER,           MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_INITIALIZE,          MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_UPDATER,             MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_SCHEDULE_RESTART,    MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_CONFIG,              MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG_SYSTEM,          MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG_USER,            MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG_BACKUP,          MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG_RECORDING,       MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG_MOTION,          MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG_ALARM,           MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG_VIDEOLOSS,       MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG_IV,              MODEL_CAP_VALUE.SUPPORT);
            // The manual backup media entries close the table. A new capability needs one more Add
            // line. A key repeated anywhere in this list would make every call to Init throw.
            m_dicModelCap.Add(MODEL_CAP.MAN_BACK_MEDIA_USB_HDD,  MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.MAN_BACK_MEDIA_DVD,      MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.MAN_BACK_MEDIA_FLASH,    MODEL_CAP_VALUE.SUPPORT);
        }
    }
    /// <summary>
    /// Time synchronisation settings. The date and time are kept as six separate integers rather
    /// than a single DateTime.
    /// </summary>
    [Serializable]
    public class NTPInfo : BaseObj
    {
        public NTP_SERVER_STATUS    m_nServerStatus;
        public NTP_SET_MODE         m_nSetMode;
        public string               m_strAddress;
        public int                  m_nYear;
        public int                  m_nMonth;
        public int                  m_nDay;
        public int                  m_nHour;
        public int                  m_nMinute;
        public int                  m_nSecond;
        /// <summary>
        /// Integer flag. Initialize sets it to 0, and nothing shown here gives it any other
        /// meaning.
        /// </summary>
        public int                  m_nUseSchedule;
        public int                  m_nCycle;

        /// <summary>
        /// Sets the mode to ADDRESS with an empty address, turns the schedule flag off and sets the
        /// cycle to 3600. m_nServerStatus and the year-through-second fields are not touched. On a
        /// new instance they keep their zero defaults, and on a reused instance they keep their
        /// previous values.
        /// </summary>
        public void Initialize()
        {
            m_nSetMode      = NTP_SET_MODE.ADDRESS;
            m_strAddress    = "";
            m_nUseSchedule  = 0;
            m_nCycle        = 3600;
        }
    }
}
